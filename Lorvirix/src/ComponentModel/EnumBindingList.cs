using System;
using System.ComponentModel;

namespace Lorvirix.ComponentModel
{
    /// <summary>
    /// Enum型のメンバー一覧を提供する<see cref="BindingList{EnumMember}"/>の実装です。
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class EnumBindingList<T> : BindingList<EnumMember<T>> where T : new()
    {
        /// <summary>
        /// <see cref="EnumBindingList{T}"/>の新しいインスタンスを初期化します。
        /// </summary>
        public EnumBindingList()
        {
            // The constraint new() cannot restrict T to enum types, so this check at run time is
            // what rejects other types.
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException();
            }

            foreach (EnumMember<T> member in new Enum<T>().Members)
            {
                // Members without the attribute count as localizable; only an explicit false keeps
                // the plain name.
                LocalizableAttribute attribute = ReflectionHelper.GetAttribute<LocalizableAttribute>(member.Field);

                if (attribute == null || attribute.IsLocalizable)
                {
                    Add(new LocalizableEnumMember<T>(member.Field));
                }
                else
                {
                    Add(new EnumMember<T>(member.Field));
                }
            }
        }
    }
}
