/*
 * One node in a tree of log entries. It holds the original content, format arguments, display
 * text, named values and child entries. Parent and the child Entries collection keep each other in
 * step. Setting either side updates the other, and the Contains check together with the equality
 * check stops the two from calling each other without end.
 */
namespace Lorvirix.Diagnostics.Logging
{
    using Lorvirix.Collections.ObjectModel;

    public class LogEntry
    {
        private object[] arguments;
        private object content;
        private LogEntryCollection entries;
        private LogEntry parent;
        private string text;
        private LogEntryType type;
        private NameValuePairCollection values;

        public LogEntry(LogEntryType type)
        {
            this.entries = new LogEntryCollection(this);
            this.type = type;
            this.values = new NameValuePairCollection();
        }

        public LogEntry(LogEntryType type, object content, params object[] arguments) : this(type)
        {
            this.content = content;

            // String content is used directly as the text. Any other content uses its ToString
            // result. Null content leaves Text null.
            this.text = this.content as string;
            this.arguments = arguments;

            if (this.text == null)
            {
                if (this.content != null)
                    this.text = this.content.ToString();
            }
        }

        public object[] Arguments { get { return this.arguments; } }

        public object Content { get { return this.content; } }

        public LogEntryCollection Entries { get { return this.entries; } }

        /// <summary>
        /// For string content an empty string counts as empty; other content is empty only when
        /// null.
        /// </summary>
        public bool IsEmpty { get { return this.IsText ? string.IsNullOrEmpty((string)this.content) : this.content == null; } }

        public bool IsText { get { return this.content is string; } }

        public LogEntry Parent
        {
            get
            {
                return this.parent;
            }
            set
            {
                if (this.parent != value)
                {
                    // Removing from the old collection calls back into this setter with null,
                    // which clears the field. The outer call then stores the new value.
                    if (this.parent != null)
                    {
                        LogEntryCollection entries = this.parent.entries;
                        if (entries != null)
                            entries.Remove(this);
                    }

                    this.parent = value;

                    if (this.parent != null)
                    {
                        LogEntryCollection entries = this.parent.entries;
                        if (entries != null)
                        {
                            // Add calls back into this setter through InsertItem, but the parent
                            // already matches by then, so that nested call does nothing.
                            if (entries.Contains(this) == false)
                                entries.Add(this);
                        }
                    }
                }
            }
        }

        public LogEntry Source
        {
            get
            {
                LogEntry entry = this;

                // This walks up to the root; an entry with no parent returns itself.
                while (entry != null && entry.parent != null)
                    entry = entry.parent;

                return entry;
            }
        }

        public string Text { get { return this.text; } set { this.text = value; } }

        public LogEntryType Type { get { return this.type; } }

        public NameValuePairCollection Values { get { return this.values; } }
    }
}
