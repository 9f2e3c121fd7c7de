using System;

namespace Lorvirix.Configuration
{
    /// <summary>
    /// Marks the argument that a bare value, given without an argument name, sets.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class DefaultArgumentAttribute : Attribute
    {
    }
}
