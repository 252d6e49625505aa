using System;

namespace Lantedor.Platform.WebBrowser
{
    /// <summary>
    /// Each member occupies a single bit, so one value can carry several errors at once. Test
    /// members with HasFlag or a bitwise AND, not with equality. Bits 3, 9, 12 and 18 are unused,
    /// so a new member needs a bit no other member holds, or combined values become ambiguous.
    /// </summary>
    [Flags]
    public enum CertificateError
    {
        /// <summary>
        /// Because None is zero, HasFlag(None) is true for every value. To check for "no errors",
        /// compare the whole value with None.
        /// </summary>
        None = 0,
        /// <summary>
        /// Returned when the certificate is not valid.
        /// The name of a server that presents a certificate is not necessarily the name stored in the cert.
        /// For example, if the cert is issued to "Server1," clients can be referred to the server as either "Server1" or "Server1.MyDomain.com" (assuming that MyDomain.com is the domain in which the server is located). 
        /// However, if the subject name in the cert is "Server1" then it won't pass the name check for "Server1.MyDomain.com."</summary>
        CommonNameInvalid = 1 << 0,
        /// <summary>
        /// Returned when the certification has expired or is not yet valid
        /// </summary>
        DateInvalid = 1 << 1,
        /// <summary>
        /// Returned when the certificate was either issued by an authority that is not trusted,
        /// or uses a chain that is not complete
        /// </summary>
        AuthorityInvalid = 1 << 2,
        /// <summary>
        /// Corresponds to CRYPT_E_NO_REVOCATION_CHECK
        /// https://msdn.microsoft.com/en-us/library/windows/desktop/aa378137(v=vs.85).aspx
        /// </summary>
        NoRevocationMechanism = 1 << 4,
        /// <summary>
        /// Corresponds to CRYPT_E_REVOCATION_OFFLINE
        /// https://msdn.microsoft.com/en-us/library/windows/desktop/aa378137(v=vs.85).aspx
        /// </summary>
        UnableToCheckRevocation = 1 << 5,
        /// <summary>
        /// Returned when the certificate is revoked.
        /// </summary>
        Revoked = 1 << 6,
        /// <summary>
        /// Returned when a signature is not valid.
        /// </summary>
        Invalid = 1 << 7,
        /// <summary>
        /// Returned when a signature algorithm is not allowed or weak.
        /// </summary>
        WeakSignatureAlgorithm = 1 << 8,
        /// <summary>
        /// Returned when a certificate name is not unique.
        /// </summary>
        NonUniqueName = 1 << 10,
        /// <summary>
        /// Returned when a weak key is used.
        /// </summary>
        WeakKey = 1 << 11,
        /// <summary>
        /// Returned if the certificate is not signed by a trusted authority
        /// as determined by the certificate pinning rules.
        /// </summary>
        PinnedKeyMissing = 1 << 13,
        /// <summary>
        /// Returned if the certificate does not comply with name constraints specified
        /// in the authority information access (AIA) section of the certificate.
        /// </summary>
        NameConstraintViolation = 1 << 14,
        /// <summary>
        /// Returned if the certificate has a validity period longer than the maximum
        /// permitted.
        /// </summary>
        ValidityTooLong = 1 << 15,
        /// <summary>
        /// Returned if the certificate, orthe certificate chain, has a valid
        /// Extended Validation (EV) policy OID.
        /// </summary>
        IsEv = 1 << 16,
        /// <summary>
        /// Reserved for use by the certificate verifier.
        /// </summary>
        RevCheckingEnabled = 1 << 17,
        /// <summary>
        /// Returned if the certificate chain contains an SHA1 signature. 
        /// </summary>
        Sha1SignaturePresent = 1 << 19,
        /// <summary>
        /// Returned if the certificate fails to comply with Certificate Transparency requirements.
        /// For example, if the certificate appears on a Certificate Transparency Log, but the certificate doesn't support Certificate Transparency.
        /// </summary>
        CtComplianceFailed = 1 << 20,
    }
}
