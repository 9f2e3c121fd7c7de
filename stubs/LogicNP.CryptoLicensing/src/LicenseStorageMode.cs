// Stand-in for LicenseStorageMode of the licence library LogicNP.CryptoLicensing, which cannot be had.
namespace LogicNP.CryptoLicensing
{
    /// <summary>
    /// Where a licence code is stored; the values match Lorvirix.Platform.LicenseCodeStorage.
    /// </summary>
    public enum LicenseStorageMode
    {
        None,
        ToFile,
        ToRegistry,
        FromAssembly,
        ToIsolatedStorage
    }
}
