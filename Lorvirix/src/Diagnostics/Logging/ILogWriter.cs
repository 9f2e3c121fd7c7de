namespace Lorvirix.Diagnostics.Logging
{
    /// <summary>
    /// A target that <see cref="Log"/> hands each entry to.
    /// </summary>
    public interface ILogWriter
    {
        void Write(LogEntry entry);
    }
}
