using System;

namespace Lorvirix.Configuration
{
    /// <summary>
    /// Options of a command-line argument.
    /// </summary>
    [Flags]
    public enum ArgumentOptions
    {
        None = 0,

        /// <summary>
        /// The argument is used by the library itself.
        /// </summary>
        Internal = 1
    }
}
