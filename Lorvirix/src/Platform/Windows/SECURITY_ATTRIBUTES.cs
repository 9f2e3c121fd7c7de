namespace Lorvirix.Platform.Windows
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The Win32 SECURITY_ATTRIBUTES structure; as a class it is passed by reference.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal sealed class SECURITY_ATTRIBUTES
	{
		public int Length;
		public IntPtr SecurityDescriptor;
		public int InheritHandle;
	}
}
