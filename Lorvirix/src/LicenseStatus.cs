using System;

namespace Lorvirix
{
    /// <summary>
    /// The state of a licence as a set of flags; no flag means valid. The code licence's library
    /// reports its status in the same bits (16 date expired, 8192 runtime exceeded).
    /// </summary>
    [Flags]
    public enum LicenseStatus
    {
        Expired = 0x8,
        UsingExceeded = 0x20,
        EvaluationExpired = 0x40,
        UsageDaysExceeded = 0x80,
        MachineChanged = 0x1000,
        UsingDebuggerAttached = 0x80000,
        LicenseSupportExpired = 0x100000,
        NotAvailable = 0x200000,
        Maintenance = 0x400000,
        LifeTime = 0x800000
    }
}
