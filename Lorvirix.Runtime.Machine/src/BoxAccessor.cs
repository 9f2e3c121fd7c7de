/*
 * Wraps a box handle for a context and reads the box's properties from the handle on demand. It
 * turns the raw label and serial bytes into text, caches the URI, and opens logged-in sessions on
 * a port.
 */
using SmarxRuntime.CBIOS;
using System;
using System.Text;

sealed class BoxAccessor : SessionBase
{
    IBoxHandle boxHandle;
    Uri uri;

    internal BoxAccessor(SmarxContext owner, IBoxHandle handle)
        : base(owner)
    {
        boxHandle = handle;
    }

    public int GetBoxName()
    {
        return boxHandle.BoxName;
    }

    public BoxTypeCode GetBoxType()
    {
        return (BoxTypeCode)boxHandle.BoxType;
    }

    public int GetDeveloperId()
    {
        return boxHandle.DeveloperID;
    }

    public bool IsLocked()
    {
        return boxHandle.IsLocked;
    }

    /// <summary>
    /// A box is tried only while it is not locked.
    /// </summary>
    public bool IsActive
    {
        get { return !IsLocked(); }
    }

    public string GetLabel()
    {
        // The bytes are decoded as ASCII and trailing NUL padding is removed, so "AB\0\0" becomes
        // "AB".
        return Encoding.ASCII.GetString(boxHandle.Label).TrimEnd('\0');
    }

    public BoxModelDetails GetModelInfo()
    {
        return (BoxModelDetails)boxHandle.ModelInfo;
    }

    public string GetSerialNumber()
    {
        return Encoding.ASCII.GetString(boxHandle.SerialNumber).TrimEnd('\0');
    }

    public Uri GetUri()
    {
        // The URI is fetched once and reused; a null result is fetched again on the next call.
        if (uri == null)
            uri = boxHandle.GetURI();
        return uri;
    }

    internal IBoxHandle GetHandle()
    {
        return boxHandle;
    }

    public CryptoboxSession OpenBox(int portId, LoginMode mode, string pin)
    {
        var port = new CryptoboxSession(GetContext(), boxHandle.Open(portId));
        // Login runs before the session is handed out, so callers only receive a session that has
        // already logged in.
        port.Login(mode, pin);
        return port;
    }
}
