using System;
using System.Threading;

namespace Lorvirix
{
    /// <summary>
    /// Tells exceptions a handler may catch from critical ones that must pass on.
    /// </summary>
    internal static class ExceptionExtension
    {
        /// <summary>
        /// False for critical exceptions (out of memory, stack overflow, access violation, thread abort).
        /// </summary>
        public static bool CanCatch(this Exception exception)
        {
            return !(exception is OutOfMemoryException || exception is StackOverflowException
                || exception is AccessViolationException || exception is ThreadAbortException);
        }
    }
}
