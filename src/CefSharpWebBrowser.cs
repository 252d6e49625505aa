/*
 * Wraps an off-screen Chromium browser behind IWebBrowser and acts as that browser's request
 * handler, so its certificate errors come back to this class. SetAddressAsync raises
 * RequestStarted and lets the optional filter skip the load. Otherwise it loads with the token
 * wired to Stop, then maps the outcome to a status that drives RequestError, RequestFinished and
 * either a response or an exception. OnCertificateError raises UntrustedCertificate and passes the
 * optional async filter's answer to the browser callback. Cookies and JavaScript calls go straight
 * to the wrapped browser.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using CefSharp;
using CefSharp.OffScreen;
using Lantedor.Platform.WebBrowser.Cookies;
using Lantedor.Platform.WebBrowser.Javascript;

namespace Lantedor.Platform.WebBrowser
{
    public class CefSharpWebBrowser : CefSharp.Handler.RequestHandler, IWebBrowser
    {
        private readonly ChromiumWebBrowser browser = new ChromiumWebBrowser();

        public CefSharpWebBrowser()
        {
            // Registering this instance is what routes the browser's certificate errors to
            // OnCertificateError below.
            browser.RequestHandler = this;
            Cookies = new CookieJar(browser.GetCookieManager());
        }

        public OnNewRequestAsyncCallback NewAcceptNewRequestFilterAsyncCallback { get; set; }

        public OnUntrustedCertificateCallback UntrustedCertificateFilterAsync { get; set; }

        public event EventHandler<RequestErrorEventArgs> RequestError;

        public event EventHandler<RequestFinishedEventArgs> RequestFinished;

        public event EventHandler<RequestEventArgs> RequestStarted;

        public event EventHandler<UntrustedCertificateEventArgs> UntrustedCertificate;

        /// <summary>
        /// Before any load the address is empty, which gives null rather than an exception from the
        /// Uri constructor.
        /// </summary>
        public Uri Address => string.IsNullOrEmpty(browser.Address) ? null : new Uri(browser.Address);

        public CookieJar Cookies { get; }

        public bool IsLoading => browser.IsLoading;

        public async Task<HttpResponseMessage> SetAddressAsync(Uri newAddress, CancellationToken token)
        {
            var context = new NewRequestContext { Address = newAddress };
            RequestStarted?.Invoke(this, context);
            // Starts as Aborted, so a request the filter skips or an already cancelled token falls
            // through to LocallyCanceled without loading.
            var response = new LoadUrlAsyncResponse { ErrorCode = CefErrorCode.Aborted };
            // A true result from the filter skips the load. The filter is awaited before the token
            // is checked, so a cancel during the filter still prevents loading.
            if ((NewAcceptNewRequestFilterAsyncCallback == null || !await NewAcceptNewRequestFilterAsyncCallback(context)) && !token.IsCancellationRequested)
            {
                // Cancelling stops the browser mid-load; the registration is removed once
                // LoadUrlAsync returns.
                using (token.Register(browser.Stop))
                {
                    response = await browser.LoadUrlAsync(newAddress.AbsoluteUri);
                }
            }

            // For example, ErrorCode None gives Success, Aborted gives LocallyCanceled, and any
            // other code, such as Failed, gives Failed.
            var status = response.Success ? RequestStatusCode.Success : response.ErrorCode == CefErrorCode.Aborted ? RequestStatusCode.LocallyCanceled : RequestStatusCode.Failed;
            if (status == RequestStatusCode.Failed)
            {
                RequestError?.Invoke(this, new RequestErrorEventArgs { Address = newAddress, Message = response.ErrorCode.ToString() });
            }

            // Raised for every outcome; the initial aborted response carries HttpStatusCode 0.
            RequestFinished?.Invoke(this, new RequestFinishedEventArgs { Address = newAddress, Status = status, HttpStatusCode = (HttpStatusCode)response.HttpStatusCode });
            // Only success returns. A failure throws with the error code name, and a cancel throws
            // with the caller's token, even when the filter caused it.
            return status switch
            {
                RequestStatusCode.Success => new HttpResponseMessage((HttpStatusCode)response.HttpStatusCode),
                RequestStatusCode.Failed => throw new HttpRequestException(response.ErrorCode.ToString()),
                _ => throw new OperationCanceledException(token)
            };
        }

        public async Task<JavascriptResult> ExecuteJavascript(string script, TimeSpan? timeout)
        {
            var response = await browser.EvaluateScriptAsync(script, timeout);
            return new JavascriptResult { Success = response.Success, Result = response.Result, Message = response.Message };
        }

        public void RunJavascript(string script)
        {
            // Fire and forget: no result or error reaches the caller.
            browser.ExecuteScriptAsync(script);
        }

        public void Dispose()
        {
            browser.Dispose();
        }

        /// <summary>
        /// Returning false rejects the certificate without asking. Returning true defers to the
        /// callback, which gets true only if the filter task completed successfully with true, so a
        /// faulted filter denies.
        /// </summary>
        protected override bool OnCertificateError(CefSharp.IWebBrowser chromiumWebBrowser, IBrowser browser, CefErrorCode errorCode, string requestUrl, ISslInfo sslInfo, IRequestCallback callback)
        {
            // The numeric CEF status flags are cast directly to CertificateError, so that enum's
            // member values decide how they read.
            var context = new UntrustedCertificateContext { Address = new Uri(requestUrl), Error = (CertificateError)sslInfo.CertStatus };
            UntrustedCertificate?.Invoke(this, context);
            if (UntrustedCertificateFilterAsync == null)
            {
                return false;
            }

            UntrustedCertificateFilterAsync(context).ContinueWith(task => callback.Continue(task.IsCompletedSuccessfully && task.Result));
            return true;
        }
    }
}
