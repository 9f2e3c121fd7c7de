namespace Lorvirix.Platform.Windows
{
	using System;

	/// <summary>
	/// The Win32 hook types of SetWindowsHookEx.
	/// </summary>
	public enum HookType
	{
		WH_JOURNALRECORD = 0,
		WH_JOURNALPLAYBACK = 1,
		WH_KEYBOARD = 2,
		WH_GETMESSAGE = 3,
		WH_CALLWNDPROC = 4,
		WH_CBT = 5,
		WH_SYSMSGFILTER = 6,
		WH_MOUSE = 7,
		WH_HARDWARE = 8,
		WH_DEBUG = 9,
		WH_SHELL = 10,
		WH_FOREGROUNDIDLE = 11,
		WH_CALLWNDPROCRET = 12,
		WH_KEYBOARD_LL = 13,
		WH_MOUSE_LL = 14
	}

	/// <summary>
	/// The handler a <see cref="HookContext"/> calls for each hook event.
	/// </summary>
	public delegate void HookCallback(int code, IntPtr wParam, IntPtr lParam);

	/// <summary>
	/// The Win32 hook procedure.
	/// </summary>
	internal delegate IntPtr HookProc(int code, IntPtr wParam, IntPtr lParam);
}
