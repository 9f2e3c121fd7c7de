/*
 * Marks a property, at most once, with an optional name and a default value; the name can be set
 * only through the constructor, and the default stays null until assigned.
 */
namespace Lorvirix.Configuration
{
    using System;

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public partial class RegistryValueAttribute : Attribute
    {
        private object defaultValue;
        private string name;

        public RegistryValueAttribute()
        {
        }

        public RegistryValueAttribute(string name) : this()
        {
            this.name = name;
        }

        public object DefaultValue { get { return this.defaultValue; } set { this.defaultValue = value; } }

        public string Name { get { return this.name; } }
    }
}
