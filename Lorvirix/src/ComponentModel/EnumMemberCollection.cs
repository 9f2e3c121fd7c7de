using System.Collections.ObjectModel;
using System.Reflection;
using System.Runtime.Serialization;

namespace Lorvirix.ComponentModel
{
    /// <summary>
    /// Enum型のメンバー一覧を提供するコレクションの実装です。
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class EnumMemberCollection<T> : KeyedCollection<T, EnumMember<T>> where T : new()
    {
        /// <summary>
        /// Adds the new member at once, so a duplicate value throws from the keyed collection.
        /// </summary>
        internal EnumMember<T> CreateItem(FieldInfo field)
        {
            var item = new EnumMember<T>(field);
            Add(item);
            return item;
        }

        /// <summary>
        /// Keyed by the enum value, so two fields with the same value cannot both be held.
        /// </summary>
        protected override T GetKeyForItem(EnumMember<T> item)
        {
            Guard.DenyNull(item, nameof(item));
            return item.Value;
        }
    }
}
