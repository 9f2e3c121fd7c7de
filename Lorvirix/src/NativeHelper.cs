namespace Lorvirix
{
	using System;
	using System.ComponentModel;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Unterstützt bei der Interaktion mit nichtverwaltetem Programmcode.
	/// </summary>
	public static class NativeHelper
	{
		/// <summary>
		/// Runs once per AppDomain before any member is used; on non-Windows it calls dlerror to
		/// clear any pending loader error, so a later dlerror reports only the failure of the
		/// dlopen that preceded it.
		/// </summary>
		static NativeHelper()
		{
			if (!NativeHelper.IsWindows())
				try
				{
					// A missing libdl throws here; the exception is swallowed so that the OS
					// checks still work when the library cannot be bound.
					UnixNativeMethods.dlerror();
				}
				catch { }
		}
		/// <summary>
		/// Überprüft, ob die Laufzeitumgebung auf einem Windows-basierenden Betriebssystem ausgeführt wird.
		/// </summary>
		/// <returns>True, wenn es auf einem Windows-Betriebssystem ausgeführt wird, anderenfalls False.</returns>
		public static bool IsWindows()
		{
			// Only Win32NT counts; Win32S, Win32Windows and WinCE report False.
			return (Environment.OSVersion.Platform == PlatformID.Win32NT);
		}
		/// <summary>
		/// Überprüft, ob die Laufzeitumgebung auf einem Linux-basierenden Betriebssystem ausgeführt wird.
		/// </summary>
		/// <returns>True, wenn es auf einem Linux-Betriebssystem ausgeführt wird, anderenfalls False.</returns>
		public static bool IsLinux()
		{
			// Mono also reports PlatformID.Unix on macOS, so True here does not by itself mean
			// Linux.
			return (Environment.OSVersion.Platform == PlatformID.Unix);
		}
		/// <summary>
		/// Überprüft, ob die Laufzeitumgebung auf einem Mac OS basierenden Betriebssystem ausgeführt wird.
		/// </summary>
		/// <returns>True, wenn es auf einem Mac-Betriebssystem ausgeführt wird, anderenfalls False.</returns>
		public static bool IsMacOs()
		{
			return (Environment.OSVersion.Platform == PlatformID.MacOSX);
		}
		/// <summary>
		/// Statisch bindet eine native Bibliothek an die Laufzeitumgebung an.
		/// </summary>
		/// <param name="fileName">Der Dateiname der Bibliothek.</param>
		public static void PreloadNativeLibrary(string fileName)
		{
			if (NativeHelper.IsWindows())
			{
				// A library that is already loaded has its reference count raised; the handle is
				// never freed, so the library stays loaded for the life of the process.
				IntPtr handle = WindowsNativeMethods.LoadLibrary(fileName);
				// Win32Exception with no argument reads the last Win32 error, which SetLastError
				// on the import keeps.
				if (handle == IntPtr.Zero)
					throw new Win32Exception();
			}
			else
			{
				// 0x0102 combines RTLD_NOW (all symbols resolved now) with RTLD_GLOBAL (symbols
				// visible to later libraries), matching the glibc flag values.
				IntPtr handle = UnixNativeMethods.dlopen(fileName, 0x0102);
				if (handle == IntPtr.Zero)
				{
					IntPtr errorPtr = UnixNativeMethods.dlerror();
					// dlerror can return null when no error was recorded; the fixed message covers
					// that case.
					string error = (errorPtr != IntPtr.Zero) ? Marshal.PtrToStringAnsi(errorPtr) : null;
					throw new ArgumentException(error ?? "Unsupported or invalid native library.");
				}
			}
		}

		private static class UnixNativeMethods
		{
			[DllImport("libdl", EntryPoint = "dlopen", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
			public static extern IntPtr dlopen(string fileName, int flags);

			[DllImport("libdl", EntryPoint = "dlerror", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
			public static extern IntPtr dlerror();
		}

		private static class WindowsNativeMethods
		{
			[DllImport("kernel32", EntryPoint = "LoadLibraryW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
			public static extern IntPtr LoadLibrary(string fileName);
		}
	}
}
