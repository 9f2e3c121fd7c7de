namespace Lorvirix.Platform.Windows
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The message a WH_CALLWNDPROCRET hook receives (lParam points to it) after the window procedure ran.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct CWPRETSTRUCT
	{
		public IntPtr lResult;
		public IntPtr lParam;
		public IntPtr wParam;
		public uint Message;
		public IntPtr hWnd;
	}
}
