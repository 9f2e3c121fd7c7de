namespace Lorvirix
{
    /// <summary>
    /// The output level of the /verbose argument and the lowest <see cref="Diagnostics.Logging.LogEntryType"/> a log
    /// writer passes on: None lets every entry through, Console starts at Information.
    /// </summary>
    public enum Verbosity
    {
        None = 0,
        Console = 1
    }
}
