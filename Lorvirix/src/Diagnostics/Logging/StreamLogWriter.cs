/*
 * Writes entries to a stream that a subclass supplies through CreateStream. The stream is opened
 * on the first write through InitializeCore, and a StreamWriter is placed over it. Each entry is
 * framed by dashed lines, headed with the time and type, and flushed at once. Dispose closes the
 * writer, and with it the stream.
 */
namespace Lorvirix.Diagnostics.Logging
{
    using System;
    using System.IO;

    public abstract class StreamLogWriter : LogWriter, IDisposable
    {
        private Stream stream;
        private StreamWriter writer;

        protected Stream Stream { get { return this.stream; } }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The writer is null if nothing was ever written, because initialisation happens
                // on the first write.
                if (this.writer != null)
                    this.writer.Dispose();
            }
        }

        protected sealed override void InitializeCore()
        {
            base.InitializeCore();

            this.stream = this.CreateStream();

            // A missing or read-only stream fails initialisation instead of failing on each write;
            // a read-only one is closed first.
            if (this.stream == null || this.stream.CanWrite == false)
            {
                this.stream?.Dispose();
                throw new NotSupportedException();
            }

            this.writer = new StreamWriter(this.stream);
        }

        protected sealed override void WriteCore(LogEntry entry)
        {
            this.writer.WriteLine(string.Empty.PadRight(100, '-'));
            this.writer.WriteLine("Time: {0}, Type: {1}", DateTime.Now, entry.Type);
            this.writer.Write(this.BuildText(entry));
            this.writer.WriteLine(string.Empty.PadRight(100, '-'));
            // Flushing after each entry puts the text in the stream at once instead of leaving it
            // in the writer's buffer.
            this.writer.Flush();
        }

        protected abstract Stream CreateStream();
    }
}
