/*
 * Adapts the browser's cookie manager to SecureCookie, keyed by each address's absolute URI. Reads
 * convert every CEF cookie with AsSecureCookie and include HttpOnly ones. Writes convert back with
 * AsCefSharpCookie.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CefSharp;

namespace Lantedor.Platform.WebBrowser.Cookies
{
    public class CookieJar
    {
        private readonly ICookieManager cookieManager;

        internal CookieJar(ICookieManager cookieManager)
        {
            this.cookieManager = cookieManager;
        }

        public async Task<IList<SecureCookie>> GetCookiesAsync(Uri address)
        {
            return (await cookieManager.VisitUrlCookiesAsync(address.AbsoluteUri, true)).Select(cookie => cookie.AsSecureCookie()).ToList();
        }

        public Task<bool> SetCookieAsync(Uri address, SecureCookie cookie)
        {
            return cookieManager.SetCookieAsync(address.AbsoluteUri, cookie.AsCefSharpCookie());
        }
    }
}
