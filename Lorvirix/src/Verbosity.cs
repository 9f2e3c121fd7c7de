namespace Lorvirix
{
    /// <summary>
    /// The output level of the /verbose argument and the lowest <see cref="Diagnostics.Logging.LogEntryType"/> a log
    /// writer passes on: Debug lets every entry through, Console, Gui and Info start at Information, Warn at
    /// Warning, Error and Fatal pass errors only, and None and Off pass nothing.
    /// </summary>
    public enum Verbosity
    {
        Debug = 0,
        Console = 1,
        Gui = 1,
        Info = 1,
        Warn = 2,
        Error = 3,
        Fatal = 3,
        None = 4,
        Off = 4
    }
}
