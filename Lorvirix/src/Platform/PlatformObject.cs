using System;
using System.Reflection;

namespace Lorvirix.Platform
{
    /// <summary>
    /// An object of a platform assembly, created by type name so that the assembly is needed only
    /// when the object is.
    /// </summary>
    public sealed class PlatformObject
    {
        private readonly object instance;

        private PlatformObject(object instance)
        {
            this.instance = instance;
        }

        public object Instance => this.instance;

        public bool IsSupported => this.instance != null;

        /// <summary>
        /// Creates an instance of the (possibly assembly-qualified, possibly internal) type with the
        /// constructor that takes the arguments. A missing type or constructor gives an
        /// unsupported object.
        /// </summary>
        public static PlatformObject Create(string typeName, params object[] args)
        {
            Type type = Type.GetType(typeName, false);

            if (type == null)
                return new PlatformObject(null);

            try
            {
                return new PlatformObject(Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null));
            }
            catch (MissingMethodException)
            {
                return new PlatformObject(null);
            }
        }
    }
}
