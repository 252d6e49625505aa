/*
 * Converts between string and SecureString by passing the value through NetworkCredential's
 * password, with an empty user name.
 */
using System.Net;
using System.Security;

namespace Lantedor.Platform.WebBrowser
{
    public static class SecureStringUtilities
    {
        public static SecureString ToSecureString(string value)
        {
            return new NetworkCredential(string.Empty, value).SecurePassword;
        }

        public static string ToUnsecureString(SecureString value)
        {
            return new NetworkCredential(string.Empty, value).Password;
        }
    }
}
