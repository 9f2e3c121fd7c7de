using System;
using System.IO;
using System.Reflection;

namespace Lorvirix
{
    /// <summary>
    /// Lets the platform assemblies that the licence types name (Lorvirix.Runtime.Machine) load from
    /// the folder of this assembly when the runtime does not find them by itself.
    /// </summary>
    internal static class AssemblyResolver
    {
        private static readonly object syncRoot = new object();
        private static bool isActive;

        public static void Activate()
        {
            lock (syncRoot)
            {
                if (isActive)
                    return;

                AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
                isActive = true;
            }
        }

        private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            string directory = Path.GetDirectoryName(typeof(AssemblyResolver).Assembly.Location);
            string path = Path.Combine(directory, new AssemblyName(args.Name).Name + ".dll");

            return File.Exists(path) ? Assembly.LoadFrom(path) : null;
        }
    }
}
