using System;
using Lorvirix.Platform.Windows;
using System.ComponentModel;
using System.Text;
using Lorvirix.Text;
using Xunit;

namespace Lorvirix.Tests
{
    public class WindowsPlatformTests
    {
        [Fact]
        public void Win32CallsRunOnTheStandInAsOnAHostWithoutConsoleOrMessages()
        {
            Assert.False(NativeHelper.IsWindows());
            Assert.True(NativeHelper.IsLinux());

            Assert.False(Kernel32.ExistsConsole());
            Assert.Equal((Codepage)Encoding.Default.CodePage, Kernel32.GetOEMCP());
            Assert.Throws<Win32Exception>(() => Kernel32.FreeConsole());
            using (HookContext.Create(HookType.WH_CALLWNDPROCRET, (code, wParam, lParam) => { }))
            {
            }

            NativeHelper.PreloadNativeLibrary("libc.so.6");
            Assert.Throws<ArgumentException>(() => NativeHelper.PreloadNativeLibrary("libnothing.so"));
        }
    }
}
