using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Lantedor.Platform.WebBrowser.Cookies;
using Lantedor.Platform.WebBrowser.Javascript;

namespace Lantedor.Platform.WebBrowser
{
    /// <summary>
    /// Implementations own browser resources, so callers must dispose the instance when done.
    /// </summary>
    public interface IWebBrowser : IDisposable
    {
        /// <summary>
        /// Returning true intercepts the request, which cancels it, and false lets it proceed. The
        /// returned task is awaited before the outcome is known.
        /// </summary>
        OnNewRequestAsyncCallback NewAcceptNewRequestFilterAsyncCallback { get; set; }

        /// <summary>
        /// Awaited like the request filter. It receives an UntrustedCertificateContext when a
        /// certificate fails validation.
        /// </summary>
        OnUntrustedCertificateCallback UntrustedCertificateFilterAsync { get; set; }

        /// <summary>
        /// Raised when an error occurs while accessing a url.
        /// </summary>
        event EventHandler<RequestErrorEventArgs> RequestError;

        /// <summary>
        /// Raised when a request finishes
        /// </summary>
        event EventHandler<RequestFinishedEventArgs> RequestFinished;

        /// <summary>
        /// Raised when a request starts
        /// </summary>
        event EventHandler<RequestEventArgs> RequestStarted;

        event EventHandler<UntrustedCertificateEventArgs> UntrustedCertificate;

        Uri Address { get; }

        /// <summary>
        /// Get the cookie jar associated with this instance of the browser
        /// </summary>
        CookieJar Cookies { get; }

        bool IsLoading { get; }

        /// <summary>
        /// Send a request to the address passed in parameter
        /// </summary>
        /// <remarks>
        /// <paramref name="token"/> can be used to cancel the operation from an outer source.
        /// </remarks>
        Task<HttpResponseMessage> SetAddressAsync(Uri newAddress, CancellationToken token);

        /// <summary>
        /// Execute the provided <paramref name="script"/> in the context of the current webpage.
        /// </summary>
        /// <example>
        /// Example script:
        /// <code>
        /// function plus()
        /// {
        ///  return 1 + 2;
        /// }
        ///
        /// plus();
        /// </code>
        /// </example>
        /// <param name="script">
        /// Script to execute.
        /// </param>
        /// <param name="timeout">
        /// <para>
        /// Maximum time this javascript should take before timeout.
        /// </para>
        /// <para>
        /// <see langword="null"/> permits an unlimited execution duration.
        /// </para>
        /// </param>
        Task<JavascriptResult> ExecuteJavascript(string script, TimeSpan? timeout);

        /// <summary>
        /// Execute the provided <paramref name="script"/> in the context of the current webpage.
        /// </summary>
        void RunJavascript(string script);
    }

    /// <summary>
    /// The <see cref="Task"/> returned by this delegate permits the caller to await its execution.
    /// </summary>
    /// <returns>
    /// A value indicating if the request was intercepted (i.e. cancel the request) or not.
    /// </returns>
    public delegate Task<bool> OnNewRequestAsyncCallback(NewRequestContext context);

    /// <summary>
    /// Gets invoked when an invalid certificate is encountered while performing a request
    /// </summary>
    public delegate Task<bool> OnUntrustedCertificateCallback(UntrustedCertificateContext context);


    /// <summary>
    /// Unknown is the first member, so an uninitialised or default value of this type reads as
    /// Unknown rather than Success. LocallyCanceled marks a cancellation made by the caller, while
    /// Failed covers network and host failures, so keep them distinct when mapping errors.
    /// </summary>
    public enum RequestStatusCode
    {
        /// <summary>
        /// An unknown request status.
        /// </summary>
        Unknown,

        /// <summary>
        /// Request succeeded. See HttpStatusCode for more info
        /// </summary>
        Success,

        /// <summary>
        /// Indicates that the task is waiting for the response from the server
        /// </summary>
        ResponsePending,

        /// <summary>
        /// Indicates that the request has been canceled by the caller
        /// </summary>
        LocallyCanceled,

        /// <summary>
        /// Indicates that the request has failed. The inner exception/message reflects the failure cause.
        /// Examples include network errors, invalid hosts or connection timeouts.
        /// </summary>
        Failed
    }
}
