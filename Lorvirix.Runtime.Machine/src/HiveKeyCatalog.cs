using Microsoft.Win32;

/// <summary>
/// Holds one shared HiveKey per registry hive, built once in the static constructor. GetHiveKey and
/// the getters return these same instances.
/// </summary>
internal sealed class HiveKeyCatalog
{
	private static readonly HiveKey classesRoot;
	private static readonly HiveKey currentConfig;
	private static readonly HiveKey currentUser;
	private static readonly HiveKey dynData;
	private static readonly HiveKey localMachine;
	private static readonly HiveKey performanceData;
	private static readonly HiveKey users;

	static HiveKeyCatalog()
	{
		classesRoot = HiveKey.Create(RegistryHive.ClassesRoot);
		currentConfig = HiveKey.Create(RegistryHive.CurrentConfig);
		currentUser = HiveKey.Create(RegistryHive.CurrentUser);
		dynData = HiveKey.Create(RegistryHive.DynData);
		localMachine = HiveKey.Create(RegistryHive.LocalMachine);
		performanceData = HiveKey.Create(RegistryHive.PerformanceData);
		users = HiveKey.Create(RegistryHive.Users);
	}

	public static HiveKey GetClassesRoot()
	{
		return classesRoot;
	}

	public static HiveKey GetCurrentConfig()
	{
		return currentConfig;
	}

	public static HiveKey GetCurrentUser()
	{
		return currentUser;
	}

	public static HiveKey GetDynData()
	{
		return dynData;
	}

	public static HiveKey GetLocalMachine()
	{
		return localMachine;
	}

	public static HiveKey GetPerformanceData()
	{
		return performanceData;
	}

	public static HiveKey GetUsers()
	{
		return users;
	}

	public static HiveKey GetHiveKey(RegistryHive hive)
	{
		if (hive == RegistryHive.ClassesRoot)
			return classesRoot;
		if (hive == RegistryHive.CurrentConfig)
			return currentConfig;
		if (hive == RegistryHive.CurrentUser)
			return currentUser;
		if (hive == RegistryHive.DynData)
			return dynData;
		if (hive == RegistryHive.LocalMachine)
			return localMachine;
		if (hive == RegistryHive.PerformanceData)
			return performanceData;
		if (hive == RegistryHive.Users)
			return users;
		// Any hive not listed above gives null.
		return null;
	}

	public static HiveKey GetHiveKey(RegistryHive hive, RegistryView view)
	{
		HiveKey key = GetHiveKey(hive);
		if (key != null)
		{
			// The default view means no view, and the shared instance is then returned as is.
			if (view != RegistryView.Default)
				key = key.FromView(view);
		}
		return key;
	}

	public static HiveKey GetHiveKey(string name)
	{
		ArgumentValidator.ValidateNotEmpty(name, ResourceStrings.LookupString(-1276213546));

		HiveKey key = null;
		// Only the text before the first backslash is matched, so "name\rest" resolves like
		// "name". Each hive accepts two names, compared case-insensitively. These are the same
		// pairs GetHiveKeyName returns. No match gives null.
		string prefix = name;
		int index = name.IndexOf('\\');
		if (index != -1)
			prefix = prefix.Substring(0, index);

		if (TextHelper.EqualsIgnoreCase(prefix, ResourceStrings.LookupString(-1276213568))
			|| TextHelper.EqualsIgnoreCase(prefix, ResourceStrings.LookupString(-1276213553)))
			key = classesRoot;
		else if (TextHelper.EqualsIgnoreCase(prefix, ResourceStrings.LookupString(-1276213529))
			|| TextHelper.EqualsIgnoreCase(prefix, ResourceStrings.LookupString(-1276215022)))
			key = currentConfig;
		else if (TextHelper.EqualsIgnoreCase(prefix, ResourceStrings.LookupString(-1276215032))
			|| TextHelper.EqualsIgnoreCase(prefix, ResourceStrings.LookupString(-1276214985)))
			key = currentUser;
		else if (TextHelper.EqualsIgnoreCase(prefix, ResourceStrings.LookupString(-1276214993))
			|| TextHelper.EqualsIgnoreCase(prefix, ResourceStrings.LookupString(-1276214950)))
			key = dynData;
		else if (TextHelper.EqualsIgnoreCase(prefix, ResourceStrings.LookupString(-1276214962))
			|| TextHelper.EqualsIgnoreCase(prefix, ResourceStrings.LookupString(-1276214923)))
			key = localMachine;
		else if (TextHelper.EqualsIgnoreCase(prefix, ResourceStrings.LookupString(-1276214894))
			|| TextHelper.EqualsIgnoreCase(prefix, ResourceStrings.LookupString(-1276214887)))
			key = performanceData;
		else if (TextHelper.EqualsIgnoreCase(prefix, ResourceStrings.LookupString(-1276214859))
			|| TextHelper.EqualsIgnoreCase(prefix, ResourceStrings.LookupString(-1276214877)))
			key = users;

		return key;
	}

	public static HiveKey GetHiveKey(string name, RegistryView view)
	{
		HiveKey key = GetHiveKey(name);
		if (key != null)
		{
			if (view != RegistryView.Default)
				key = key.FromView(view);
		}
		return key;
	}

	public static string GetHiveKeyName(RegistryHive hive)
	{
		return (GetHiveKeyName(hive, false));
	}

	/// <summary>
	/// primary selects the first name of each pair that GetHiveKey checks, and the one-argument
	/// overload returns the second. Either result passed to GetHiveKey gives back the key for hive. An
	/// unlisted hive gives null.
	/// </summary>
	public static string GetHiveKeyName(RegistryHive hive, bool primary)
	{
		if (hive == RegistryHive.ClassesRoot)
		{
			if (primary)
				return ResourceStrings.LookupString(-1276213568);
			return ResourceStrings.LookupString(-1276213553);
		}
		if (hive == RegistryHive.CurrentConfig)
		{
			if (primary)
				return ResourceStrings.LookupString(-1276213529);
			return ResourceStrings.LookupString(-1276215022);
		}
		if (hive == RegistryHive.CurrentUser)
		{
			if (primary)
				return ResourceStrings.LookupString(-1276215032);
			return ResourceStrings.LookupString(-1276214985);
		}
		if (hive == RegistryHive.DynData)
		{
			if (primary)
				return ResourceStrings.LookupString(-1276214993);
			return ResourceStrings.LookupString(-1276214950);
		}
		if (hive == RegistryHive.LocalMachine)
		{
			if (primary)
				return ResourceStrings.LookupString(-1276214962);
			return ResourceStrings.LookupString(-1276214923);
		}
		if (hive == RegistryHive.PerformanceData)
		{
			if (primary)
				return ResourceStrings.LookupString(-1276214894);
			return ResourceStrings.LookupString(-1276214887);
		}
		if (hive == RegistryHive.Users)
		{
			if (primary)
				return ResourceStrings.LookupString(-1276214859);
			return ResourceStrings.LookupString(-1276214877);
		}
		return null;
	}

	/// <summary>
	/// Returns the part after a recognised hive prefix. "name\123" gives "123", and a bare hive
	/// name gives an empty string. Text whose prefix is not a hive name comes back unchanged. Only
	/// the first backslash splits.
	/// </summary>
	public static string GetSubKeyName(string name)
	{
		ArgumentValidator.ValidateNotEmpty(name, ResourceStrings.LookupString(-1276213546));

		HiveKey key = null;
		int index = name.IndexOf('\\');
		if (index == -1)
		{
			key = GetHiveKey(name);
			if (key != null)
				name = string.Empty;
		}
		else
		{
			key = GetHiveKey(name.Substring(0, index));
			if (key != null)
				name = name.Substring(index + 1);
		}
		return name;
	}

	public static HiveKey OpenKey(string name)
	{
		return (OpenKey(name, false));
	}

	public static HiveKey OpenKey(string name, bool writable)
	{
		// Passes the default view, so no view is applied.
		return (OpenKey(name, RegistryView.Default, writable));
	}

	public static HiveKey OpenKey(string name, RegistryView view)
	{
		return (OpenKey(name, view, false));
	}

	public static HiveKey OpenKey(string name, RegistryView view, bool writable)
	{
		ArgumentValidator.ValidateNotEmpty(name, ResourceStrings.LookupString(-1276213546));

		// The view is applied to the hive key found by name before the subkey is opened. A name
		// that matches no hive gives null, as GetHiveKey does.
		HiveKey key = GetHiveKey(name);
		if (view != RegistryView.Default)
			key = key?.FromView(view);

		// The subkey name is the name with its hive prefix removed, so a bare hive name yields an
		// empty subkey name.
		string subKeyName = GetSubKeyName(name);
		return (key?.OpenSubKey(subKeyName, writable));
	}

	public static HiveKey OpenKey(RegistryHive hive, string keyName)
	{
		return (OpenKey(hive, keyName, false));
	}

	public static HiveKey OpenKey(RegistryHive hive, string keyName, bool writable)
	{
		ArgumentValidator.ValidateNotEmpty(keyName, ResourceStrings.LookupString(-1276213546));

		HiveKey key = GetHiveKey(hive);
		// A hive prefix in keyName is dropped and has no effect. The key comes from hive only.
		string subKeyName = GetSubKeyName(keyName);
		return (key.OpenSubKey(subKeyName, writable));
	}

	public static HiveKey OpenKey(RegistryHive hive, RegistryView view, string keyName)
	{
		return (OpenKey(hive, view, keyName, false));
	}

	public static HiveKey OpenKey(RegistryHive hive, RegistryView view, string keyName, bool writable)
	{
		ArgumentValidator.ValidateNotEmpty(keyName, ResourceStrings.LookupString(-1276213546));

		HiveKey key = GetHiveKey(hive);
		if (view != RegistryView.Default)
			key = key.FromView(view);

		string subKeyName = GetSubKeyName(keyName);
		return (key.OpenSubKey(subKeyName, writable));
	}
}
