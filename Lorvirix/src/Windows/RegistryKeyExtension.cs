namespace Lorvirix.Windows
{
    using System;
    using System.Linq;
    using Microsoft.Win32;

    /// <summary>
    /// Opens a registry hive key in another registry view.
    /// </summary>
    internal static class RegistryKeyExtension
    {
        /// <summary>
        /// Opens the hive of the base key in the given view; both view enums share their values.
        /// </summary>
        public static RegistryKey FromView(this RegistryKey key, RegistryView view)
        {
            RegistryHive hive = Enum.GetValues(typeof(RegistryHive)).Cast<RegistryHive>()
                .First(h => Registry.GetHiveKeyName(h) == key.Name);

            return RegistryKey.OpenBaseKey(hive, (Microsoft.Win32.RegistryView)view);
        }
    }
}
