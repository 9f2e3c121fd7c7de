namespace Lorvirix
{
    /// <summary>
    /// A licence as the program sees it: the state of its active data source, and what only the licence
    /// knows (its sources, its owner's support coverage).
    /// </summary>
    public interface ILicense : ILicenseDataSource
    {
        ILicenseDataSource ActiveDataSource { get; }

        LicenseDataSourceCollection DataSources { get; }

        bool IsFulfilled { get; }

        bool IsSupportExpired { get; }
    }
}
