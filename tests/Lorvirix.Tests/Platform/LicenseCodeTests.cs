using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace Lorvirix.Tests
{
    public class LicenseCodeTests
    {
        // Each test has its own vendor code, so its registry key (derived from it) is its own.
        private static LicenseCode NewLicenseCode(params string[] alternateProductCodes) =>
            new LicenseCode("PRODUCT", "VENDOR-" + Guid.NewGuid(), "EVALCODE", true, alternateProductCodes);

        [Fact]
        public void TheLicenceCheckRefusesCodesAndKeepsThePreviousOne()
        {
            using (var code = NewLicenseCode("ALTERNATE"))
            {
                string previous = code.Value;

                Assert.False(code.Validate("SOMECODE"));
                Assert.False(code.Apply("SOMECODE"));
                Assert.Equal(previous, code.Value);
                Assert.Equal("EVALCODE", code.EvaluationValue);
                Assert.StartsWith("VENDOR-", code.ValidationKey);
                Assert.Null(Windows.Registry.OpenKey(code.Storage));
                Assert.False(code.IsValid);
                Assert.NotEqual((LicenseStatus)0, code.Status);
                Assert.Null(code.GetFallbackEvaluationLicenseCode());
            }
        }

        [Fact]
        public void SaveWritesTheCodeToTheRegistryAndRemoveDeletesIt()
        {
            using (var code = NewLicenseCode())
            {
                try
                {
                    Assert.True(code.Save());
                    using (var key = Windows.Registry.OpenKey(code.Storage))
                        Assert.Equal("EVALCODE", key.GetValue(null));

                    Assert.True(code.Remove());
                    Assert.Null(Windows.Registry.OpenKey(code.Storage));
                }
                finally
                {
                    code.Remove();
                }
            }
        }

        [Fact]
        public void TheLocalMachineCodeIsStableAndAnotherComputersCodeIsRejected()
        {
            using (var first = NewLicenseCode())
            using (var second = NewLicenseCode())
            {
                Assert.Equal(first.GetLocalMachineCodeAsString(), second.GetLocalMachineCodeAsString());
                Assert.Equal(Convert.ToBase64String(Machine.GetLocalMachineCodes().First()), first.GetLocalMachineCodeAsString());
                Assert.True(Machine.IsMachineCodeValid(first.GetLocalMachineCode(), false));
                using (var sha = SHA256.Create())
                    Assert.False(Machine.IsMachineCodeValid(sha.ComputeHash(Encoding.UTF8.GetBytes("another computer")), false));
            }
        }
    }
}
