/*
 * A sequential-layout class passed as the security attributes argument of RegCreateKeyEx.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
internal sealed class SecurityAttributes
{
	public Int32 Length;
	public IntPtr SecurityDescriptor;
	public Int32 InheritHandle;
}
