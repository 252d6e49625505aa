/*
 * Event payloads for the browser's request lifecycle, each carrying the request address.
 * NewRequestContext and UntrustedCertificateContext add no members but are the types handed to the
 * two filter callbacks.
 */
using System;
using System.Net;

namespace Lantedor.Platform.WebBrowser
{
    public class RequestEventArgs : EventArgs
    {
        public Uri Address { get; set; }
    }

    public class RequestFinishedEventArgs : RequestEventArgs
    {
        public RequestStatusCode Status { get; set; }

        public HttpStatusCode HttpStatusCode { get; set; }
    }

    public class RequestErrorEventArgs : RequestEventArgs
    {
        public string Message { get; set; }
    }

    public class NewRequestContext : RequestEventArgs
    {
    }

    public class UntrustedCertificateEventArgs : RequestEventArgs
    {
        public CertificateError Error { get; set; }
    }

    public class UntrustedCertificateContext : UntrustedCertificateEventArgs
    {
    }
}
