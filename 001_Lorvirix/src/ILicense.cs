using System;
using System.ComponentModel;
using System.Reflection;

namespace Lorvirix
{
    /// <summary>
    /// A licence as the program sees it: the state of its active data source.
    /// </summary>
    public interface ILicense
    {
        event EventHandler Changed;

        event EventHandler Expired;

        ILicenseDataSource ActiveDataSource { get; }

        short CurrentInstances { get; }

        short CurrentRuntime { get; }

        short CurrentUsageDays { get; }

        LicenseDataSourceCollection DataSources { get; }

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

        bool IsFulfilled { get; }

        bool IsSupportExpired { get; }

        bool IsValid { get; }

        short MaxInstances { get; }

        short MaxRuntime { get; }

        short MaxUsageDays { get; }

        LicenseModel Model { get; }

        Assembly Owner { get; }

        short RemainingInstances { get; }

        short RemainingRuntime { get; }

        short RemainingUsageDays { get; }

        string SerialNumber { get; }

        LicenseStatus Status { get; }

        DateTime SupportExpiryDate { get; }

        ISynchronizeInvoke SynchronizingObject { get; set; }

        bool UseNoBranding { get; }

        ILicenseUser User { get; }

        int Volume { get; }

        bool IsFeaturePresent(int feature);

        void Refresh();
    }
}
