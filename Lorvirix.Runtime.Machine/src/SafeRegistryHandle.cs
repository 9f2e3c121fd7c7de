using Microsoft.Win32.SafeHandles;
using System;
using System.Security;

[SecurityCritical]
sealed class SafeRegistryHandle : SafeHandleZeroOrMinusOneIsInvalid
{
    [SecurityCritical]
    public SafeRegistryHandle(IntPtr rawHandle, bool ownsHandle)
        : base(ownsHandle)
    {
        this.SetHandle(rawHandle);
    }

    [SecurityCritical]
    protected override bool ReleaseHandle()
    {
        // The SafeHandle release logic calls this once per handle, so it is not freed twice. The
        // raw handle is passed: the instance itself cannot be marshalled while it is released.
        return NativeInterop.TryReleaseIntPtr(this.handle);
    }
}
