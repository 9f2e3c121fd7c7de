/*
 * Writes formatted entries to the given event log. Warning and Error map to the matching event
 * types; every other type, including Analytic, is written as Information.
 */
namespace Lorvirix.Diagnostics.Logging
{
    using System.Diagnostics;

    public class EventLogWriter : LogWriter
    {
        private EventLog eventLog;

        public EventLogWriter(EventLog eventLog)
        {
            // A null log is rejected here, so writes never need to check for it.
            Guard.DenyNull(eventLog);

            this.eventLog = eventLog;
        }

        protected EventLog EventLog { get { return this.eventLog; } }

        protected sealed override void WriteCore(LogEntry entry)
        {
            EventLogEntryType type = EventLogEntryType.Information;

            if (entry.Type == LogEntryType.Warning)
                type = EventLogEntryType.Warning;
            else if (entry.Type == LogEntryType.Error)
                type = EventLogEntryType.Error;

            this.eventLog.WriteEntry(BuildText(entry), type);
        }
    }
}
