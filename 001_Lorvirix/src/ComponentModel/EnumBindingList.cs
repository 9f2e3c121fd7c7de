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

            foreach (EnumMember<T> x in new Enum<T>().Members)
            {
                // Members without the attribute count as localizable; only an explicit false keeps
                // the plain name.
                LocalizableAttribute a = ReflectionHelper.GetAttribute<LocalizableAttribute>(x.Field);

                if (a == null || a.IsLocalizable)
                {
                    Add(new LocalizableEnumMember<T>(x.Field));
                }
                else
                {
                    Add(new EnumMember<T>(x.Field));
                }
            }
        }
    }
}
