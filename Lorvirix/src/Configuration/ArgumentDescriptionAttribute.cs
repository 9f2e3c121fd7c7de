using System;

namespace Lorvirix.Configuration
{
    /// <summary>
    /// 引数の説明を表す属性。
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ArgumentDescriptionAttribute : Attribute
    {
        /// <summary>
        /// Set only in the constructor, while Example can be given as a named argument.
        /// </summary>
        private string description;
        private string example;

        /// <summary>
        /// 説明
        /// </summary>
        public string Description
        {
            get => this.description;
        }

        /// <summary>
        /// 作例
        /// </summary>
        public string Example
        {
            // Optional; stays null unless set as a named argument on the attribute.
            get => this.example;
            set => this.example = value;
        }

        /// <summary>
        /// <see cref="ArgumentDescriptionAttribute"/>の新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="description"></param>
        public ArgumentDescriptionAttribute(string description)
        {
            this.description = description;
        }
    }
}
