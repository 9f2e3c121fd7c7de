using System;
using System.Diagnostics;
using System.IO;
using Lorvirix.Example;
using Lorvirix.Reflection;
using Microsoft.Win32;
using Xunit;

namespace Lorvirix.Tests
{
    public class ExampleTests
    {
        private static string Run(string arguments, out int exitCode)
        {
            var start = new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lorvirix.Example.exe") + " " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };

            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                exitCode = process.ExitCode;
                return output;
            }
        }

        [Fact]
        public void TheExampleParsesItsArgumentsAndTheLicenceCheckRefusesTheCode()
        {
            string output = Run("/verbose=debug /lic.apply=SOMECODE nothing", out int exitCode);
            string errorsOnly = Run("/verbose=error nothing", out int errorsOnlyExitCode);

            Assert.True(output.Contains("Arguments: /verbose=debug /lic.apply=SOMECODE nothing"), output);
            Assert.DoesNotContain("valid: False", errorsOnly);
            Assert.Contains("Unknown dialog: nothing", errorsOnly);
            Assert.Equal(1, errorsOnlyExitCode);
            Assert.Contains("The licence code was refused.", output);
            Assert.Contains("valid: False", output);
            Assert.Contains("Unknown dialog: nothing", output);
            Assert.Equal(1, exitCode);

            using (RegistryKey evaluation = Registry.CurrentUser.OpenSubKey(@"Software\Evaluation"))
            {
                foreach (string name in evaluation?.GetSubKeyNames() ?? new string[0])
                {
                    using (RegistryKey key = evaluation.OpenSubKey(name))
                        Assert.NotEqual("SOMECODE", key.GetValue(null));
                }
            }
        }

        [Fact]
        public void SupportExpiryIsComparedWithTheOwnersBuildDate()
        {
            DateTime? buildDate = new AssemblyInfo(typeof(ExampleApplication).Assembly).BuildDate;

            Assert.True(buildDate <= DateTime.UtcNow && buildDate > new DateTime(2020, 1, 1));
            Assert.True(new License(typeof(ExampleApplication).Assembly, new TestLicenseSource { SupportExpiryDateValue = buildDate.Value.AddDays(-1) }).IsSupportExpired);
            Assert.False(new License(typeof(ExampleApplication).Assembly, new TestLicenseSource { SupportExpiryDateValue = buildDate.Value }).IsSupportExpired);
        }
    }
}
