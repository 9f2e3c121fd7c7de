using Microsoft.Win32;

/// <summary>
/// A registry key: the base key of a hive, in a view, or one of its subkeys.
/// </summary>
internal sealed class BoxModel
{
	private static readonly RegistryHive[] hives =
	{
		RegistryHive.ClassesRoot, RegistryHive.CurrentConfig, RegistryHive.CurrentUser, RegistryHive.DynData,
		RegistryHive.LocalMachine, RegistryHive.PerformanceData, RegistryHive.Users
	};

	private readonly RegistryHive hive;
	private readonly RegistryKey key;

	private BoxModel(RegistryHive hive, RegistryKey key)
	{
		this.hive = hive;
		this.key = key;
	}

	public static BoxModel Create(ModelId id)
	{
		return new BoxModel(hives[(int)id], RegistryKey.OpenBaseKey(hives[(int)id], RegistryView.Default));
	}

	/// <summary>
	/// The same hive in another view.
	/// </summary>
	public BoxModel WithOption(ModelOption option)
	{
		return new BoxModel(hive, RegistryKey.OpenBaseKey(hive, (RegistryView)option));
	}

	/// <summary>
	/// The subkey, or null when it does not exist.
	/// </summary>
	public BoxModel WithSerial(string subKey, bool writable)
	{
		RegistryKey subKeyHandle = key.OpenSubKey(subKey, writable);
		return subKeyHandle == null ? null : new BoxModel(hive, subKeyHandle);
	}
}
