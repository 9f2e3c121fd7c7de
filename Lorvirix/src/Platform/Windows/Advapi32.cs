namespace Lorvirix.Platform.Windows
{
	using System;
	using System.ComponentModel;
	using System.Security;

	/// <summary>
	/// Stellt eine Gatewayklasse für die betriebssystemnahen Klassenbibliotheken privilegierter Anwendungen bzw. Komponenten dar.
	/// </summary>
	public static class Advapi32
	{
		/// <summary>
		/// Schließt das übergebene <see cref="F:Lorvirix.Platform.Windows.Advapi32.HKEY"/>-Handle.
		/// </summary>
		/// <param name="handle">Der zu schließende Schlüsselhandle.</param>
		/// <returns>True, wenn das Handle geschlossen werden konnte, anderenfalls False.</returns>
		public static bool CloseRegistryKey(IntPtr handle)
		{
			// Win32 registry functions return ERROR_SUCCESS (0) on success and an error code
			// otherwise.
			return (Win32Api.RegCloseKey(handle) == 0);
		}
		/// <summary>
		/// Schließt das übergebene <see cref="F:Lorvirix.Platform.Windows.Advapi32.HKEY"/>-Handle.
		/// </summary>
		/// <param name="handle">Der zu schließende Schlüsselhandle.</param>
		/// <returns>True, wenn das Handle geschlossen werden konnte, anderenfalls False.</returns>
		public static bool CloseRegistryKey(SafeRegistryHandle handle)
		{
			return (Win32Api.RegCloseKey(handle) == 0);
		}
		/// <summary>
		/// Schließt das übergebene Dienstkontrollendhandle.
		/// </summary>
		/// <param name="handle">Der zu schließende Dienstkontrollendhandle.</param>
		/// <returns>True, wenn das Handle geschlossen werden konnte, anderenfalls False.</returns>
		public static bool CloseServiceHandle(IntPtr handle)
		{
			return Win32Api.CloseServiceHandle(handle);
		}
		/// <summary>
		/// Öffnet oder erstellt, falls nicht vorhanden, einen Registrierungsschlüssel mit dem angegebenen Zugriffsrechte.
		/// </summary>
		/// <param name="handle">Der parent-Schlüsselhandle.</param>
		/// <param name="subKeyName">Der Unterschlüsselname.</param>
		/// <param name="desiredAccess">Die gewünschten Zugriffsrechte auf den Schlüssel.</param>
		/// <returns>Ein Registrierungsschlüsselhandle.</returns>
		public static SafeRegistryHandle CreateRegistryKey(SafeRegistryHandle handle, string subKeyName, int desiredAccess)
		{
			SafeRegistryHandle subKeyHandle = null;
			int disposition = 0;
			SECURITY_ATTRIBUTES attributes = new SECURITY_ATTRIBUTES();

			// The return code is ignored; failure is detected only by the handle being invalid
			// below. disposition tells whether the key was created or opened and is discarded.
			Win32Api.RegCreateKeyEx(handle, subKeyName, 0, null, 0, desiredAccess, attributes, out subKeyHandle, out disposition);

			// A null or invalid handle is reported to the caller as null, so callers must check
			// for null rather than IsInvalid; if the call left subKeyHandle null this line throws.
			if (subKeyHandle.IsInvalid)
				subKeyHandle = null;

			return subKeyHandle;
		}
		/// <summary>
		/// Löscht einen Unterschlüssel samt dessen Parameterwerten und gewünschten Zugriffsrechten.
		/// </summary>
		/// <param name="handle">Der Schlüsselhandle.</param>
		/// <param name="subKeyName">Der Name des zu löschenden Unterschlüssels.</param>
		/// <param name="desiredAccess">Die gewünschten Zugriffsrechte.</param>
		/// <returns>True, wenn der Unterschlüssel gelöscht werden konnte.</returns>
		public static bool DeleteRegistryKey(SafeRegistryHandle handle, string subKeyName, int desiredAccess)
		{
			int code = 0;
			try
			{
				// RegDeleteKeyEx takes the WOW64 view flags in the access mask and is not exported
				// on older Windows versions.
				code = Win32Api.RegDeleteKeyEx(handle, subKeyName, desiredAccess, 0);
			}
			catch (EntryPointNotFoundException)
			{
				// The fallback ignores desiredAccess and deletes in the default registry view.
				code = Win32Api.RegDeleteKey(handle, subKeyName);
			}

			return (code == 0);
		}
		/// <summary>
		/// Schreibt an einen speziellen Teil des physischen Pfads alle Attribute des angegebenen Schlüssels, beginnend bei dem Schlüssel der niedrigsten Stufe der Schlüsselhierarchie.
		/// </summary>
		/// <param name="handle">Der Schlüsselhandle.</param>
		/// <returns>True, wenn alle Attribute des Schlüssels explizit auf einen bestimmten Teil des physischen Pfads übertragen werden konnten, anderenfalls False.</returns>
		public static bool FlushRegistryKey(SafeRegistryHandle handle)
		{
			// Blocks until the key's changes are written to disk, which can be slow.
			return (Win32Api.RegFlushKey(handle) == 0);
		}
		/// <summary>
		/// Öffnet den angegebenen Registrierungsschlüssel mit der angegebenen Zugrifsanforderung.
		/// </summary>
		/// <param name="handle">Der parent-Schlüsselhandle.</param>
		/// <param name="subKeyName">Der Unterschlüsselname.</param>
		/// <param name="desiredAccess">Die gewünschten Zugriffsrechte auf den Schlüssel.</param>
		/// <returns>Ein Registrierungsschlüsselhandle.</returns>
		public static SafeRegistryHandle OpenRegistryKey(SafeRegistryHandle handle, string subKeyName, int desiredAccess)
		{
			SafeRegistryHandle subKeyHandle = null;
			// Any error other than the two below is returned as a null handle.
			int rc = Win32Api.RegOpenKeyEx(handle, subKeyName, 0, desiredAccess, out subKeyHandle);
			// Only access errors become a SecurityException; ERROR_FILE_NOT_FOUND and others
			// result in null.
			if (rc == 0x5 /* ERROR_ACCESS_DENIED */ || rc == 0x542 /* ERROR_BAD_IMPERSONATION_LEVEL */)
				throw new SecurityException();

			if (subKeyHandle.IsInvalid)
				subKeyHandle = null;

			return subKeyHandle;
		}
		/// <summary>
		/// Öffnet einen Handle vom Steuerungsmanager für Diensten.
		/// </summary>
		/// <param name="machineName">Der Name des Computers.</param>
		/// <param name="databaseName">Der Name der Datenbank. Die standardmäßige gilt für eine leere Zeichenfolge.</param>
		/// <param name="desiredAccess">Die gewünschten Zugriffsrechte für den Dienststeuerungsmanager.</param>
		/// <returns>Ein Dienststeuerungsmanager-Datenbankhandle.</returns>
		public static IntPtr OpenSCManager(string machineName, string databaseName, long desiredAccess)
		{
			// The long is narrowed to uint; bits above 32 are lost.
			return Win32Api.OpenSCManager(machineName, databaseName, (uint)desiredAccess);
		}
		/// <summary>
		/// Öffnet einen vorhandenen Dienst.
		/// </summary>
		/// <param name="managerHandle">Der registrierte Steuerungsmanager.</param>
		/// <param name="serviceName">Der Name des Dienstes.</param>
		/// <param name="desiredAccess">Die gewünschten Zugriffsrechte für den Dienstes.</param>
		/// <returns>Ein Dienststeuerungsmanager-Datenbankhandle.</returns>
		public static IntPtr OpenService(IntPtr managerHandle, string serviceName, long desiredAccess)
		{
			return Win32Api.OpenService(managerHandle, serviceName, (uint)desiredAccess);
		}
		/// <summary>
		/// Ruft die Anzahl von Unterschlüsseln des angegebenen Registrierungsschlüssels ab.
		/// </summary>
		/// <param name="handle">Der Registrierungsschlüsselhandle.</param>
		/// <returns>Die Anzahl von Unterschlüsseln.</returns>
		/// <exception cref="T:System.ComponentModel.Win32Exception">Im Falle eines Win32-API-Fehler.</exception>
		public static int QueryRegistryKeySubKeyCount(SafeRegistryHandle handle)
		{
			int subKeyCount = 0;
			int dataBufferLength = 0;

			// Only the subkey count is requested; every other output is passed as null.
			// dataBufferLength receives the class name length and is not used.
			int code = Win32Api.RegQueryInfoKey(handle, null, null, IntPtr.Zero, ref subKeyCount, null, null, ref dataBufferLength, null, null, null, null);
			if (code != 0)
				throw new Win32Exception(code);

			return subKeyCount;
		}
		/// <summary>
		/// Ruft den Datentyp und den Datenwert einen Parameterwertes in einem Registrierungsschlüssel ab.
		/// </summary>
		/// <param name="handle">Der Registrierungsschlüsselhandle.</param>
		/// <param name="valueName">Der Parameterwertename.</param>
		/// <param name="dataBuffer">Der Datenpuffer, wo die Daten gespeichert werden.</param>
		/// <param name="dataBufferLength">[VB, ref] Die Länge des Datenpuffers, die nach <paramref name="dataBuffer"/> übergeben wird, und gibt die Speicherung von Daten, nachdem die Funktion zurückgegeben hat. Wenn der Puffer zu klein ist, zeigt diesen Parameter die Länge der Daten an.</param>
		/// <returns>Ein Win32-API-Fehlercode.</returns>
		public static int QueryRegistryKeyValue(SafeRegistryHandle handle, string valueName, ref byte[] dataBuffer, ref int dataBufferLength)
		{
			int typeCode = 0;
			int code = Win32Api.RegQueryValueEx(handle, valueName, null, ref typeCode, dataBuffer, ref dataBufferLength);
			// A negative length reported back is clamped to 0 so callers can use it as an array
			// size.
			if (dataBufferLength < 0)
				dataBufferLength = 0;

			return code;
		}
		/// <summary>
		/// Ruft den Datentyp und den Datenwert einen Parameterwertes in einem Registrierungsschlüssel ab.
		/// </summary>
		/// <param name="handle">Der Registrierungsschlüsselhandle.</param>
		/// <param name="valueName">Der Parameterwertename.</param>
		/// <param name="dataBuffer">Der Datenpuffer, wo die Daten gespeichert werden.</param>
		/// <param name="dataBufferLength">[VB, ref] Die Länge des Datenpuffers, die nach <paramref name="dataBuffer"/> übergeben wird, und gibt die Speicherung von Daten, nachdem die Funktion zurückgegeben hat. Wenn der Puffer zu klein ist, zeigt diesen Parameter die Länge der Daten an.</param>
		/// <returns>Ein Win32-API-Fehlercode.</returns>
		public static int QueryRegistryKeyValue(SafeRegistryHandle handle, string valueName, ref char[] dataBuffer, ref int dataBufferLength)
		{
			int typeCode = 0;
			// For strings the length is in bytes, not chars; a char buffer of n holds 2n bytes.
			int code = Win32Api.RegQueryValueEx(handle, valueName, null, ref typeCode, dataBuffer, ref dataBufferLength);
			if (dataBufferLength < 0)
				dataBufferLength = 0;

			return code;
		}
		/// <summary>
		/// Ruft den Datentyp und den Datenwert einen Parameterwertes in einem Registrierungsschlüssel ab.
		/// </summary>
		/// <param name="handle">Der Registrierungsschlüsselhandle.</param>
		/// <param name="valueName">Der Parameterwertename.</param>
		/// <param name="dataBuffer">Der Datenpuffer, wo die Daten gespeichert werden.</param>
		/// <param name="dataBufferLength">[VB, ref] Die Länge des Datenpuffers, die nach <paramref name="dataBuffer"/> übergeben wird, und gibt die Speicherung von Daten, nachdem die Funktion zurückgegeben hat. Wenn der Puffer zu klein ist, zeigt diesen Parameter die Länge der Daten an.</param>
		/// <returns>Ein Win32-API-Fehlercode.</returns>
		public static int QueryRegistryKeyValue(SafeRegistryHandle handle, string valueName, ref int dataBuffer, ref int dataBufferLength)
		{
			int typeCode = 0;
			// The int overload fits REG_DWORD data; the length passed in should be 4.
			int code = Win32Api.RegQueryValueEx(handle, valueName, null, ref typeCode, ref dataBuffer, ref dataBufferLength);
			if (dataBufferLength < 0)
				dataBufferLength = 0;

			return code;
		}
		/// <summary>
		/// Ruft den Datentyp und den Datenwert einen Parameterwertes in einem Registrierungsschlüssel ab.
		/// </summary>
		/// <param name="handle">Der Registrierungsschlüsselhandle.</param>
		/// <param name="valueName">Der Parameterwertename.</param>
		/// <param name="dataBuffer">Der Datenpuffer, wo die Daten gespeichert werden.</param>
		/// <param name="dataBufferLength">[VB, ref] Die Länge des Datenpuffers, die nach <paramref name="dataBuffer"/> übergeben wird, und gibt die Speicherung von Daten, nachdem die Funktion zurückgegeben hat. Wenn der Puffer zu klein ist, zeigt diesen Parameter die Länge der Daten an.</param>
		/// <returns>Ein Win32-API-Fehlercode.</returns>
		public static int QueryRegistryKeyValue(SafeRegistryHandle handle, string valueName, ref long dataBuffer, ref int dataBufferLength)
		{
			int typeCode = 0;
			// The long overload fits REG_QWORD data; the length passed in should be 8.
			int code = Win32Api.RegQueryValueEx(handle, valueName, null, ref typeCode, ref dataBuffer, ref dataBufferLength);
			if (dataBufferLength < 0)
				dataBufferLength = 0;

			return code;
		}
		/// <summary>
		/// Metadaten zu einen Datenpuffer während des Lesens des Datenpuffers aus der Registry ab.
		/// </summary>
		/// <param name="handle">Der Registrierungsschlüsselhandle.</param>
		/// <param name="valueName">Der Parameterwertename.</param>
		/// <param name="typeCode">Der Code des Typs, der dem Datenpuffer zugeordnet ist.</param>
		/// <param name="dataBufferLength">Die absolute Größe in Bytes des Datenpuffers.</param>
		/// <returns>Ein Win32-API-Fehlercode.</returns>
		public static int QueryRegistryKeyValueMetadata(SafeRegistryHandle handle, string valueName, out int typeCode, out int dataBufferLength)
		{
			typeCode = 0;
			dataBufferLength = 0;
			// Passing a null buffer asks only for the type and required size; the return code is 0
			// even though no data is copied.
			int code = Win32Api.RegQueryValueEx(handle, valueName, null, ref typeCode, (byte[])null, ref dataBufferLength);
			if (dataBufferLength < 0)
				dataBufferLength = 0;

			return code;
		}
		/// <summary>
		/// Legt Informationen in der Registry an.
		/// </summary>
		/// <param name="handle">Der Registrierungsschlüsselhandle.</param>
		/// <param name="valueName">Der Parameterwertename.</param>
		/// <param name="typeCode">Der Code des Typs, der aufgezeichnet werden soll.</param>
		/// <param name="dataBuffer">Der Datenpuffer, der aufgezeichnet werden soll.</param>
		/// <returns>Ein Win32-API-Fehlercode.</returns>
		public static int SetRegistryKeyValue(SafeRegistryHandle handle, string valueName, int typeCode, byte[] dataBuffer)
		{
			// A null dataBuffer throws a NullReferenceException before the call.
			int code = Win32Api.RegSetValueEx(handle, valueName, 0, typeCode, dataBuffer, dataBuffer.Length);
			return code;
		}
		/// <summary>
		/// Legt Informationen in der Registry an.
		/// </summary>
		/// <param name="handle">Der Registrierungsschlüsselhandle.</param>
		/// <param name="valueName">Der Parameterwertename.</param>
		/// <param name="typeCode">Der Code des Typs, der aufgezeichnet werden soll.</param>
		/// <param name="dataBuffer">Der Datenpuffer, der aufgezeichnet werden soll.</param>
		/// <returns>Ein Win32-API-Fehlercode.</returns>
		public static int SetRegistryKeyValue(SafeRegistryHandle handle, string valueName, int typeCode, string dataBuffer)
		{
			// Length in bytes of UTF-16 text plus its terminating null: "abc" gives 3 * 2 + 2 = 8.
			// checked turns an overflow on very long strings into an OverflowException.
			int code = Win32Api.RegSetValueEx(handle, valueName, 0, typeCode, dataBuffer, checked((dataBuffer.Length * 2) + 2));
			return code;
		}
		/// <summary>
		/// Legt Informationen in der Registry an.
		/// </summary>
		/// <param name="handle">Der Registrierungsschlüsselhandle.</param>
		/// <param name="valueName">Der Parameterwertename.</param>
		/// <param name="typeCode">Der Code des Typs, der aufgezeichnet werden soll.</param>
		/// <param name="dataBuffer">Der Datenpuffer, der aufgezeichnet werden soll.</param>
		/// <returns>Ein Win32-API-Fehlercode.</returns>
		public static int SetRegistryKeyValue(SafeRegistryHandle handle, string valueName, int typeCode, int dataBuffer)
		{
			// 4 bytes, the size of an int.
			int code = Win32Api.RegSetValueEx(handle, valueName, 0, typeCode, ref dataBuffer, 4);
			return code;
		}
		/// <summary>
		/// Legt Informationen in der Registry an.
		/// </summary>
		/// <param name="handle">Der Registrierungsschlüsselhandle.</param>
		/// <param name="valueName">Der Parameterwertename.</param>
		/// <param name="typeCode">Der Code des Typs, der aufgezeichnet werden soll.</param>
		/// <param name="dataBuffer">Der Datenpuffer, der aufgezeichnet werden soll.</param>
		/// <returns>Ein Win32-API-Fehlercode.</returns>
		public static int SetRegistryKeyValue(SafeRegistryHandle handle, string valueName, int typeCode, long dataBuffer)
		{
			// 8 bytes, the size of a long.
			int code = Win32Api.RegSetValueEx(handle, valueName, 0, typeCode, ref dataBuffer, 8);
			return code;
		}
	}
}
