namespace Lorvirix.Platform
{
    /// <summary>
    /// The values of <see cref="ILicenseCodeObject.StorageMechanism"/>.
    /// </summary>
    public static class StorageMechanism
    {
        /// <summary>
        /// The licence code is kept by the platform itself under its registry storage path.
        /// </summary>
        public const int Registry = 2;
    }
}
