/*
 * Runs the browser against a local HTTPS server with a fresh self-signed certificate to check
 * filtering, certificate trust, event order and cancellation. It then checks that a cookie
 * round-trips and that JavaScript state persists and times out.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using Lantedor.Platform.WebBrowser.Cookies;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Xunit;

namespace Lantedor.Platform.WebBrowser.Tests
{
    public class CefSharpWebBrowserTests
    {
        [Fact]
        public async Task RequestsAreInterceptedRefusedOrTrusted()
        {
            using var certificate = new CertificateRequest("CN=localhost", ECDsa.Create(), HashAlgorithmName.SHA256).CreateSelfSigned(DateTimeOffset.Now, DateTimeOffset.Now.AddDays(1));
            var builder = WebApplication.CreateSlimBuilder();
            builder.WebHost.ConfigureKestrel(options => options.Listen(IPAddress.Loopback, 44321, listen => listen.UseHttps(certificate)));
            await using var app = builder.Build();
            app.MapGet("/", () => "page");
            await app.StartAsync();
            using var browser = new CefSharpWebBrowser();
            var log = string.Empty;
            browser.RequestStarted += (sender, e) => log += "started ";
            browser.UntrustedCertificate += (sender, e) => log += e.Error + " ";
            browser.RequestError += (sender, e) => log += "error ";
            browser.RequestFinished += (sender, e) => log += e.Status + " " + (int)e.HttpStatusCode + " ";
            var page = new Uri("https://127.0.0.1:44321/");
            // A true result skips the load, so only the page itself gets through.
            browser.NewAcceptNewRequestFilterAsyncCallback = context => Task.FromResult(context.Address != page);

            // Skipped by the filter: it logs started, then LocallyCanceled 0, with no certificate
            // check.
            await Assert.ThrowsAsync<OperationCanceledException>(() => browser.SetAddressAsync(new Uri(page, "other"), default));
            // Allowed through, but no certificate filter is set yet, so the certificate is refused
            // and the load fails with status 0.
            await Assert.ThrowsAsync<HttpRequestException>(() => browser.SetAddressAsync(page, default));
            Assert.Null(browser.Address);
            // Trusting every certificate lets the third load reach the server and return 200.
            browser.UntrustedCertificateFilterAsync = context => Task.FromResult(true);
            var response = await browser.SetAddressAsync(page, default);

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Equal(page, browser.Address);
            Assert.Equal("started LocallyCanceled 0 started CommonNameInvalid, AuthorityInvalid error Failed 0 started CommonNameInvalid, AuthorityInvalid Success 200 ", log);
            // A token that is already cancelled skips loading entirely.
            await Assert.ThrowsAsync<OperationCanceledException>(() => browser.SetAddressAsync(page, new CancellationToken(true)));
        }

        [Fact]
        public async Task CookiesAreKeptPerHost()
        {
            using var browser = new CefSharpWebBrowser();
            var address = new Uri("http://127.0.0.1/");

            // The domain equals the address host, which lets the later lookup find the cookie.
            // MaxValue checks that the expiry survives both conversions.
            await browser.Cookies.SetCookieAsync(address, new SecureCookie { Name = "session", Value = SecureStringUtilities.ToSecureString("secret"), Domain = "127.0.0.1", Expires = DateTime.MaxValue });

            var cookie = Assert.Single(await browser.Cookies.GetCookiesAsync(address));
            Assert.Equal("secret", SecureStringUtilities.ToUnsecureString(cookie.Value));
            Assert.Equal(DateTime.MaxValue, cookie.Expires);
        }

        [Fact]
        public async Task JavascriptKeepsDeclarationsAndTimesOut()
        {
            using var browser = new CefSharpWebBrowser();

            // Declared in one call and read in the next, so global script state must persist
            // between calls.
            browser.RunJavascript("var x = 41;");

            // 42d because the numeric result comes back as a double.
            Assert.Equal(42d, (await browser.ExecuteJavascript("function next() { return x + 1; } next();", null)).Result);
            // The endless loop is cut off by the 100 ms timeout and reported as Success false
            // rather than hanging.
            Assert.False((await browser.ExecuteJavascript("while (true) { }", TimeSpan.FromMilliseconds(100))).Success);
        }
    }
}
