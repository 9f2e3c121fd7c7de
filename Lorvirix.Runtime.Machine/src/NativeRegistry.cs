/*
 * Declares P/Invoke entry points for the Win32 registry functions in advapi32.dll over
 * SafeRegistryHandle, covering create, open, query, set, flush, close and delete. Each returns the
 * Win32 status code as Int32, zero on success, rather than throwing. The RegQueryValueEx and
 * RegSetValueEx overloads differ only in the data parameter type, so callers can pass byte, char,
 * 32-bit, 64-bit or string data directly. BestFitMapping is off so unmappable characters are not
 * silently replaced.
 */
using System;
using System.Security;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// Makes the runtime skip the stack walk for unmanaged-code permission on each call into these
/// functions.
/// </summary>
[SuppressUnmanagedCodeSecurity]
internal static class NativeRegistry
{
	#region RegCloseKey

	/// <summary>
	/// Usable from constrained execution regions such as handle release; one overload takes a raw
	/// handle, the other a SafeRegistryHandle.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DllImport("advapi32.dll", SetLastError = true)]
	public static extern Int32 RegCloseKey(IntPtr hKey);

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DllImport("advapi32.dll", SetLastError = true)]
	public static extern Int32 RegCloseKey(SafeRegistryHandle hKey);

	#endregion
	#region RegCreateKeyEx

	/// <summary>
	/// Opens the subkey or creates it if it is missing; lpDisposition tells which happened, and the
	/// caller owns the handle returned in phkResult.
	/// </summary>
	[DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto, BestFitMapping = false)]
	public static extern Int32 RegCreateKeyEx(SafeRegistryHandle hKey, String lpSubKey, Int32 Reserved, String lpClass, Int32 dwOptions, Int32 samDesired, SecurityAttributes lpSecurityAttributes, out SafeRegistryHandle phkResult, out Int32 lpDisposition);

	#endregion
	#region RegDeleteKey

	/// <summary>
	/// Fails if the subkey still has subkeys of its own.
	/// </summary>
	[DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto, BestFitMapping = false)]
	public static extern Int32 RegDeleteKey(SafeRegistryHandle hKey, String lpSubKey);

	#endregion
	#region RegDeleteKeyEx

	/// <summary>
	/// samDesired picks the 32-bit or 64-bit registry view to delete from.
	/// </summary>
	[DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto, BestFitMapping = false)]
	public static extern Int32 RegDeleteKeyEx(SafeRegistryHandle hKey, String lpSubKey, Int32 samDesired, Int32 Reserved);

	#endregion
	#region RegFlushKey

	/// <summary>
	/// Blocks until the key's changes are written to disk.
	/// </summary>
	[DllImport("advapi32.dll", SetLastError = true)]
	public static extern Int32 RegFlushKey(SafeRegistryHandle hKey);

	#endregion
	#region RegOpenKeyEx

	/// <summary>
	/// Fails when the subkey is missing, unlike RegCreateKeyEx.
	/// </summary>
	[DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto, BestFitMapping = false)]
	public static extern Int32 RegOpenKeyEx(SafeRegistryHandle hKey, String lpSubKey, Int32 dwOptions, Int32 samDesired, out SafeRegistryHandle phkResult);

	#endregion
	#region RegQueryInfoKey

	/// <summary>
	/// One-element Int32 arrays act as optional out pointers: pass null to skip a value, or a
	/// one-element array to receive it.
	/// </summary>
	[DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto, BestFitMapping = false)]
	public static extern Int32 RegQueryInfoKey(SafeRegistryHandle hKey, [Out] StringBuilder lpClass, Int32[] lpcbClass, IntPtr lpReserved, ref Int32 lpcSubKeys, Int32[] lpcbMaxSubKeyLen, Int32[] lpcbMaxClassLen, ref Int32 lpcValues, Int32[] lpcbMaxValueNameLen, Int32[] lpcbMaxValueLen, Int32[] lpcbSecurityDescriptor, Int32[] lpftLastWriteTime);

	#endregion
	#region RegQueryValueEx

	/// <summary>
	/// lpcbData carries the buffer size in bytes on the way in and the number of bytes written on
	/// the way out.
	/// </summary>
	[DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto, BestFitMapping = false)]
	public static extern Int32 RegQueryValueEx(SafeRegistryHandle hKey, String lpValueName, Int32[] lpReserved, ref Int32 lpType, [Out] Byte[] lpData, ref Int32 lpcbData);

	/// <summary>
	/// lpcbData still counts bytes, so a 10-element char buffer is 20 bytes.
	/// </summary>
	[DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto, BestFitMapping = false)]
	public static extern Int32 RegQueryValueEx(SafeRegistryHandle hKey, String lpValueName, Int32[] lpReserved, ref Int32 lpType, [Out] Char[] lpData, ref Int32 lpcbData);

	/// <summary>
	/// Reads a 32-bit value, so lpcbData is 4.
	/// </summary>
	[DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto, BestFitMapping = false)]
	public static extern Int32 RegQueryValueEx(SafeRegistryHandle hKey, String lpValueName, Int32[] lpReserved, ref Int32 lpType, ref Int32 lpData, ref Int32 lpcbData);

	/// <summary>
	/// Reads a 64-bit value, so lpcbData is 8.
	/// </summary>
	[DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto, BestFitMapping = false)]
	public static extern Int32 RegQueryValueEx(SafeRegistryHandle hKey, String lpValueName, Int32[] lpReserved, ref Int32 lpType, ref Int64 lpData, ref Int32 lpcbData);

	#endregion
	#region RegSetValueEx

	/// <summary>
	/// cbData is the byte count of lpData, and dwType sets the stored value type.
	/// </summary>
	[DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto, BestFitMapping = false)]
	public static extern Int32 RegSetValueEx(SafeRegistryHandle hKey, String lpValueName, Int32 Reserved, Int32 dwType, Byte[] lpData, Int32 cbData);

	[DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto, BestFitMapping = false)]
	public static extern Int32 RegSetValueEx(SafeRegistryHandle hKey, String lpValueName, Int32 Reserved, Int32 dwType, ref Int32 lpData, Int32 cbData);

	[DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto, BestFitMapping = false)]
	public static extern Int32 RegSetValueEx(SafeRegistryHandle hKey, String lpValueName, Int32 Reserved, Int32 dwType, ref Int64 lpData, Int32 cbData);

	/// <summary>
	/// cbData counts bytes including the terminator, so "abc" is (3 + 1) * 2 = 8.
	/// </summary>
	[DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto, BestFitMapping = false)]
	public static extern Int32 RegSetValueEx(SafeRegistryHandle hKey, String lpValueName, Int32 Reserved, Int32 dwType, String lpData, Int32 cbData);

	#endregion
}
