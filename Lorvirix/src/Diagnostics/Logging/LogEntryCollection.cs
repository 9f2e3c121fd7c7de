/*
 * Child list of one log entry. Each insert, replace and remove also updates the item's Parent, so
 * a child and its owner always agree, and null items are rejected.
 */
namespace Lorvirix.Diagnostics.Logging
{
    using System.Collections.ObjectModel;

    public class LogEntryCollection : Collection<LogEntry>
    {
        private LogEntry owner;

        internal LogEntryCollection(LogEntry owner)
        {
            this.owner = owner;
        }

        internal LogEntry Owner { get { return this.owner; } }

        protected override void InsertItem(int index, LogEntry item)
        {
            Guard.DenyNull(item);

            base.InsertItem(index, item);
            // Parent is set after the insert so the setter's Contains check finds the item and
            // does not add it twice; an item with another parent is detached from it.
            item.Parent = this.owner;
        }

        protected override void RemoveItem(int index)
        {
            LogEntry item = this[index];
            base.RemoveItem(index);

            // Parent is cleared after removal, so the setter's own Remove call finds nothing left
            // to remove.
            item.Parent = null;
        }

        protected override void SetItem(int index, LogEntry item)
        {
            Guard.DenyNull(item);

            LogEntry oldItem = this[index];
            base.SetItem(index, item);

            oldItem.Parent = null;
            item.Parent = this.owner;
        }
    }
}
