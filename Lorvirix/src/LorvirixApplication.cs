/*
 * Provides an application base whose first constructed instance becomes the root that static
 * properties such as Name, Version, Company and Path read from. Each thread may also construct one
 * instance of its own, which Current returns. The constructor registers the instance, then loads
 * assembly metadata that the virtual Product properties use; without that metadata they return
 * null. Derived classes supply RunCore, and Run calls BeforeRun, RunCore and AfterRun in that
 * order. Start launches another copy of the same executable with quoted arguments.
 */
namespace Lorvirix
{
    using System;
    using System.Collections.Concurrent;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using System.Threading;
    using Lorvirix.Reflection;

    public abstract class LorvirixApplication : ILorvirixApplication
    {
        /// <summary>
        /// Keyed by managed thread id, safe for concurrent access. Entries are never removed, so a
        /// thread can construct only one instance for the life of the process.
        /// </summary>
        private static ConcurrentDictionary<Int32, LorvirixApplication> instances = new ConcurrentDictionary<Int32, LorvirixApplication>();
        /// <summary>
        /// Assigned only by the first constructor to run and never cleared; the static properties
        /// copy it to a local once before testing it for null.
        /// </summary>
        private static LorvirixApplication root;
        /// <summary>
        /// Null when neither the entry nor the calling assembly is available, in which case
        /// ProductCompany, ProductName and ProductVersion return null.
        /// </summary>
        private AssemblyInfo assemblyInfo;
        /// <summary>
        /// Created lazily by EventLog and then kept, so a later change of ProductName does not
        /// change its Source.
        /// </summary>
        private EventLog eventLog;

        protected LorvirixApplication()
        {
            // Only the first instance ever becomes root, also when threads construct at once. Later
            // instances on other threads never replace it, even when their product data differs.
            Interlocked.CompareExchange(ref LorvirixApplication.root, this, null);

            Int32 threadId = Thread.CurrentThread.ManagedThreadId;

            // A second construction on the same thread throws InvalidOperationException and is not
            // added to instances.
            if (LorvirixApplication.instances.ContainsKey(threadId))
            {
                throw new InvalidOperationException();
            }

            LorvirixApplication.instances.TryAdd(threadId, this);
            // The entry assembly can be null, for example when managed code is hosted by an
            // unmanaged process, so the calling assembly is tried next.
            Assembly assembly = Assembly.GetEntryAssembly();

            if (assembly == null)
            {
                assembly = Assembly.GetCallingAssembly();
            }

            if (assembly != null)
            {
                this.assemblyInfo = new AssemblyInfo(assembly);
            }
        }

        public static String Company
        {
            get
            {
                LorvirixApplication root = LorvirixApplication.root;

                if (root == null)
                {
                    return null;
                }

                return root.ProductCompany;
            }
        }

        public static LorvirixApplication Current
        {
            get
            {
                // Only this thread's entry is looked up, so a thread that never constructed an
                // instance gets null even when a root exists.
                Int32 threadId = Thread.CurrentThread.ManagedThreadId;

                if (LorvirixApplication.instances.ContainsKey(threadId))
                {
                    return LorvirixApplication.instances[threadId];
                }

                return null;
            }
        }

        public static Object Icon
        {
            get
            {
                LorvirixApplication root = LorvirixApplication.root;

                if (root == null)
                {
                    return null;
                }

                return root.ProductIcon;
            }
        }

        public static ILicense License
        {
            get
            {
                LorvirixApplication root = LorvirixApplication.root;

                if (root == null)
                {
                    return null;
                }

                return root.ProductLicense;
            }
        }

        public static String Name
        {
            get
            {
                LorvirixApplication root = LorvirixApplication.root;

                if (root == null)
                {
                    return null;
                }

                return root.ProductName;
            }
        }

        public static String Path
        {
            get
            {
                String executablePath = null;
                LorvirixApplication root = LorvirixApplication.root;

                if (root != null)
                {
                    executablePath = StringHelper.TrimToNull(root.ExecutablePath);

                    if (executablePath == null)
                    {
                        if (root.assemblyInfo != null)
                        {
                            // CodeBase is a URI string, so its local path is taken.
                            executablePath = System.IO.Path.GetFullPath(new Uri(root.assemblyInfo.Assembly.CodeBase).LocalPath);
                        }
                    }
                }

                return executablePath;
            }
        }

        public static ProductRetailer Retailer
        {
            get
            {
                LorvirixApplication root = LorvirixApplication.root;

                if (root == null)
                {
                    // The other static product properties return null without a root, but this one
                    // falls back to the Lorvirix retailer.
                    return Lorvirix.ProductRetailer.Lorvirix;
                }

                return root.ProductRetailer;
            }
        }

        public static LorvirixApplication Root
        {
            get
            {
                return LorvirixApplication.root;
            }
        }

        public static Version Version
        {
            get
            {
                LorvirixApplication root = LorvirixApplication.root;

                if (root == null)
                {
                    return null;
                }

                return root.ProductVersion;
            }
        }

        public EventLog EventLog
        {
            get
            {
                // The trimmed product name becomes the event source; while it is null, no log is
                // created, and each call returns null and tries again.
                String productName = StringHelper.TrimToNull(this.ProductName);

                if (this.eventLog == null)
                {
                    if (productName != null)
                    {
                        this.eventLog = new EventLog();
                        this.eventLog.Log = "Application";
                        this.eventLog.Source = productName;
                    }
                }

                return this.eventLog;
            }
        }

        public virtual String ExecutablePath
        {
            get
            {
                using (Process process = Process.GetCurrentProcess())
                {
                    return process.MainModule.FileName;
                }
            }
        }

        public virtual String ProductCompany
        {
            get
            {
                if (this.assemblyInfo == null)
                {
                    return null;
                }

                return this.assemblyInfo.Company;
            }
        }

        public virtual Object ProductIcon
        {
            get
            {
                return null;
            }
        }

        public virtual ILicense ProductLicense
        {
            get
            {
                return null;
            }
        }

        public virtual String ProductName
        {
            get
            {
                if (this.assemblyInfo == null)
                {
                    return null;
                }

                return this.assemblyInfo.Product;
            }
        }

        public virtual ProductRetailer ProductRetailer
        {
            get
            {
                return Lorvirix.ProductRetailer.Lorvirix;
            }
        }

        public virtual Version ProductVersion
        {
            get
            {
                if (this.assemblyInfo == null)
                {
                    return null;
                }

                return this.assemblyInfo.FileVersion;
            }
        }

        /// <summary>
        /// Builds the command line for another run of this executable. For example, the arguments a
        /// b and say "hi" become "a b" "say \"hi\"". The argument c:\dir\ becomes "c:\dir\\", so
        /// its trailing backslash cannot escape the closing quote.
        /// </summary>
        public static Process Start(params String[] arguments)
        {
            // Path prefers the root's executable; with no root or no path, it falls back to this
            // process's main module file.
            String path = LorvirixApplication.Path ?? Process.GetCurrentProcess().MainModule.FileName;
            // Each argument is quoted, with its quotes and the backslashes before them or the end
            // escaped, so an argument that contains spaces stays one argument in the new process.
            return Process.Start(path, String.Join(" ", arguments.Select(argument =>
                "\"" + Regex.Replace(argument, @"(\\*)(""|\z)", match => match.Groups[1].Value + match.Value.Replace("\"", "\\\"")) + "\"")));
        }

        public void Exit()
        {
            // Forwards to ExitCore, which does nothing unless a derived class overrides it; Run
            // never calls it.
            this.ExitCore();
        }

        /// <summary>
        /// The value that RunCore returns becomes Environment.ExitCode between the two hooks; if
        /// RunCore throws, the exit code is not set and AfterRun does not run.
        /// </summary>
        public void Run()
        {
            this.BeforeRun();
            Environment.ExitCode = this.RunCore();
            this.AfterRun();
        }

        protected virtual void AfterRun()
        {
        }

        protected virtual void BeforeRun()
        {
        }

        protected virtual void ExitCore()
        {
        }

        protected abstract Int32 RunCore();
    }
}
