/*
 * Sends the formatted entry text to debug output, but only while a debugger is attached.
 */
namespace Lorvirix.Diagnostics.Logging
{
    using System.Diagnostics;

    public class DebugLogWriter : LogWriter
    {
        protected sealed override void WriteCore(LogEntry entry)
        {
            if (Debugger.IsAttached)
                Debug.Write(BuildText(entry));
        }
    }
}
