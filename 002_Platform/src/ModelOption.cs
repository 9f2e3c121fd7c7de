/// <summary>
/// The registry view; 0 means none. The values are those of Microsoft.Win32.RegistryView.
/// </summary>
internal enum ModelOption
{
	Registry64 = 0x0100,
	Registry32 = 0x0200
}
