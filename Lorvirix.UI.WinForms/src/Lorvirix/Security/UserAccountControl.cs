using System.ComponentModel;
using System.Diagnostics;
using System.Linq;

namespace Lorvirix.Security
{
    /// <summary>
    /// Runs the program again with administrator rights (verb "runas") to change the licence; the arguments
    /// are those <see cref="Lorvirix.Configuration.ArgumentsBase"/> parses, each given as "/name=value".
    /// </summary>
    internal static class UserAccountControl
    {
        internal const string Argument_CheckLicense = "/uac";
        internal const string Argument_RemoveLicense = "/lic.remove=";
        internal const string Argument_ApplyLicense = "/lic.apply=";
        internal const string Argument_ActivateLicense = "/lic.key=";

        /// <summary>
        /// Starts the program elevated, passing each argument as one token, and waits for it to end.
        /// </summary>
        /// <returns>True if the program ended with exit code 0; false if it failed or the user refused.</returns>
        public static bool Start(string exePath, string[] args)
        {
            var startInfo = new ProcessStartInfo(exePath)
            {
                Arguments = string.Join(" ", args.Select(arg => "\"" + arg.Replace("\"", "\\\"") + "\"")),
                UseShellExecute = true,
                Verb = "runas"
            };
            try
            {
                using (var process = Process.Start(startInfo))
                {
                    process.WaitForExit();
                    return process.ExitCode == 0;
                }
            }
            catch (Win32Exception)
            {
                return false;
            }
        }
    }
}
