/*
 * Holds one cookie's fields, with its value kept as a SecureString that SecureStringUtilities
 * converts to and from plain text.
 */
using System;
using System.Security;

namespace Lantedor.Platform.WebBrowser.Cookies
{
    public class SecureCookie
    {
        public string Name { get; set; }

        public SecureString Value { get; set; }

        public string Domain { get; set; }

        public string Path { get; set; }

        public bool Secure { get; set; }

        public bool HttpOnly { get; set; }

        public DateTime CreationTime { get; set; }

        public DateTime Expires { get; set; }
    }
}
