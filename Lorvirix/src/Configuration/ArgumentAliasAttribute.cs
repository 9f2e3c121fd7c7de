using System;

namespace Lorvirix.Configuration
{
    /// <summary>
    /// 引数の別名を表す属性。
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class ArgumentAliasAttribute : Attribute
    {
        /// <summary>
        /// Several aliases may be placed on one property, each as its own attribute.
        /// </summary>
        private string alias;

        /// <summary>
        /// 別名
        /// </summary>
        public string Alias
        {
            get => this.alias;
        }

        /// <summary>
        /// <see cref="ArgumentAliasAttribute"/>クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="alias"></param>
        public ArgumentAliasAttribute(string alias)
        {
            this.alias = alias;
        }
    }
}
