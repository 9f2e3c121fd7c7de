namespace Lorvirix.Diagnostics.Logging
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// The writers <see cref="Log"/> writes to, in order.
    /// </summary>
    public class LogWriterCollection : Collection<ILogWriter>
    {
    }
}
