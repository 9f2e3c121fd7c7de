using Microsoft.Win32.SafeHandles;
using System;
using System.Security;

[SecurityCritical]
sealed class SafeBoxHandle : SafeHandleZeroOrMinusOneIsInvalid
{
    [SecurityCritical]
    public SafeBoxHandle(IntPtr rawHandle, bool ownsHandle)
        : base(ownsHandle)
    {
        this.SetHandle(rawHandle);
    }

    [SecurityCritical]
    protected override bool ReleaseHandle()
    {
        // A handle that is already closed counts as released, so it is not freed twice.
        if (this.IsClosed)
            return true;

        return NativeInterop.TryReleaseSafeHandle(this);
    }
}
