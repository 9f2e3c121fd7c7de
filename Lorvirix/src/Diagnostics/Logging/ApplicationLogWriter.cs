/*
 * Writes log entries to a file in a "log" folder beside the running executable. The file name
 * joins the user name, process name and a timestamp with dots, as the settings choose. Each time
 * the stream is opened, the .log files in that folder that are older than the expiry are deleted
 * first; then the file is opened for appending through FileLogWriter. The settings class holds
 * these choices, and its shared Default is used whenever null is passed.
 */
namespace Lorvirix.Diagnostics.Logging
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;

    public class ApplicationLogWriter : FileLogWriter
    {
        private ApplicationLogWriterSettings settings;

        /// <summary>
        /// The base constructor runs before this body, so the path is built from the raw argument,
        /// which may be null.
        /// </summary>
        public ApplicationLogWriter(ApplicationLogWriterSettings settings = null) : base(ExtendFilePath(settings))
        {
            this.settings = settings ?? ApplicationLogWriterSettings.Default;
        }

        public ApplicationLogWriterSettings Settings { get { return this.settings; } }

        private static string ExtendFilePath(ApplicationLogWriterSettings settings)
        {
            // This repeats the fallback because it runs during the base-constructor call, before
            // the settings field is set.
            settings = settings ?? ApplicationLogWriterSettings.Default;

            using (Process proc = Process.GetCurrentProcess())
            {
                // The folder is derived from the executable's path, not from the current
                // directory.
                string path = proc.MainModule.FileName;
                string dir = Path.Combine(Path.GetDirectoryName(path), "log");

                List<string> fileParts = new List<string>();

                if (settings.IncludeUserName)
                    fileParts.Add(Environment.UserName);
                if (settings.IncludeProcessName)
                    fileParts.Add(Path.GetFileNameWithoutExtension(path));
                if (settings.IncludeDateTime)
                    fileParts.Add(DateTime.Now.ToString(settings.DateTimeFormat));
                // When every flag is off, a GUID without hyphens gives a unique name instead of a
                // bare "log.log".
                if (fileParts.Count == 0)
                    fileParts.Add(Guid.NewGuid().ToString("N"));

                fileParts.Add("log");

                return Path.Combine(dir, string.Join(".", fileParts));
            }
        }

        protected override Stream CreateStream()
        {
            DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(this.FilePath));

            if (dir.Exists)
            {
                // Entries older than Expiry are removed. The default is five days, so a file
                // created six days ago is deleted.
                DateTime expires = DateTime.Now.Subtract(this.settings.Expiry);

                // This matches every .log file in the folder, including those of other users and
                // processes.
                foreach (FileInfo file in dir.GetFiles("*.log"))
                {
                    if (file.CreationTime <= expires)
                        file.Delete();
                }
            }

            return base.CreateStream();
        }
    }

    public sealed class ApplicationLogWriterSettings
    {
        private static ApplicationLogWriterSettings s_instance;

        private string dateTimeFormat;
        private TimeSpan expiry;
        private bool includeDateTime;
        private bool includeProcessName;
        private bool includeUserName;

        public ApplicationLogWriterSettings()
        {
            this.dateTimeFormat = "yyyyMMddHHmmssfff";
            this.expiry = TimeSpan.FromDays(5d);
            this.includeDateTime = true;
            this.includeProcessName = true;
            this.includeUserName = true;
        } 

        /// <summary>
        /// It is created on first use and then shared, so changes to it reach every later writer
        /// that is built with null settings.
        /// </summary>
        public static ApplicationLogWriterSettings Default { get { return s_instance ?? (s_instance = new ApplicationLogWriterSettings()); } }

        public string DateTimeFormat { get { return this.dateTimeFormat; } set { this.dateTimeFormat = value; } }

        public TimeSpan Expiry { get { return this.expiry; } set { this.expiry = value; } }

        public bool IncludeDateTime { get { return this.includeDateTime; } set { this.includeDateTime = value; } }

        public bool IncludeProcessName { get { return this.includeProcessName; } set { this.includeProcessName = value; } }

        public bool IncludeUserName { get { return this.includeUserName; } set { this.includeUserName = value; } }
    }
}
