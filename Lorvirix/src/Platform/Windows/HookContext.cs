namespace Lorvirix.Platform.Windows
{
	using System;

	/// <summary>
	/// Stellt einen Hakenkontext zu den <see cref="F:Lorvirix.Platform.Windows.Win32Api.Hook"/>-Ereignishandler dar.
	/// </summary>
	public sealed partial class HookContext : IDisposable
	{
		/// <summary>
		/// Wraps a thread-local Windows hook that forwards events to a HookCallback until Close or
		/// Dispose is called.
		/// </summary>
		private HookCallback callback;
		private HookProc hookProc;
		private IntPtr handle;
		private HookType type;

		private HookContext(HookType type, HookCallback callback)
		{
			this.type = type;
			this.callback = callback;
			uint threadId = Win32Api.GetCurrentThreadId();
			// The hook is installed only for the thread that creates the context, with no module
			// handle. The delegate is kept in a field, so it lives as long as the context. A failed
			// install leaves handle at zero.
			this.hookProc = new HookProc(this.OnHook);
			this.handle = Win32Api.SetWindowsHookEx(this.type, this.hookProc, IntPtr.Zero, threadId);
		}
		/// <summary>
		/// Erstellt einen Hakenkontext zu den <see cref="F:Lorvirix.Platform.Windows.Win32Api.Hook"/>-Ereignishandler.
		/// </summary>
		/// <param name="type">Der Typ des Hakenereignishandlers.</param>
		/// <param name="callback">Der zu defininierende Ereignishandler.</param>
		/// <returns>Der neue Hakenkontext.</returns>
		public static HookContext Create(HookType type, HookCallback callback)
		{
			Guard.DenyNull(callback, "callback");
			return new HookContext(type, callback);
		}
		/// <summary>
		/// Ruft den Typ des Hakens ab.
		/// </summary>
		public HookType Type
		{
			get { return this.type; }
		}
		/// <summary>
		/// Schließt den Hakenkontext und gibt alle dafür von Betriebssystem-Ressourcen angeforderten Ressourcen frei.
		/// </summary>
		public void Close()
		{
			// Repeated calls do nothing once handle is zero, so Close and Dispose may both be
			// called.
			if (this.handle != IntPtr.Zero)
			{
				// callback is cleared before unhooking so a hook event arriving meanwhile finds no
				// handler.
				this.callback = null;
				Win32Api.UnhookWindowsHookEx(this.handle);
				this.handle = IntPtr.Zero;
			}
		}
		/// <summary>
		/// Gibt alle von Betriebssystem-Ressourcen angeforderten Ressourcen dieser Instanz frei.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			// The class has no finalizer; without Close or Dispose the hook stays installed until
			// the thread ends.
			GC.SuppressFinalize(this);
		}
		private void Dispose(bool disposing)
		{
			this.Close();
		}
		private IntPtr OnHook(int code, IntPtr wParam, IntPtr lParam)
		{
			this.callback?.Invoke(code, wParam, lParam);
			return Win32Api.CallNextHookEx(this.handle, code, wParam, lParam);
		}
	}
}
