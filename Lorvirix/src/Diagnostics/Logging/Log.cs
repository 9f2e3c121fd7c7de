/*
 * Static entry point for logging. Each call builds an entry and runs every composer over it in
 * collection order. Then it passes the finished entry to every writer. By default there is one
 * exception composer and one trace writer. Both collections are shared process-wide, so adding or
 * removing items changes every later call.
 */
namespace Lorvirix.Diagnostics.Logging
{
    public static class Log
    {
        private static LogEntryComposerCollection s_composers;
        private static LogWriterCollection s_writers;

        static Log()
        {
            LogEntryComposerCollection composers = new LogEntryComposerCollection();
            composers.Add(new ExceptionLogEntryComposer());

            LogWriterCollection writers = new LogWriterCollection();
            writers.Add(new TraceLogWriter());

            s_composers = composers;
            s_writers = writers;
        }

        public static LogEntryComposerCollection Composers { get { return s_composers; } }

        public static LogWriterCollection Writers { get { return s_writers; } }

        public static void Analytic(object content, params object[] arguments)
        {
            Log.Write(LogEntryType.Analytic, content, arguments);
        }

        public static void Error(object content, params object[] arguments)
        {
            Log.Write(LogEntryType.Error, content, arguments);
        }

        public static void Information(object content, params object[] arguments)
        {
            Log.Write(LogEntryType.Information, content, arguments);
        }

        public static void Warning(object content, params object[] arguments)
        {
            Log.Write(LogEntryType.Warning, content, arguments);
        }

        private static void Write(LogEntryType type, object content, object[] arguments)
        {
            // The arguments are used as format arguments only when the content is a string; see
            // LogWriter.WriteText.
            LogEntry entry = new LogEntry(type, content, arguments);

            foreach (LogEntryComposer composer in s_composers)
            {
                composer.Compose(entry);   
            }

            // Writers run after all composers, so they see the composed text, values and child
            // entries.
            foreach (ILogWriter writer in s_writers)
            {
                writer.Write(entry);
            }
        }
    }
}
