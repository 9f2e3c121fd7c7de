// Stand-in for IBoxHandle of the USB dongle SDK (SmarxRuntime.dll), which cannot be had.
using System;

namespace SmarxRuntime.CBIOS
{
    /// <summary>
    /// A box that was found plugged in and is not opened yet.
    /// </summary>
    public interface IBoxHandle
    {
        int BoxName { get; }

        int BoxType { get; }

        int DeveloperID { get; }

        bool IsLocked { get; }

        byte[] Label { get; }

        int ModelInfo { get; }

        byte[] SerialNumber { get; }

        Uri GetURI();

        ICryptobox Open(int id);
    }
}
