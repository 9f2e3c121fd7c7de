using System.Reflection;

namespace Lorvirix.Reflection
{
    /// <summary>
    /// Reads the public properties of an object whose type is not known at compile time.
    /// </summary>
    public class ReflectionObject
    {
        private readonly object instance;

        public ReflectionObject(object instance)
        {
            this.instance = instance;
        }

        /// <summary>
        /// Gets the value of the named property, or the default of <typeparamref name="T"/> when the
        /// object is null, has no such property or holds a value of another type.
        /// </summary>
        public T GetValue<T>(string propertyName)
        {
            PropertyInfo property = this.instance?.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);

            if (property == null)
                return default(T);

            return property.GetValue(this.instance, null) is T value ? value : default(T);
        }
    }
}
