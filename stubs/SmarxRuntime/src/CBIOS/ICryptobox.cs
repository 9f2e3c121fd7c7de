// Stand-in for ICryptobox of the USB dongle SDK (SmarxRuntime.dll), which cannot be had.
using System;

namespace SmarxRuntime.CBIOS
{
    /// <summary>
    /// An opened box; disposing it closes the box.
    /// </summary>
    public interface ICryptobox : IDisposable
    {
        int BoxName { get; }

        int BoxType { get; }

        int DeveloperID { get; }

        bool IsLocked { get; }

        byte[] Label { get; }

        int ModelInfo { get; }

        byte[] SerialNumber { get; }

        Uri GetURI();

        void Login(CryptoboxLoginType type, string pin);

        void Logout();
    }
}
