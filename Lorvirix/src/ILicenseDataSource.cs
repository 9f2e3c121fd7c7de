using System;

namespace Lorvirix
{
    /// <summary>
    /// One source of licence data (a code, a dongle) that a <see cref="License"/> consults.
    /// </summary>
    public interface ILicenseDataSource
    {
        event EventHandler Changed;

        event EventHandler Expired;

        short CurrentInstances { get; }

        short CurrentRuntime { get; }

        short CurrentUsageDays { get; }

        DateTime DateExpires { get; }

        DateTime DateGenerated { get; }

        DateTime DateLastUsed { get; }

        Edition Edition { get; }

        bool HasDateExpires { get; }

        bool HasMaxInstances { get; }

        bool HasMaxInstancesExceeded { get; }

        bool HasMaxRuntime { get; }

        bool HasMaxUsageDays { get; }

        bool HasSupportExpiryDate { get; }

        bool IsEvaluation { get; }

        bool IsExpired { get; }

        bool IsValid { get; }

        short MaxInstances { get; }

        short MaxRuntime { get; }

        short MaxUsageDays { get; }

        LicenseModel Model { get; }

        short RemainingInstances { get; }

        short RemainingRuntime { get; }

        short RemainingUsageDays { get; }

        string SerialNumber { get; }

        LicenseStatus Status { get; }

        DateTime SupportExpiryDate { get; }

        bool UseNoBranding { get; }

        ILicenseUser User { get; }

        int Volume { get; }

        bool IsFeaturePresent(int feature);

        void Refresh();
    }
}
