/*
 * Reports whether the current Windows user is in the built-in Administrators role, checking once
 * and caching the answer.
 */
using System.Security.Principal;
namespace Lorvirix.Security
{
    public static class WindowsUser
    {
        static bool? hasElevatedPrivileges;
        public static bool HasElevatedPrivileges
        {
            get
            {
                // Null means not yet checked; later reads return the first result, so it stays
                // fixed for the process.
                if (!hasElevatedPrivileges.HasValue)
                {
                    var identity = WindowsIdentity.GetCurrent();
                    var principal = new WindowsPrincipal(identity);
                    hasElevatedPrivileges = principal.IsInRole(WindowsBuiltInRole.Administrator);
                }
                return hasElevatedPrivileges.Value;
            }
        }
    }
}
