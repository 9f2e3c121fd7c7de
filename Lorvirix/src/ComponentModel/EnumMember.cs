using System;
using System.Diagnostics;
using System.Reflection;

namespace Lorvirix.ComponentModel
{
    /// <summary>
    /// Enum型のメンバーを表す要素です。
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [DebuggerDisplay("{Name}")]
    public class EnumMember<T> where T : new()
    {
        private FieldInfo field;
        private string name;
        private T value;

        internal EnumMember(FieldInfo field)
        {
            // A null field is rejected before the type check.
            Guard.DenyNull(field, nameof(field));

            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException();
            }

            this.field = field;
            // Enum fields are static, so the instance passed to GetValue is ignored and any
            // default instance works.
            this.value = (T)field.GetValue(new T());

            EnumMemberNameAttribute attr = ReflectionHelper.GetAttribute<EnumMemberNameAttribute>(field);
            if (attr != null)
            {
                // A blank or whitespace name becomes null, so the field name is used below.
                this.name = StringHelper.TrimToNull(attr.Name);
            }
            this.name = this.name ?? field.Name;
        }

        /// <summary>
        /// 基となるフィールドを取得します。
        /// </summary>
        public FieldInfo Field => this.field;

        /// <summary>
        /// 完全修飾名を取得します。
        /// </summary>
        public virtual string FullName => typeof(T).Name + "." + Name;

        /// <summary>
        /// 名称を取得します。
        /// </summary>
        public virtual string Name => this.name;

        /// <summary>
        /// 値を取得します。
        /// </summary>
        public T Value => this.value;

        /// <summary>
        /// 指定した値からインスタンスを初期化し返します。
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static EnumMember<T> Of(T value)
        {
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException();
            }

            // GetFields returns only public fields, so the instance value__ field is skipped; each
            // public field of an enum is one of its members.
            foreach (FieldInfo field in typeof(T).GetFields())
            {
                if (field.FieldType.IsEnum)
                {
                    // Returns the first field with a matching value, so for aliased values the
                    // earlier declared name wins.
                    if (object.Equals((T)field.GetValue(new T()), value))
                    {
                        return new EnumMember<T>(field);
                    }
                }
            }
            // Reached when no member has the value, for example a combined flags value or an
            // undefined number.
            throw new ArgumentException();
        }
    }
}
