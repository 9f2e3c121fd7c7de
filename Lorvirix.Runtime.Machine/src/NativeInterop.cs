/*
 * Wraps registry calls on NativeRegistry in small helpers that report a Boolean, a nullable
 * handle, or the raw status code. Status 0 counts as success throughout. The handle-returning
 * methods give null instead of an invalid handle, and the read helpers clamp a negative size to
 * zero. Only OpenKey and QuerySubKeyCount throw on status codes.
 */
using System;
using System.ComponentModel;
using System.Security;
using System.Text;

internal static class NativeInterop
{
    public static Boolean TryReleaseIntPtr(IntPtr handle)
    {
        return NativeRegistry.RegCloseKey(handle) == 0;
    }

    public static Boolean TryReleaseSafeHandle(SafeRegistryHandle handle)
    {
        return NativeRegistry.RegCloseKey(handle) == 0;
    }

    /// <summary>
    /// The status code and disposition are ignored; success is judged only by whether the returned
    /// handle is valid.
    /// </summary>
    public static SafeRegistryHandle CreateKey(SafeRegistryHandle parent, String name, Int32 access)
    {
        SafeRegistryHandle result = null;
        Int32 disposition = 0;
        var attributes = new SecurityAttributes();

        NativeRegistry.RegCreateKeyEx(parent, name, 0, (String)null, 0, access, attributes, out result, out disposition);

        if (result.IsInvalid)
            result = null;

        return result;
    }

    /// <summary>
    /// If RegDeleteKeyEx has no entry point, the older RegDeleteKey is used, and that path drops
    /// the access argument.
    /// </summary>
    public static Boolean TryDeleteKey(SafeRegistryHandle parent, String name, Int32 access)
    {
        Int32 result = 0;

        try
        {
            result = NativeRegistry.RegDeleteKeyEx(parent, name, access, 0);
        }
        catch (EntryPointNotFoundException)
        {
            result = NativeRegistry.RegDeleteKey(parent, name);
        }

        return result == 0;
    }

    public static Boolean TryFlushKey(SafeRegistryHandle handle)
    {
        return NativeRegistry.RegFlushKey(handle) == 0;
    }

    public static SafeRegistryHandle OpenKey(SafeRegistryHandle parent, String name, Int32 access)
    {
        SafeRegistryHandle result = null;
        Int32 error = NativeRegistry.RegOpenKeyEx(parent, name, 0, access, out result);

        // Status 5 and 1346 become a SecurityException; any other failure reaches the handle check
        // and yields null.
        if (error == 5 || error == 1346)
            throw new SecurityException();

        if (result.IsInvalid)
            result = null;

        return result;
    }

    public static Int32 QuerySubKeyCount(SafeRegistryHandle handle)
    {
        Int32 subKeyCount = 0;
        Int32 valueCount = 0;

        // Only the subkey and value counts are requested; every other output is passed as null.
        Int32 error = NativeRegistry.RegQueryInfoKey(handle, (StringBuilder)null, (Int32[])null, IntPtr.Zero, ref subKeyCount,
            (Int32[])null, (Int32[])null, ref valueCount, (Int32[])null, (Int32[])null, (Int32[])null, (Int32[])null);

        if (error != 0)
            throw new Win32Exception(error);

        return subKeyCount;
    }

    /// <summary>
    /// size goes in as the buffer size and comes back as the call reports it, never below zero. The
    /// status is returned unchanged for the caller to act on. The other Read helpers follow the
    /// same pattern.
    /// </summary>
    public static Int32 ReadBytes(SafeRegistryHandle handle, String name, ref Byte[] data, ref Int32 size)
    {
        Int32 type = 0;
        Int32 result = NativeRegistry.RegQueryValueEx(handle, name, (Int32[])null, ref type, data, ref size);

        if (size < 0)
            size = 0;

        return result;
    }

    public static Int32 ReadChars(SafeRegistryHandle handle, String name, ref Char[] data, ref Int32 size)
    {
        Int32 type = 0;
        Int32 result = NativeRegistry.RegQueryValueEx(handle, name, (Int32[])null, ref type, data, ref size);

        if (size < 0)
            size = 0;

        return result;
    }

    public static Int32 ReadInt32(SafeRegistryHandle handle, String name, ref Int32 data, ref Int32 size)
    {
        Int32 type = 0;
        Int32 result = NativeRegistry.RegQueryValueEx(handle, name, (Int32[])null, ref type, ref data, ref size);

        if (size < 0)
            size = 0;

        return result;
    }

    public static Int32 ReadInt64(SafeRegistryHandle handle, String name, ref Int64 data, ref Int32 size)
    {
        Int32 type = 0;
        Int32 result = NativeRegistry.RegQueryValueEx(handle, name, (Int32[])null, ref type, ref data, ref size);

        if (size < 0)
            size = 0;

        return result;
    }

    /// <summary>
    /// A null buffer is passed so that only the value's type and byte size come back.
    /// </summary>
    public static Int32 QueryValueTypeAndSize(SafeRegistryHandle handle, String name, out Int32 type, out Int32 size)
    {
        type = 0;
        size = 0;

        Int32 result = NativeRegistry.RegQueryValueEx(handle, name, (Int32[])null, ref type, (Byte[])null, ref size);

        if (size < 0)
            size = 0;

        return result;
    }

    /// <summary>
    /// A null data array throws at data.Length before any call is made.
    /// </summary>
    public static Int32 WriteBytes(SafeRegistryHandle handle, String name, Int32 type, Byte[] data)
    {
        return NativeRegistry.RegSetValueEx(handle, name, 0, type, data, data.Length);
    }

    /// <summary>
    /// The size is two bytes per character plus two for a terminator, so "abc" gives 8. checked
    /// turns an overflow on very long strings into an OverflowException.
    /// </summary>
    public static Int32 WriteString(SafeRegistryHandle handle, String name, Int32 type, String data)
    {
        return NativeRegistry.RegSetValueEx(handle, name, 0, type, data, checked(data.Length * 2 + 2));
    }

    /// <summary>
    /// The size is fixed at 4 bytes here and at 8 in WriteInt64.
    /// </summary>
    public static Int32 WriteInt32(SafeRegistryHandle handle, String name, Int32 type, Int32 data)
    {
        return NativeRegistry.RegSetValueEx(handle, name, 0, type, ref data, 4);
    }

    public static Int32 WriteInt64(SafeRegistryHandle handle, String name, Int32 type, Int64 data)
    {
        return NativeRegistry.RegSetValueEx(handle, name, 0, type, ref data, 8);
    }
}
