/*
 * Base for every writer. Write drops an entry when the writer is disabled or the entry's type is
 * below the verbosity. Otherwise it initialises the writer once and hands the entry to WriteCore.
 * BuildText and WriteText turn an entry tree into indented text, with each nested child indented
 * further.
 */
namespace Lorvirix.Diagnostics.Logging
{
    using System.IO;
    using System.Text;

    public abstract class LogWriter : ILogWriter
    {
        private bool isEnabled;
        private bool isInitialized;
        private Verbosity verbosity;

        protected LogWriter()
        {
            this.isEnabled = true;
        }

        public bool IsEnabled { get { return this.isEnabled; } set { this.isEnabled = value; } }

        public Verbosity Verbosity { get { return this.verbosity; } set { this.verbosity = value; } }

        public void Initialize()
        {
            if (this.isInitialized == false)
            {
                this.InitializeCore();
                this.isInitialized = true;
            }
        }

        public void Write(LogEntry entry)
        {
            // The type and verbosity are compared as numbers. An entry passes when its type's
            // value is at least the verbosity's, so the default zero verbosity lets every type
            // through.
            if (this.isEnabled && (int)this.verbosity <= (int)entry.Type)
            {
                // The flag is set only after InitializeCore returns, so if that call throws, it is
                // tried again on the next write.
                this.Initialize();
                this.WriteCore(entry);
            }
        }

        protected string BuildText(LogEntry entry)
        {
            StringBuilder builder = new StringBuilder();

            if (entry != null)
                this.WriteText(builder, entry, 1);

            return builder.ToString();
        }

        protected virtual void InitializeCore()
        {
        }

        protected void WriteText(StringBuilder builder, LogEntry entry, int indentLevel = 1)
        {
            // At level 1 the text is indented by 2 spaces; at level 2 it is indented by 4.
            string indent = string.Empty.PadRight(indentLevel * 2);
            // Only text given as the content is a composite format string; any other text, such as
            // an exception's message, is written as it is.
            if (entry.IsText)
                builder.AppendFormat(indent + entry.Text, entry.Arguments);
            else
                builder.Append(indent + entry.Text);
            builder.AppendLine();

            // Values are indented further: padding to indentLevel × 3 gives 3 spaces at level 1
            // and 6 at level 2.
            indent = indent.PadRight(indentLevel * 3);

            foreach (var value in entry.Values)
            {
                // A null value turns into an empty string here, so it prints as "{ Name =  }".
                string valueText = System.Convert.ToString(value.Value);

                // A value that spans several lines opens with its name, lists each line indented
                // the same way, then closes with a brace on its own line.
                if (valueText.IndexOf(System.Environment.NewLine) == -1)
                {
                    builder.AppendLine(indent + "{ " + value.Name + " = " + valueText + " }");
                }
                else
                {
                    builder.AppendLine(indent + "{ " + value.Name + " = ");

                    using (StringReader reader = new StringReader(valueText))
                    {
                        string line = reader.ReadLine();

                        // The value contains a line break, so it is not empty and the first
                        // ReadLine cannot return null.
                        do
                        {
                            builder.AppendLine(indent + line);
                            line = reader.ReadLine();
                        } while (line != null);
                    }

                    builder.AppendLine(indent + " }");
                }
            }

            foreach (var innerEntry in entry.Entries)
            {
                // Each child is written after its parent's values, one level deeper.
                this.WriteText(builder, innerEntry, indentLevel + 1);
            }
        }

        protected abstract void WriteCore(LogEntry entry);
    }
}
