// Stand-in for SmarxException of the USB dongle SDK (SmarxRuntime.dll), which cannot be had.
using System;

namespace SmarxRuntime
{
    /// <summary>
    /// A failed call to a dongle; the message says why.
    /// </summary>
    public class SmarxException : Exception
    {
        public SmarxException(string message)
            : base(message)
        {
        }
    }
}
