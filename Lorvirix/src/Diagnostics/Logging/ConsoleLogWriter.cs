/*
 * Writes each entry to the console in a colour chosen by its type. The previous foreground colour
 * is restored in a finally block, even when writing throws. Any other type keeps the current
 * colour.
 */
namespace Lorvirix.Diagnostics.Logging
{
    using System;

    public class ConsoleLogWriter : LogWriter
    {
        protected sealed override void WriteCore(LogEntry entry)
        {
            ConsoleColor foreground = Console.ForegroundColor;

            try
            {
                if (entry.Type == LogEntryType.Information)
                    Console.ForegroundColor = ConsoleColor.Green;
                else if (entry.Type == LogEntryType.Warning)
                    Console.ForegroundColor = ConsoleColor.Yellow;
                else if (entry.Type == LogEntryType.Error)
                    Console.ForegroundColor = ConsoleColor.Red;
                else if (entry.Type == LogEntryType.Analytic)
                    Console.ForegroundColor = ConsoleColor.Gray;

                // The blank line separates the entry from earlier console output; BuildText
                // already ends with a line break.
                Console.WriteLine();
                Console.Write(BuildText(entry));
            }
            finally
            {
                Console.ForegroundColor = foreground;
            }
        }
    }
}
