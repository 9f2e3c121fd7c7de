// Stand-in for LicenseStatus of the licence library LogicNP.CryptoLicensing, which cannot be had.
using System;

namespace LogicNP.CryptoLicensing
{
    /// <summary>
    /// Why a licence code is not valid; no flag means valid. The bits are those of Lorvirix.LicenseStatus,
    /// which the status is cast to.
    /// </summary>
    [Flags]
    public enum LicenseStatus
    {
        Expired = 0x10,
        InstancesExceeded = 0x20,
        UsageDaysExceeded = 0x80,
        RunTimeExceeded = 0x2000,
        UniqueUsageDaysExceeded = 0x4000
    }
}
