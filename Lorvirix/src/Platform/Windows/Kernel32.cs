namespace Lorvirix.Platform.Windows
{
	using System;
	using System.ComponentModel;
	using System.Runtime.InteropServices;
	using Lorvirix.Text;

	/// <summary>
	/// Stellt eine Gatewayklasse für die Bibliothek des Kerne des Windows-Betriebssystems.
	/// </summary>
	public static class Kernel32
	{
		/// <summary>
		/// Fügt das Konsolenfenster des Aufrufers an den Terminal eines anderen Prozesses.
		/// </summary>
		public static void AttachConsole()
		{
			// Attaches to the parent process's console (-1 is ATTACH_PARENT_PROCESS) only when the
			// caller has no console window; the result of AttachConsole is ignored.
			if (!Kernel32.ExistsConsole())
				Win32Api.AttachConsole(-1);
		}
		/// <summary>
		/// Prüft ob der aufrufende Prozess über ein Konsolenfenster verfügt.
		/// </summary>
		/// <returns>True, wenn ein Konsolenfenster exisitert, anderenfalls False.</returns>
		public static bool ExistsConsole()
		{
			// GetConsoleWindow returns zero when no console window exists.
			return (Win32Api.GetConsoleWindow() != IntPtr.Zero);
		}
		/// <summary>
		/// Trennt das Konsolenfenster des Aufrufers von seinem Terminal.
		/// </summary>
		/// <exception cref="T:System.ComponentModel.Win32Exception">Eine Instanz von <see cref="T:System.ComponentModel.Win32Exception"/>.</exception>
		public static void FreeConsole()
		{
			if (!Win32Api.FreeConsole())
				throw new Win32Exception(Marshal.GetLastWin32Error());
		}
		/// <summary>
		/// Ruft die aktuell festgelegte OEM-Code Page des Betriebssystems ab.
		/// </summary>
		/// <returns>Die aktuelle festgelegten OEM-Code Page des Betriebssystems</returns>
		public static Codepage GetOEMCP()
		{
			// Windows CE has no OEM code page here, so the ANSI code page is returned instead.
			if (Environment.OSVersion.Platform == PlatformID.WinCE)
				return (Codepage)Win32Api.GetACP();

			return (Codepage)Win32Api.GetOEMCP();
		}
	}
}
