namespace Lorvirix.Configuration
{
    /// <summary>
    /// Pairs a property with its current value so the value can be compared with the property's
    /// default.
    /// </summary>
    public class RegistryPropertyValue
    {
        private RegistryProperty property;
        private object value;

        public RegistryPropertyValue(RegistryProperty property, object value)
        {
            Guard.DenyNull(property);

            this.property = property;
            this.value = value;
        }

        /// <summary>
        /// Compares by value, so an equal boxed value type or string counts as the default.
        /// </summary>
        public bool IsDefault { get { return object.Equals(this.property.DefaultValue, this.value); } }

        public RegistryProperty Property { get { return this.property; } }

        public object Value { get { return this.value; } set { this.value = value; } }
    }
}
