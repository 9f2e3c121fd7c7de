using Microsoft.Win32;

/// <summary>
/// A registry key: the base key of a hive, in a view, or one of its subkeys.
/// </summary>
internal sealed class HiveKey
{
	private readonly RegistryHive hive;
	private readonly RegistryKey key;

	private HiveKey(RegistryHive hive, RegistryKey key)
	{
		this.hive = hive;
		this.key = key;
	}

	public static HiveKey Create(RegistryHive hive)
	{
		return new HiveKey(hive, RegistryKey.OpenBaseKey(hive, RegistryView.Default));
	}

	/// <summary>
	/// The same hive in another view.
	/// </summary>
	public HiveKey FromView(RegistryView view)
	{
		return new HiveKey(hive, RegistryKey.OpenBaseKey(hive, view));
	}

	/// <summary>
	/// The subkey, or null when it does not exist.
	/// </summary>
	public HiveKey OpenSubKey(string subKey, bool writable)
	{
		RegistryKey subKeyHandle = key.OpenSubKey(subKey, writable);
		return subKeyHandle == null ? null : new HiveKey(hive, subKeyHandle);
	}
}
