/*
 * Helpers for checking and parsing enum values. By default names are matched without regard to
 * case. A non-string value is checked by the framework against the defined values.
 */
namespace Lorvirix
{
    using System;

    public static class EnumHelper
    {
        public static bool IsDefined(Type enumType, object value)
        {
            string text = value as string;

            // Only non-string, non-null values take this path. A string is compared only against
            // the declared names.
            if (text == null && value != null)
                return Enum.IsDefined(enumType, value);

            foreach (string name in Enum.GetNames(enumType))
            {
                if (name.EqualsIgnoreCase(text))
                    return true;
            }

            return false;
        }

        public static object Parse(Type enumType, string value, bool ignoreCase = true)
        {
            return Enum.Parse(enumType, value, ignoreCase);
        }

        public static bool TryParse(Type enumType, string value, out object enumValue, bool ignoreCase = true)
        {
            // The out value is set to the enum's first value before any check, so it holds that
            // value when false is returned.
            enumValue = Enum.GetValues(enumType).GetValue(0);

            // IsDefined ignores case, so with ignoreCase false the name is also checked as written.
            if (IsDefined(enumType, value) == false || (ignoreCase == false && Enum.IsDefined(enumType, value) == false))
                return false;

            // The value has already passed the checks above, so this parse should not throw for a
            // bad name.
            enumValue = Parse(enumType, value, ignoreCase);

            return true;
        }
    }
}
