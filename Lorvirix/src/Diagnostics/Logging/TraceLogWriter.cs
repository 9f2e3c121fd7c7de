/*
 * Sends formatted entries to Trace as information, warning or error, matching their type. Analytic
 * entries are formatted but produce no trace output.
 */
namespace Lorvirix.Diagnostics.Logging
{
    using System.Diagnostics;

    public class TraceLogWriter : LogWriter
    {
        protected sealed override void WriteCore(LogEntry entry)
        {
            string text = BuildText(entry);

            if (entry.Type == LogEntryType.Information)
                Trace.TraceInformation(text);
            else if (entry.Type == LogEntryType.Warning)
                Trace.TraceWarning(text);
            else if (entry.Type == LogEntryType.Error)
                Trace.TraceError(text);
        }
    }
}
