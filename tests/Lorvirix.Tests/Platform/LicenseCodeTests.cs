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
        public void TheLicenceCheckRefusesCodesAndKeepsTheStoredOne()
        {
            // A code stored where the code licence keeps it by default, under a key named from the vendor code.
            string vendorCode = "VENDOR-" + Guid.NewGuid();
            string subKey;
            using (var sha = SHA256.Create())
                subKey = @"Software\Licenses\" + string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(vendorCode)).Take(8).Select(b => b.ToString("X2")));
            using (var key = Windows.Registry.CurrentUser.CreateSubKey(subKey))
                key.SetValue(null, "STOREDCODE");
            try
            {
                using (var code = new LicenseCode("PRODUCT", vendorCode, "EVALCODE", true, "ALTERNATE"))
                {
                    string storage = code.Storage;
                    Assert.Equal("STOREDCODE", code.Value);

                    Assert.False(code.Validate("SOMECODE"));
                    Assert.False(code.Apply("SOMECODE"));
                    Assert.Equal("STOREDCODE", code.Value);
                    Assert.Equal(storage, code.Storage);
                    Assert.Equal("EVALCODE", code.EvaluationValue);
                    Assert.StartsWith("VENDOR-", code.ValidationKey);
                    Assert.False(code.IsValid);
                    Assert.NotEqual((LicenseStatus)0, code.Status);
                    Assert.Null(code.GetFallbackEvaluationLicenseCode());
                }
                using (var again = new LicenseCode("PRODUCT", vendorCode, "EVALCODE", true))
                    Assert.Equal("STOREDCODE", again.Value);
            }
            finally
            {
                Windows.Registry.CurrentUser.DeleteSubKeyTree(subKey, false);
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
