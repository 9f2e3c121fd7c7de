namespace Lorvirix
{
    /// <summary>
    /// The licence model; the dongle stores it as a number.
    /// </summary>
    public enum LicenseModel
    {
        Runtime = 0,
        Developer = 1,
        Single = 2
    }
}
