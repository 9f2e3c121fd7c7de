using System;

namespace Lorvirix.Platform
{
    /// <summary>
    /// The licence data a platform object (a licence code or a dongle) provides.
    /// </summary>
    public interface ILicenseObject
    {
        event EventHandler Changed;

        event EventHandler Expired;

        DateTime DateExpires { get; }

        DateTime DateGenerated { get; }

        DateTime DateLastUsed { get; }

        long ID { get; }

        bool IsEvaluation { get; }

        byte[] MachineCode { get; }

        short MaxInstances { get; }

        short MaxUsageDays { get; }

        short RemainingUsageDays { get; }

        object User { get; }

        bool IsMachineCodeValid();

        bool Load();
    }
}
