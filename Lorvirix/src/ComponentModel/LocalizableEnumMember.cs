using System.Reflection;
using Lorvirix.Globalization;

namespace Lorvirix.ComponentModel
{
    /// <summary>
    /// An enum member whose name is translated by <see cref="LocalizationManager"/>.
    /// </summary>
    public class LocalizableEnumMember<T> : EnumMember<T> where T : new()
    {
        public LocalizableEnumMember(FieldInfo field)
            : base(field)
        {
        }

        public override string Name => LocalizationManager.Localize(base.Name);
    }
}
