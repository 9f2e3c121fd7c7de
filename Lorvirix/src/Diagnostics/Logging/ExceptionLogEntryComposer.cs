/*
 * Fills in entries whose content is an exception. It replaces the text with the exception's
 * message and adds its type, source, stack trace and Data items as values. Each inner exception
 * becomes a child entry, handled recursively, so a chain of three exceptions gives three nested
 * entries. Thread details and the current call stack are added only to the root entry.
 */
namespace Lorvirix.Diagnostics.Logging
{
    using System;
    using System.Collections;
    using System.Threading;

    public class ExceptionLogEntryComposer : LogEntryComposer
    {
        public override void Compose(LogEntry entry)
        {
            // Content that is not an exception becomes null here, so the entry is left unchanged.
            this.ComposeException(entry, entry.Content as Exception);
        }

        private void ComposeException(LogEntry entry, Exception exc)
        {
            if (exc != null)
            {
                entry.Text = exc.Message;

                if (entry.Parent == null)
                {
                    // Only the root gets thread details, because by then the logging call runs on
                    // the thread that logged the error.
                    entry.Values.Add("ThreadId", Thread.CurrentThread.ManagedThreadId);
                    entry.Values.Add("ThreadName", Thread.CurrentThread.Name);
                    entry.Values.Add("StackTrace", Environment.StackTrace);
                }

                entry.Values.Add("Type", exc.GetType().Name);
                entry.Values.Add("HelpLink", exc.HelpLink);
                entry.Values.Add("Source", exc.Source);
                entry.Values.Add("StackTrace", exc.StackTrace);

                foreach (DictionaryEntry de in exc.Data)
                    entry.Values.Add(de.Key.ToString(), de.Value);

                if (exc.InnerException != null)
                {
                    // Adding the child to Entries sets its Parent, so the recursive call sees a
                    // non-null parent and skips the thread values.
                    LogEntry innerEntry = new LogEntry(entry.Type, exc.InnerException);
                    entry.Entries.Add(innerEntry);
                    this.ComposeException(innerEntry, exc.InnerException);
                }
            }
        }
    }
}
