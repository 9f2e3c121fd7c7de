/*
 * Copies a SecureString's characters into a managed string via an unmanaged Unicode buffer, which
 * is zeroed and freed afterwards; null input returns null.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Lorvirix
{
    public static class SecureStringHelper
    {
        [System.Diagnostics.DebuggerStepThrough]
        public static string ToSystemString(SecureString value)
        {
            if (value == null)
            {
                return null;
            }
            IntPtr valuePtr = IntPtr.Zero;
            string systemString = null;
            try
            {
                valuePtr = Marshal.SecureStringToGlobalAllocUnicode(value);
                // Reading exactly value.Length characters copies the whole contents.
                systemString = Marshal.PtrToStringUni(valuePtr, value.Length);
            }
            finally
            {
                // The finally block zeroes and frees the unmanaged copy even when conversion
                // throws.
                Marshal.ZeroFreeGlobalAllocUnicode(valuePtr);
            }
            return systemString;
        }
    }
}
