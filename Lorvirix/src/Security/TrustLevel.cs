namespace Lorvirix.Security
{
    /// <summary>
    /// Represents the default trust level of the assembly.
    /// </summary>
    public enum TrustLevel
    {
        /// <summary>
        /// Zero is the value an unassigned TrustLevel field or a default(TrustLevel) holds, so
        /// Default is what code gets when no level was chosen.
        /// </summary>
        Default = 0,
        /// <summary>
        /// Keep the numbers fixed: a stored or cast integer maps back to a member only while these
        /// numbers stay the same.
        /// </summary>
        DefaultUser = 1,
    }
}
