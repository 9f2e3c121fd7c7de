using System;
using Lorvirix.Globalization;

namespace Lorvirix.ComponentModel
{
    /// <summary>
    /// ローカライズ可能なカテゴリを表します。
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizableCategoryAttribute : global::System.ComponentModel.CategoryAttribute
    {
        public LocalizableCategoryAttribute(string category) : base(category)
        {
        }

        /// <summary>
        /// The category text passes through LocalizationManager, so it is looked up by the key
        /// given in the attribute.
        /// </summary>
        protected override string GetLocalizedString(string value) => LocalizationManager.Localize(value);
    }
}
