using System;
using Lorvirix.Globalization;

namespace Lorvirix.ComponentModel
{
    /// <summary>
    /// ローカライズ可能な表示名を表します。
    /// </summary>
    [AttributeUsage(
        AttributeTargets.Class |
        AttributeTargets.Method |
        AttributeTargets.Property |
        AttributeTargets.Event)]
    public class LocalizableDisplayNameAttribute : global::System.ComponentModel.DisplayNameAttribute
    {
        public LocalizableDisplayNameAttribute(string displayName) : base(displayName)
        {
        }

        /// <summary>
        /// Localized on every read, so the displayed name follows the current localization
        /// settings.
        /// </summary>
        public override string DisplayName => LocalizationManager.Localize(base.DisplayName);
    }
}
