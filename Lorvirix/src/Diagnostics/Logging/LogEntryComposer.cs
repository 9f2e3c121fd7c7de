/*
 * Composers add detail to an entry before it is written. The collection is keyed by each
 * composer's full type name, so adding a second composer of the same type throws.
 */
namespace Lorvirix.Diagnostics.Logging
{
    using System.Collections.ObjectModel;

    public abstract class LogEntryComposer
    {
        public abstract void Compose(LogEntry entry);

        internal string FullName { get { return this.GetType().FullName; } }
    }

    public class LogEntryComposerCollection : KeyedCollection<string, LogEntryComposer>
    {
        protected override string GetKeyForItem(LogEntryComposer item)
        {
            Guard.DenyNull(item);

            return item.FullName;
        }
    }
}
