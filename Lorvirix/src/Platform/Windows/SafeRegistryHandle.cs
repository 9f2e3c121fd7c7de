namespace Lorvirix.Platform.Windows
{
	using System;
	using System.Security;
	using Microsoft.Win32.SafeHandles;

	/// <summary>
	/// Stellt den sicherheitsbewussten Handle bzw. Medium dar, der zur Darstellung eines Registrierungsschlüssels des Windows-Betriebssystem verwendet wird.
	/// </summary>
	[SecurityCritical]
	public sealed class SafeRegistryHandle : SafeHandleZeroOrMinusOneIsInvalid
	{
		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="SafeRegistryHandle"/>-Klasse, die der Marshaller mit einem zurückgegebenen Handle füllt.
		/// </summary>
		[SecurityCritical]
		public SafeRegistryHandle() : base(true)
		{
		}
		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="SafeRegistryHandle"/>-Klasse unter Verwendung des angegebenen Handle.
		/// </summary>
		/// <param name="handle">Der zu verwendende Registrierungsschlüsselhandle.</param>
		/// <param name="ownsHandle">Der Besitztumswert des Registrierungsschlüsselhandlers.</param>
		[SecurityCritical]
		public SafeRegistryHandle(IntPtr handle, bool ownsHandle) : base(ownsHandle)
		{
			// Takes the raw handle as is; with ownsHandle False it is never closed by this
			// instance.
			this.SetHandle(handle);
		}
		/// <summary>
		/// Schließt den Registrierungsschlüsselhandle.
		/// </summary>
		/// <returns>True, wenn der Handle erfolgreich freigegeben wurde, anderenfalls False.</returns>
		[SecurityCritical]
		protected override bool ReleaseHandle()
		{
			// ReleaseHandle runs once per handle through the SafeHandle release logic.
			// Passes the raw handle: the instance itself cannot be marshalled while it is released.
			return (Advapi32.CloseRegistryKey(this.handle));
		}
	}
}
