using System;

namespace Lorvirix.Configuration
{
    /// <summary>
    /// 引数のオプションを表す属性。
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ArgumentOptionsAttribute : Attribute
    {
        /// <summary>
        /// Set once in the constructor; the attribute can be used at most once on a property.
        /// </summary>
        private ArgumentOptions options;

        /// <summary>
        /// オプション
        /// </summary>
        public ArgumentOptions Options
        {
            get => this.options;
        }

        /// <summary>
        /// <see cref="ArgumentOptionsAttribute"/>の新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="options"></param>
        public ArgumentOptionsAttribute(ArgumentOptions options)
        {
            this.options = options;
        }
    }
}
