namespace Lorvirix.Windows
{
    /// <summary>
    /// Specifies the registry hive's view.
    /// </summary>
	public enum RegistryView
	{
		/// <summary>
		/// Zero lets the system pick the view for the current process, which matches
		/// Microsoft.Win32.RegistryView.Default.
		/// </summary>
		Default = 0,
		/// <summary>
		/// These numbers match Microsoft.Win32.RegistryView.Registry64 and Registry32, so a cast
		/// between the two enums keeps its meaning only while they stay equal.
		/// </summary>
		Registry64 = 0x0100,
		/// <summary>
		/// The enum has no Flags attribute, so combining Registry64 and Registry32 does not give a
		/// valid view.
		/// </summary>
		Registry32 = 0x0200,
	}
}
