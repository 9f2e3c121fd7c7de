using System;

namespace Lorvirix.Platform
{
    /// <summary>
    /// A licence read from a USB dongle.
    /// </summary>
    public interface ILicenseDongleObject : ILicenseObject, IDisposable
    {
        int AppID { get; }

        DateTime DateFirstUsed { get; }

        int Edition { get; }

        int Features { get; }

        bool IsAvailable { get; }

        int Model { get; }

        string SerialNumber { get; }

        string StatusText { get; }

        DateTime SupportExpiryDate { get; }

        string Uri { get; }

        bool UseNoBranding { get; }

        int Volume { get; }
    }
}
