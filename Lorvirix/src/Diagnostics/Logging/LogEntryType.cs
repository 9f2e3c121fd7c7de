namespace Lorvirix.Diagnostics.Logging
{
    /// <summary>
    /// The kind of a log entry, in ascending order of importance; a writer's
    /// <see cref="Verbosity"/> is compared against it.
    /// </summary>
    public enum LogEntryType
    {
        Analytic = 0,
        Information = 1,
        Warning = 2,
        Error = 3
    }
}
