using System;

namespace Lantedor.Platform.WebBrowser
{
    [Flags]
    public enum CertificateError
    {
        None = 0,
        /// <summary>
        /// Returned when the certificate is not valid.
        /// The name of a server that presents a certificate is not necessarily the name stored in the cert.
        /// For example, if the cert is issued to "Server1," clients can be referred to the server as either "Server1" or "Server1.MyDomain.com" (assuming that MyDomain.com is the domain in which the server is located). 
        /// However, if the subject name in the cert is "Server1" then it won't pass the name check for "Server1.MyDomain.com."</summary>
        CommonNameInvalid = 1,
        /// <summary>
        /// Returned when the certification has expired or is not yet valid
        /// </summary>
        DateInvalid,
        /// <summary>
        /// Returned when the certificate was either issued by an authority that is not trusted,
        /// or uses a chain that is not complete
        /// </summary>
        AuthorityInvalid,
        /// <summary>
        /// Corresponds to CRYPT_E_NO_REVOCATION_CHECK
        /// https://msdn.microsoft.com/en-us/library/windows/desktop/aa378137(v=vs.85).aspx
        /// </summary>
        NoRevocationMechanism,
        /// <summary>
        /// Corresponds to CRYPT_E_REVOCATION_OFFLINE
        /// https://msdn.microsoft.com/en-us/library/windows/desktop/aa378137(v=vs.85).aspx
        /// </summary>
        UnableToCheckRevocation,
        /// <summary>
        /// Returned when the certificate is revoked.
        /// </summary>
        Revoked,
        /// <summary>
        /// Returned when a signature is not valid.
        /// </summary>
        Invalid,
        /// <summary>
        /// Returned when a signature algorithm is not allowed or weak.
        /// </summary>
        WeakSignatureAlgorithm,
        /// <summary>
        /// Returned when a certificate name is not unique.
        /// </summary>
        NonUniqueName,
        /// <summary>
        /// Returned when a weak key is used.
        /// </summary>
        WeakKey,
        /// <summary>
        /// Returned if the certificate is not signed by a trusted authority
        /// as determined by the certificate pinning rules.
        /// </summary>
        PinnedKeyMissing,
        /// <summary>
        /// Returned if the certificate does not comply with name constraints specified
        /// in the authority information access (AIA) section of the certificate.
        /// </summary>
        NameConstraintViolation,
        /// <summary>
        /// Returned if the certificate has a validity period longer than the maximum
        /// permitted.
        /// </summary>
        ValidityTooLong,
        /// <summary>
        /// Returned if the certificate, orthe certificate chain, has a valid
        /// Extended Validation (EV) policy OID.
        /// </summary>
        IsEv,
        /// <summary>
        /// Reserved for use by the certificate verifier.
        /// </summary>
        RevCheckingEnabled,
        /// <summary>
        /// Returned if the certificate chain contains an SHA1 signature. 
        /// </summary>
        Sha1SignaturePresent,
        /// <summary>
        /// Returned if the certificate fails to comply with Certificate Transparency requirements.
        /// For example, if the certificate appears on a Certificate Transparency Log, but the certificate doesn't support Certificate Transparency.
        /// </summary>
        CtComplianceFailed,
    }
}
