using SmarxRuntime.CBIOS;
using System;
using System.Text;

sealed class BoxAccessor : m
{
    IBoxHandle boxHandle;
    Uri uri;

    internal BoxAccessor(n owner, IBoxHandle handle)
        : base(owner)
    {
        boxHandle = handle;
    }

    public int GetBoxName()
    {
        return boxHandle.BoxName;
    }

    public bo GetBoxType()
    {
        return (bo)boxHandle.BoxType;
    }

    public int GetDeveloperId()
    {
        return boxHandle.DeveloperID;
    }

    public bool IsLocked()
    {
        return boxHandle.IsLocked;
    }

    public string GetLabel()
    {
        // The label comes as a fixed-size ASCII buffer, so the trailing NUL padding is cut off.
        return Encoding.ASCII.GetString(boxHandle.Label).TrimEnd('\0');
    }

    public bi GetModelInfo()
    {
        return (bi)boxHandle.ModelInfo;
    }

    public string GetSerialNumber()
    {
        return Encoding.ASCII.GetString(boxHandle.SerialNumber).TrimEnd('\0');
    }

    public Uri GetUri()
    {
        // The URI is fetched from the handle once and then reused on later calls.
        if (uri == null)
            uri = boxHandle.GetURI();
        return uri;
    }

    internal IBoxHandle GetHandle()
    {
        return boxHandle;
    }

    public x OpenBox(int portId, d mode, string pin)
    {
        // The port is opened first and only then given the mode and PIN, so the open happens even
        // if that second step throws.
        var port = new x(dv(), boxHandle.Open(portId));
        port.fn(mode, pin);
        return port;
    }
}
