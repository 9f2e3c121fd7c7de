using System;
using System.Globalization;
using System.Security;

namespace Lorvirix
{
    /// <summary>
    /// String helpers shared by the library.
    /// </summary>
    public static class StringHelper
    {
        public static bool EqualsIgnoreCase(this string value, string other)
        {
            return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
        }

        public static string Format(string format, params object[] arguments)
        {
            return string.Format(CultureInfo.CurrentCulture, format, arguments);
        }

        public static SecureString ToSecureString(string value)
        {
            if (value == null)
                return null;

            var secureString = new SecureString();

            foreach (char c in value)
                secureString.AppendChar(c);

            secureString.MakeReadOnly();
            return secureString;
        }

        public static string TrimToEmpty(string value)
        {
            return value == null ? string.Empty : value.Trim();
        }

        /// <summary>
        /// Trims the value; null, empty and blank text give null.
        /// </summary>
        public static string TrimToNull(this string value)
        {
            string text = TrimToEmpty(value);

            return text.Length == 0 ? null : text;
        }
    }
}
