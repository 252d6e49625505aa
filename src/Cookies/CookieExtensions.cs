/*
 * Converts cookies between the SecureCookie type, which holds the value as a SecureString, and
 * CefSharp's Cookie, which holds it as plain text. DateTime.MaxValue on the secure side stands for
 * "no expiry", which CefSharp expresses as null.
 */
using System;
using CefSharp;

namespace Lantedor.Platform.WebBrowser.Cookies
{
    internal static class CookieExtensions
    {
        internal static Cookie AsCefSharpCookie(this SecureCookie cookie)
        {
            // The value leaves secure storage here as an ordinary string. An expiry of
            // DateTime.MaxValue becomes null, so the cookie reaches CefSharp without an expiry.
            return new Cookie
                   {
                       Domain = cookie.Domain,
                       Value = SecureStringUtilities.ToUnsecureString(cookie.Value),
                       Path = cookie.Path,
                       Expires = cookie.Expires == DateTime.MaxValue ? null : cookie.Expires,
                       Secure = cookie.Secure,
                       Creation = cookie.CreationTime,
                       HttpOnly = cookie.HttpOnly,
                       Name = cookie.Name
                   };
        }

        internal static SecureCookie AsSecureCookie(this Cookie cookie)
        {
            // A null expiry maps back to DateTime.MaxValue, so a cookie with no expiry keeps that
            // state when converted in either direction.
            return new SecureCookie
                   {
                       Name = cookie.Name,
                       Value = SecureStringUtilities.ToSecureString(cookie.Value),
                       Path = cookie.Path,
                       Domain = cookie.Domain,
                       HttpOnly = cookie.HttpOnly,
                       CreationTime = cookie.Creation,
                       Secure = cookie.Secure,
                       Expires = cookie.Expires == null ? DateTime.MaxValue : cookie.Expires.Value
                   };
        }
    }
}
