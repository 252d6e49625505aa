// Stands in for CefSharp, which is not served here.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Security;
using System.Threading;
using System.Threading.Tasks;
using Jint;
using Jint.Constraints;

namespace CefSharp
{
    public enum CefErrorCode
    {
        None,
        Failed,
        Aborted
    }

    [Flags]
    public enum CertStatus
    {
        CommonNameInvalid = 1,
        AuthorityInvalid = 4
    }

    public interface IWebBrowser
    {
    }

    public interface IBrowser
    {
    }

    public interface ISslInfo
    {
        CertStatus CertStatus { get; }
    }

    public interface IRequestCallback
    {
        void Continue(bool allow);
    }

    public interface ICookieManager
    {
        Task<bool> SetCookieAsync(string url, Cookie cookie);

        Task<List<Cookie>> VisitUrlCookiesAsync(string url, bool includeHttpOnly);
    }

    public class Cookie
    {
        public string Name, Value, Domain, Path;
        public bool Secure, HttpOnly;
        public DateTime? Expires;
        public DateTime Creation;
    }

    public class JavascriptResponse
    {
        public bool Success;
        public string Message;
        public object Result;
    }

    public class LoadUrlAsyncResponse
    {
        public CefErrorCode ErrorCode;
        public int HttpStatusCode;

        public bool Success => ErrorCode == CefErrorCode.None;
    }
}

namespace CefSharp.Handler
{
    public class RequestHandler
    {
        protected internal virtual bool OnCertificateError(IWebBrowser chromiumWebBrowser, IBrowser browser, CefErrorCode errorCode, string requestUrl, ISslInfo sslInfo, IRequestCallback callback)
        {
            return false;
        }
    }
}

namespace CefSharp.OffScreen
{
    public class ChromiumWebBrowser : IWebBrowser, ICookieManager
    {
        private readonly HttpClient client;
        private readonly List<Cookie> cookies = new List<Cookie>();
        private readonly Engine engine = new Engine(options => options.CancellationToken(new CancellationTokenSource().Token));
        private CancellationTokenSource loading = new CancellationTokenSource();

        public ChromiumWebBrowser()
        {
            client = new HttpClient(new HttpClientHandler { ServerCertificateCustomValidationCallback = (request, certificate, chain, errors) => errors == SslPolicyErrors.None || OnCertificateError(request.RequestUri.AbsoluteUri, errors) });
        }

        public string Address { get; private set; }

        public bool IsLoading { get; private set; }

        public Handler.RequestHandler RequestHandler { get; set; }

        /// <summary>
        /// Sends one GET through HttpClient and renders nothing, unlike CefSharp, which loads the
        /// page in Chromium.
        /// </summary>
        public async Task<LoadUrlAsyncResponse> LoadUrlAsync(string url)
        {
            loading = new CancellationTokenSource();
            IsLoading = true;
            try
            {
                var response = await client.GetAsync(url, loading.Token);
                Address = url;
                return new LoadUrlAsyncResponse { HttpStatusCode = (int)response.StatusCode };
            }
            catch
            {
                return new LoadUrlAsyncResponse { ErrorCode = loading.IsCancellationRequested ? CefErrorCode.Aborted : CefErrorCode.Failed };
            }
            finally
            {
                IsLoading = false;
            }
        }

        public void Stop()
        {
            loading.Cancel();
        }

        public Task<bool> SetCookieAsync(string url, Cookie cookie)
        {
            cookies.RemoveAll(other => other.Name == cookie.Name && other.Domain == cookie.Domain);
            cookies.Add(cookie);
            return Task.FromResult(true);
        }

        /// <summary>
        /// Matches only cookies whose domain equals the URL host exactly and ignores path, unlike
        /// CefSharp, which applies browser cookie matching.
        /// </summary>
        public Task<List<Cookie>> VisitUrlCookiesAsync(string url, bool includeHttpOnly)
        {
            return Task.FromResult(cookies.FindAll(cookie => cookie.Domain == new Uri(url).Host && (includeHttpOnly || !cookie.HttpOnly)));
        }

        public ICookieManager GetCookieManager()
        {
            return this;
        }

        /// <summary>
        /// Runs the script synchronously in one Jint engine, unlike CefSharp, which evaluates it in
        /// the page's V8 context.
        /// </summary>
        public Task<JavascriptResponse> EvaluateScriptAsync(string script, TimeSpan? timeout = null)
        {
            engine.Constraints.Find<CancellationConstraint>().Reset(new CancellationTokenSource(timeout ?? Timeout.InfiniteTimeSpan).Token);
            try
            {
                return Task.FromResult(new JavascriptResponse { Success = true, Result = engine.Evaluate(script).ToObject() });
            }
            catch (Exception exception)
            {
                return Task.FromResult(new JavascriptResponse { Message = exception.Message });
            }
        }

        public void ExecuteScriptAsync(string script)
        {
            EvaluateScriptAsync(script);
        }

        public void Dispose()
        {
            client.Dispose();
        }

        private bool OnCertificateError(string url, SslPolicyErrors errors)
        {
            var certificate = new CertificateDecision { CertStatus = errors.HasFlag(SslPolicyErrors.RemoteCertificateNameMismatch) ? CertStatus.CommonNameInvalid : 0 };
            certificate.CertStatus |= errors.HasFlag(SslPolicyErrors.RemoteCertificateChainErrors) ? CertStatus.AuthorityInvalid : 0;
            return RequestHandler?.OnCertificateError(this, null, CefErrorCode.Failed, url, certificate, certificate) == true && certificate.Task.Result;
        }

        private class CertificateDecision : TaskCompletionSource<bool>, ISslInfo, IRequestCallback
        {
            public CertStatus CertStatus { get; set; }

            public void Continue(bool allow)
            {
                SetResult(allow);
            }
        }
    }
}
