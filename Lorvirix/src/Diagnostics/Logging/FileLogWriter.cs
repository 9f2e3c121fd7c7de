/*
 * Logs to one file, whose path is made absolute once at construction. The parent folder is created
 * if it is missing when the stream is first opened. Other processes can still read and write the
 * file while it is open.
 */
namespace Lorvirix.Diagnostics.Logging
{
    using System.IO;

    public class FileLogWriter : StreamLogWriter
    {
        private string filePath;

        public FileLogWriter(string filePath)
        {
            Guard.DenyNullOrEmpty(filePath);

            // A relative path is resolved against the current directory at this moment, so later
            // directory changes do not move the file.
            this.filePath = Path.GetFullPath(filePath);
        }

        public string FilePath { get { return this.filePath; } }

        protected override Stream CreateStream()
        {
            string dir = Path.GetDirectoryName(this.filePath);

            if (Directory.Exists(dir) == false)
                Directory.CreateDirectory(dir);

            // Entries are added to the end of an existing log.
            return File.Open(this.filePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
        }
    }
}
