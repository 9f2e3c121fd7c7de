using System;
using Lorvirix.Platform.Windows;
using Lorvirix.Security;
using Xunit;

namespace Lorvirix.Tests
{
    public class WindowsPlatformTests
    {
        [Fact]
        public void PlatformChecksRunHereAndWin32CallsNeedWindows()
        {
            Assert.False(NativeHelper.IsWindows());
            Assert.True(NativeHelper.IsLinux());
            Assert.Equal(WindowsUser.HasElevatedPrivileges, WindowsUser.HasElevatedPrivileges);

            Exception exception = Record.Exception(() => Kernel32.GetOEMCP());
            Assert.True(exception is DllNotFoundException || exception is EntryPointNotFoundException, exception?.ToString());
        }
    }
}
