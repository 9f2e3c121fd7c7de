using System;
using System.Collections.Generic;

namespace Lorvirix.Platform
{
    /// <summary>
    /// A licence code checked and stored by the platform's licence library.
    /// </summary>
    public interface ILicenseCodeObject : ILicenseObject, IDisposable
    {
        short CurrentInstances { get; }

        short CurrentRuntime { get; }

        short CurrentUniqueUsageDays { get; }

        short CurrentUsageDays { get; }

        bool DetectDateRollback { get; }

        bool DisallowInRemoteSession { get; }

        bool EnableAntiDebuggerProtection { get; }

        bool EnableTamperChecking { get; }

        string EvaluationCode { get; }

        bool HasDateExpires { get; }

        bool HasMachineCode { get; }

        bool HasMaxActivations { get; }

        bool HasMaxCumulativeRuntime { get; }

        bool HasMaxExecutions { get; }

        bool HasMaxInstances { get; }

        bool HasMaxInstancesExceeded { get; }

        bool HasMaxRuntime { get; }

        bool HasMaxUniqueUsageDays { get; }

        bool HasMaxUsageDays { get; }

        bool HasNumberOfUsers { get; }

        bool HasSeparateRuntimeLicense { get; }

        bool HasUserData { get; }

        bool IsExpired { get; }

        bool IsStored { get; }

        bool IsValid { get; }

        string IsolatedStoragePath { get; }

        string LicenseCode { get; }

        string MachineCodeAsString { get; }

        short MaxActivations { get; }

        short MaxCumulativeRuntime { get; }

        short MaxExecutions { get; }

        short MaxRuntime { get; }

        short MaxUniqueUsageDays { get; }

        short NumberOfUsers { get; }

        string RegistryStoragePath { get; set; }

        short RemainingCumulativeRuntime { get; }

        short RemainingExecutions { get; }

        short RemainingInstances { get; }

        short RemainingRuntime { get; }

        short RemainingUniqueUsageDays { get; }

        LicenseStatus Status { get; }

        int StorageMechanism { get; set; }

        string StoragePath { get; }

        bool StoredLicenseWasCorrupt { get; }

        string UserData { get; }

        bool ValidAtDesignTime { get; }

        bool ValidAtRunTime { get; }

        string ValidationKey { get; }

        bool Apply(string code, bool save);

        IEnumerable<byte[]> GetLocalMachineCodes();

        bool IsFeaturePresent(int feature);

        bool Remove();

        void ResetStatus();

        bool Save();

        bool Validate(string code);
    }
}
