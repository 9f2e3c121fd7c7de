/*
 * Reads typed values from an XElement's attributes or text and returns the caller's default when
 * the element or attribute is absent. Both public readers pass the raw string to ConvertValue,
 * which picks a conversion by target type.
 */
using System;
using System.Xml.Linq;

namespace Lorvirix
{
    public static class XElementExtension
    {
        public static T AttributeValue<T>(this XElement element, XName name, T defaultValue = default(T))
        {
            if (element == null)
            {
                return defaultValue;
            }
            var attribute = element.Attribute(name);
            if (attribute == null)
            {
                return defaultValue;
            }
            var value = attribute.Value;
            if (value == null)
            {
                return defaultValue;
            }
            return ConvertValue<T>(value, defaultValue);
        }

        public static T Value<T>(this XElement element, T defaultValue = default(T))
        {
            if (element == null)
            {
                return defaultValue;
            }
            var s = element.Value;
            if (s == null)
            {
                return defaultValue;
            }
            return ConvertValue(s, defaultValue);
        }

        private static T ConvertValue<T>(string s, T defaultValue)
        {
            // Nullable targets convert as their underlying type, so for int? the text "42" goes to
            // Convert.ChangeType as int and yields 42.
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (type == typeof(string))
            {
                return (T)(object)StringHelper.TrimToEmpty(s);
            }
            if (type.IsEnum)
            {
                // Only enum text falls back to defaultValue; bad Guid or numeric text throws
                // instead. IsDefined checks member names, so numeric text like "1" returns the
                // default.
                if (Enum.IsDefined(type, s))
                {
                    return (T)Enum.Parse(type, s, ignoreCase: true);
                }
                return defaultValue;
            }
            if (type == typeof(Guid))
            {
                return (T)(object)new Guid(s);
            }
            // ChangeType parses numbers and dates with the current culture.
            return (T)Convert.ChangeType(s, type);
        }
    }
}
