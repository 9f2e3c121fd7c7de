using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace Lorvirix.ComponentModel
{
    /// <summary>
    /// Enum型のメンバー一覧を提供します。
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [DebuggerDisplay("{Name}")]
    public class Enum<T> : IEnumerable<T> where T : new()
    {
        private EnumMemberCollection<T> members;

        /// <summary>
        /// <see cref="Enum{T}"/> クラスの新しいインスタンスを初期化します。
        /// </summary>
        public Enum()
        {
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException();
            }

            this.members = new EnumMemberCollection<T>();
            {
                // Only public fields are listed, and their enum type keeps out anything else; a
                // repeated value makes CreateItem throw, so enums with aliases cannot be listed.
                foreach (FieldInfo field in typeof(T).GetFields())
                {
                    if (field.FieldType.IsEnum)
                    {
                        this.members.CreateItem(field);
                    }
                }
            }
        }

        /// <summary>
        /// メンバーの一覧を取得します。
        /// </summary>
        public EnumMemberCollection<T> Members { get => this.members; }

        /// <summary>
        /// 名称を取得します。
        /// </summary>
        public string Name => typeof(T).Name;

        public IEnumerator<T> GetEnumerator()
        {
            return new EnumEnumerator<T>(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
