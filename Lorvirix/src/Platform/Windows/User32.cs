namespace Lorvirix.Platform.Windows
{
	using System;
	using System.Drawing;

	/// <summary>
	/// Stellt eine Gatewayklasse für die Bibliothek der Benutzerbenutzeroberfläche des Microsoft Windows-Betriebssystems dar.
	/// </summary>
	public static class User32
	{
		/// <summary>
		/// Ermittelt das fenstercharakterisierenden Rechteck des angegebenen Fensters.
		/// </summary>
		/// <param name="handle">Der Identifikator des zu überprüfenden Fensters.</param>
		/// <param name="rectangle">Ein <see cref="T:System.Drawing.Rectangle"/>-Struktur, die die fenstercharakterisierenden Abmessungen erhalten soll.</param>
		/// <returns>True, wenn die Funktion erfolgreich ist, anderenfalls liefert False (erweiterte Informationen erhält man durch Aufruf der Methoden <see cref="M:System.Runtime.InteropServices.Marshal.GetLastWin32Error"/> oder <see cref="M:System.Runtime.InteropServices.Marshal.GetHRForLastWin32Error"/>).</returns>
		public static bool GetWindowRectangle(IntPtr handle, ref Rectangle rectangle)
		{
			// Windows returns screen coordinates as left, top, right and bottom, but Rectangle
			// holds X, Y, Width and Height; the last two fields therefore contain the right and
			// bottom edges, not the size.
			return Win32Api.GetWindowRect(handle, ref rectangle);
		}
		/// <summary>
		/// Ändert die Position und die Größe eines Fenster.
		/// </summary>
		/// <param name="handle">Der Identifikator des zu überprüfenden Fensters.</param>
		/// <param name="rectangle">Ein <see cref="T:System.Drawing.Rectangle"/>-Struktur, die die fenstercharakterisierenden Abmessungen erhalten soll.</param>
		/// <param name="repaint">True, wenn das Fenster neu gezeichnet werden soll, anderenfall False.</param>
		/// <returns>True, wenn die Funktion erfolgreich ist, anderenfalls liefert False (erweiterte Informationen erhält man durch Aufruf der Methoden <see cref="M:System.Runtime.InteropServices.Marshal.GetLastWin32Error"/> oder <see cref="M:System.Runtime.InteropServices.Marshal.GetHRForLastWin32Error"/>).</returns>
		public static bool MoveWindow(IntPtr handle, Rectangle rectangle, bool repaint)
		{
			// Width and Height are passed as size; a rectangle from GetWindowRectangle carries
			// right and bottom edges in those fields, so it must be converted before it is passed
			// here.
			return Win32Api.MoveWindow(handle, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height, repaint);
		}
		/// <summary>
		/// Sendet die angegebene Nachricht an einen oder mehrere Fenster.
		/// </summary>
		/// <param name="handle">Der Identifikator des zu überprüfenden Fensters.</param>
		/// <param name="message">Die zu sendende Nachricht.</param>
		/// <param name="firstParameter">Zusätzliche nachrichtenspezifische Informationen.</param>
		/// <param name="secondParameter">Zusätzliche nachrichtenspezifische Informationen.</param>
		/// <returns>Das Ergebnis der Nachrichtenverarbeitung; der Wert hängt von der gesendeten Nachricht ab.</returns>
		public static IntPtr SendMessage(IntPtr handle, int message, IntPtr firstParameter, IntPtr secondParameter)
		{
			// SendMessage blocks until the target window's thread has handled the message; the int
			// message is reinterpreted as uint.
			return Win32Api.SendMessage(handle, (uint)message, firstParameter, secondParameter);
		}
	}
}
