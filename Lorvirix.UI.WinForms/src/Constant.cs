/// <summary>
/// Constants shared by the assembly attributes and <see cref="System.Reflection.AssemblyBuildInfoAttribute"/>.
/// </summary>
internal static class Constant
{
    /// <summary>
    /// The framework the assembly is built for, as written into its TargetFramework attribute.
    /// </summary>
    public const string TargetFrameworkName = ".NETFramework,Version=v4.8";

    /// <summary>
    /// The display name of <see cref="TargetFrameworkName"/>.
    /// </summary>
    public const string TargetFrameworkDisplayName = ".NET Framework 4.8";

    /// <summary>
    /// The ISO 8601 format of a build date, parsed with round-trip kind (e.g. 2024-05-01T12:00:00Z).
    /// </summary>
    public const string ISO8601DateTimeFormat = "yyyy-MM-ddTHH:mm:ssK";
}
