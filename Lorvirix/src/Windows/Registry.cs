/*
 * Wraps the seven registry hive root keys, which the static constructor opens once in the default
 * view and every caller shares. A hive can be looked up from a RegistryHive value, or from the
 * text before the first backslash of a key path, matched against short forms such as HKLM and long
 * forms such as HKEY_LOCAL_MACHINE. GetSubKeyName strips that hive prefix. The OpenKey overloads
 * combine both steps: they resolve the hive key, switch it to another view when a view other than
 * Default is given, and then open the remaining subkey.
 */
namespace Lorvirix.Windows
{
    using System;
    using Microsoft.Win32;

    public sealed class Registry
    {
        /// <summary>
        /// The properties and GetHiveKey return these cached base keys as they are, so callers
        /// receive the same objects rather than fresh ones.
        /// </summary>
        private static readonly RegistryKey classesRoot;
        private static readonly RegistryKey currentConfig;
        private static readonly RegistryKey currentUser;
        private static readonly RegistryKey dynData;
        private static readonly RegistryKey localMachine;
        private static readonly RegistryKey performanceData;
        private static readonly RegistryKey users;

        /// <summary>
        /// All hives are opened here, so if any one of them fails to open, the exception surfaces
        /// from the type initializer on first use of any member.
        /// </summary>
        static Registry()
        {
            classesRoot = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, Microsoft.Win32.RegistryView.Default);
            currentConfig = RegistryKey.OpenBaseKey(RegistryHive.CurrentConfig, Microsoft.Win32.RegistryView.Default);
            currentUser = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, Microsoft.Win32.RegistryView.Default);
            dynData = RegistryKey.OpenBaseKey(RegistryHive.DynData, Microsoft.Win32.RegistryView.Default);
            localMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Default);
            performanceData = RegistryKey.OpenBaseKey(RegistryHive.PerformanceData, Microsoft.Win32.RegistryView.Default);
            users = RegistryKey.OpenBaseKey(RegistryHive.Users, Microsoft.Win32.RegistryView.Default);
        }

        public static RegistryKey ClassesRoot
        {
            get
            {
                return Registry.classesRoot;
            }
        }

        public static RegistryKey CurrentConfig
        {
            get
            {
                return Registry.currentConfig;
            }
        }

        public static RegistryKey CurrentUser
        {
            get
            {
                return Registry.currentUser;
            }
        }

        public static RegistryKey DynData
        {
            get
            {
                return Registry.dynData;
            }
        }

        public static RegistryKey LocalMachine
        {
            get
            {
                return Registry.localMachine;
            }
        }

        public static RegistryKey PerformanceData
        {
            get
            {
                return Registry.performanceData;
            }
        }

        public static RegistryKey Users
        {
            get
            {
                return Registry.users;
            }
        }

        /// <summary>
        /// Returns null for a RegistryHive value outside the seven listed, rather than throwing.
        /// </summary>
        public static RegistryKey GetHiveKey(RegistryHive hive)
        {
            if (hive == RegistryHive.ClassesRoot)
            {
                return Registry.classesRoot;
            }

            if (hive == RegistryHive.CurrentConfig)
            {
                return Registry.currentConfig;
            }

            if (hive == RegistryHive.CurrentUser)
            {
                return Registry.currentUser;
            }

            if (hive == RegistryHive.DynData)
            {
                return Registry.dynData;
            }

            if (hive == RegistryHive.LocalMachine)
            {
                return Registry.localMachine;
            }

            if (hive == RegistryHive.PerformanceData)
            {
                return Registry.performanceData;
            }

            if (hive == RegistryHive.Users)
            {
                return Registry.users;
            }

            return null;
        }

        /// <summary>
        /// With Default, the cached key itself comes back; any other view replaces it with the
        /// result of FromView. A null key for an unknown hive passes through unchanged.
        /// </summary>
        public static RegistryKey GetHiveKey(RegistryHive hive, RegistryView view)
        {
            RegistryKey key = Registry.GetHiveKey(hive);

            if (key != null)
            {
                if (view != RegistryView.Default)
                {
                    key = key.FromView(view);
                }
            }

            return key;
        }

        /// <summary>
        /// Only the text before the first backslash is compared. For example, HKLM\Software\Vendor
        /// gives hiveName HKLM and returns LocalMachine, while Software\Vendor gives Software and
        /// returns null.
        /// </summary>
        public static RegistryKey GetHiveKey(String keyName)
        {
            Guard.DenyNullOrEmpty(keyName, "keyName");
            RegistryKey key = null;
            String hiveName = keyName;
            Int32 backslashIndex = keyName.IndexOf('\\');

            if (backslashIndex != -1)
            {
                hiveName = hiveName.Substring(0, backslashIndex);
            }

            // Each branch accepts both the abbreviation and the full name; a name that matches
            // none of them leaves key null.
            if (StringHelper.EqualsIgnoreCase(hiveName, "HKCR") || StringHelper.EqualsIgnoreCase(hiveName, "HKEY_CLASSES_ROOT"))
            {
                key = Registry.classesRoot;
            }
            else if (StringHelper.EqualsIgnoreCase(hiveName, "HKCC") || StringHelper.EqualsIgnoreCase(hiveName, "HKEY_CURRENT_CONFIG"))
            {
                key = Registry.currentConfig;
            }
            else if (StringHelper.EqualsIgnoreCase(hiveName, "HKCU") || StringHelper.EqualsIgnoreCase(hiveName, "HKEY_CURRENT_USER"))
            {
                key = Registry.currentUser;
            }
            else if (StringHelper.EqualsIgnoreCase(hiveName, "HKDD") || StringHelper.EqualsIgnoreCase(hiveName, "HKEY_DYN_DATA"))
            {
                key = Registry.dynData;
            }
            else if (StringHelper.EqualsIgnoreCase(hiveName, "HKLM") || StringHelper.EqualsIgnoreCase(hiveName, "HKEY_LOCAL_MACHINE"))
            {
                key = Registry.localMachine;
            }
            else if (StringHelper.EqualsIgnoreCase(hiveName, "HKPD") || StringHelper.EqualsIgnoreCase(hiveName, "HKEY_PERFORMANCE_DATA"))
            {
                key = Registry.performanceData;
            }
            else if (StringHelper.EqualsIgnoreCase(hiveName, "HKU") || StringHelper.EqualsIgnoreCase(hiveName, "HKEY_USERS"))
            {
                key = Registry.users;
            }

            return key;
        }

        public static RegistryKey GetHiveKey(String keyName, RegistryView view)
        {
            RegistryKey key = Registry.GetHiveKey(keyName);

            if (key != null)
            {
                if (view != RegistryView.Default)
                {
                    key = key.FromView(view);
                }
            }

            return key;
        }

        /// <summary>
        /// Defaults to the long form, so RegistryHive.CurrentUser yields HKEY_CURRENT_USER.
        /// </summary>
        public static String GetHiveKeyName(RegistryHive hive)
        {
            return Registry.GetHiveKeyName(hive, false);
        }

        /// <summary>
        /// Returns null for a hive value not listed below, in the same way that
        /// GetHiveKey(RegistryHive) returns null.
        /// </summary>
        public static String GetHiveKeyName(RegistryHive hive, Boolean shortKeyName)
        {
            if (hive == RegistryHive.ClassesRoot)
            {
                if (shortKeyName)
                {
                    return "HKCR";
                }
                else
                {
                    return "HKEY_CLASSES_ROOT";
                }
            }

            if (hive == RegistryHive.CurrentConfig)
            {
                if (shortKeyName)
                {
                    return "HKCC";
                }
                else
                {
                    return "HKEY_CURRENT_CONFIG";
                }
            }

            if (hive == RegistryHive.CurrentUser)
            {
                if (shortKeyName)
                {
                    return "HKCU";
                }
                else
                {
                    return "HKEY_CURRENT_USER";
                }
            }

            if (hive == RegistryHive.DynData)
            {
                if (shortKeyName)
                {
                    return "HKDD";
                }
                else
                {
                    return "HKEY_DYN_DATA";
                }
            }

            if (hive == RegistryHive.LocalMachine)
            {
                if (shortKeyName)
                {
                    return "HKLM";
                }
                else
                {
                    return "HKEY_LOCAL_MACHINE";
                }
            }

            if (hive == RegistryHive.PerformanceData)
            {
                if (shortKeyName)
                {
                    return "HKPD";
                }
                else
                {
                    return "HKEY_PERFORMANCE_DATA";
                }
            }

            if (hive == RegistryHive.Users)
            {
                if (shortKeyName)
                {
                    return "HKU";
                }
                else
                {
                    return "HKEY_USERS";
                }
            }

            return null;
        }

        /// <summary>
        /// Removes a recognized hive prefix and returns the rest. HKLM\Software\Vendor gives
        /// Software\Vendor, HKLM alone gives an empty string, and Software\Vendor, whose first part
        /// is not a hive name, comes back unchanged. Only the first segment is checked, so
        /// HKLM\HKCU\X gives HKCU\X.
        /// </summary>
        public static String GetSubKeyName(String keyName)
        {
            Guard.DenyNullOrEmpty(keyName, "keyName");
            RegistryKey key = null;
            Int32 backslashIndex = keyName.IndexOf('\\');

            if (backslashIndex == -1)
            {
                key = Registry.GetHiveKey(keyName);

                if (key != null)
                {
                    keyName = String.Empty;
                }
            }
            else
            {
                key = Registry.GetHiveKey(keyName.Substring(0, backslashIndex));

                if (key != null)
                {
                    keyName = keyName.Substring(backslashIndex + 1);
                }
            }

            return keyName;
        }

        /// <summary>
        /// Read-only, default-view shorthand for the four-argument string overload.
        /// </summary>
        public static RegistryKey OpenKey(String keyName)
        {
            return Registry.OpenKey(keyName, false);
        }

        public static RegistryKey OpenKey(String keyName, Boolean writable)
        {
            return Registry.OpenKey(keyName, RegistryView.Default, writable);
        }

        /// <summary>
        /// Read-only shorthand that keeps the given view.
        /// </summary>
        public static RegistryKey OpenKey(String keyName, RegistryView view)
        {
            return Registry.OpenKey(keyName, view, false);
        }

        /// <summary>
        /// keyName is expected to begin with a hive name that GetHiveKey recognizes, because
        /// hiveKey is used directly. The subkey part comes from GetSubKeyName, so
        /// HKCU\Software\Vendor opens Software\Vendor under CurrentUser.
        /// </summary>
        public static RegistryKey OpenKey(String keyName, RegistryView view, Boolean writable)
        {
            Guard.DenyNullOrEmpty(keyName, "keyName");
            RegistryKey hiveKey = Registry.GetHiveKey(keyName);

            if (view != RegistryView.Default)
            {
                hiveKey = hiveKey.FromView(view);
            }

            String subKeyName = Registry.GetSubKeyName(keyName);
            // OpenSubKey returns null when the subkey does not exist; otherwise it returns a new
            // key that the caller owns, separate from the cached hive key.
            return hiveKey.OpenSubKey(subKeyName, writable);
        }

        /// <summary>
        /// Read-only shorthand for the overload that takes a writable flag.
        /// </summary>
        public static RegistryKey OpenKey(RegistryHive hive, String keyName)
        {
            return Registry.OpenKey(hive, keyName, false);
        }

        /// <summary>
        /// The hive argument decides the root, and no view switch is applied. GetSubKeyName still
        /// strips any hive prefix from keyName, so CurrentUser with HKLM\Software opens Software
        /// under CurrentUser.
        /// </summary>
        public static RegistryKey OpenKey(RegistryHive hive, String keyName, Boolean writable)
        {
            Guard.DenyNullOrEmpty(keyName, "keyName");
            RegistryKey hiveKey = Registry.GetHiveKey(hive);
            String subKeyName = Registry.GetSubKeyName(keyName);
            return hiveKey.OpenSubKey(subKeyName, writable);
        }

        /// <summary>
        /// Read-only shorthand for the four-argument hive overload.
        /// </summary>
        public static RegistryKey OpenKey(RegistryHive hive, RegistryView view, String keyName)
        {
            return Registry.OpenKey(hive, view, keyName, false);
        }

        /// <summary>
        /// Works like the three-argument hive form, but first switches the hive key to the
        /// requested view; Default keeps the cached key.
        /// </summary>
        public static RegistryKey OpenKey(RegistryHive hive, RegistryView view, String keyName, Boolean writable)
        {
            Guard.DenyNullOrEmpty(keyName, "keyName");
            RegistryKey hiveKey = Registry.GetHiveKey(hive);

            if (view != RegistryView.Default)
            {
                hiveKey = hiveKey.FromView(view);
            }

            String subKeyName = Registry.GetSubKeyName(keyName);
            return hiveKey.OpenSubKey(subKeyName, writable);
        }
    }
}
