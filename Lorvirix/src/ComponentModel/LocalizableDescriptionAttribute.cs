using System;
using Lorvirix.Globalization;

namespace Lorvirix.ComponentModel
{
    /// <summary>
    /// Localized on every read of Description, so a change of culture takes effect without
    /// recreating the attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizableDescriptionAttribute : global::System.ComponentModel.DescriptionAttribute
    {
        public LocalizableDescriptionAttribute(string description) : base(description)
        {
        }

        public override string Description => LocalizationManager.Localize(base.Description);
    }
}
