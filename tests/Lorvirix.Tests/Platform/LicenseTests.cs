using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Xunit;

namespace Lorvirix.Tests
{
    public class LicenseTests
    {
        private static LicenseStatus WithoutDebugger(LicenseStatus status) => status & ~LicenseStatus.UsingDebuggerAttached;

        [Fact]
        public void ALicenceOverACodeAndAnAbsentDongleUsesTheCodeAndForwardsChanges()
        {
            using (var dongle = new LicenseDongle(1))
            using (var code = new LicenseCode("PRODUCT", "VENDOR-" + Guid.NewGuid(), "EVALCODE", true))
            using (var license = new License(typeof(LicenseTests).Assembly, dongle, code))
            {
                object sender = null;
                license.Changed += (s, e) => sender = s;

                Assert.Same(code, license.ActiveDataSource);
                Assert.Equal(code.Status, license.Status);
                Assert.False(license.IsValid);
                Assert.False(license.IsSupportExpired);
                Assert.False(license.IsFulfilled);

                license.Refresh();
                Assert.Same(license, sender);
            }
        }

        [Fact]
        public void RefreshingTheDongleWhileItsWatcherLooksAgainNeitherHangsNorRaisesChangesOfItsOwn()
        {
            using (var dongle = new LicenseDongle(1))
            using (var license = new License(typeof(LicenseTests).Assembly, dongle))
            {
                int changes = 0, refreshes = 0;
                license.Changed += (s, e) => changes++;
                var loop = new Thread(() =>
                {
                    for (var end = DateTime.UtcNow.AddSeconds(6); DateTime.UtcNow < end; refreshes++)
                        dongle.Refresh();
                }) { IsBackground = true };
                loop.Start();

                Assert.True(loop.Join(TimeSpan.FromSeconds(20)));
                Assert.Equal(refreshes, changes);
            }
        }

        [Fact]
        public void SupportHasExpiredWhenTheOwnerHasNoBuildDate()
        {
            var source = new TestLicenseSource { SupportExpiryDateValue = new DateTime(2000, 1, 1) };
            var license = new License(typeof(LicenseTests).Assembly, source);

            Assert.True(license.IsSupportExpired);
            Assert.True(license.Status.HasFlag(LicenseStatus.LicenseSupportExpired));
            Assert.False(license.IsFulfilled);
        }

        [Fact]
        public void LimitsAndMachineCodeDecideTheSourcesStatus()
        {
            var unlimited = new TestLicenseSource();
            Assert.False(unlimited.HasMaxInstances || unlimited.HasMaxUsageDays || unlimited.HasMachineCode);
            Assert.Equal(short.MaxValue, unlimited.RemainingUsageDays);
            Assert.False(unlimited.IsExpired);
            Assert.Equal((LicenseStatus)0, WithoutDebugger(unlimited.Status));
            Assert.True(unlimited.IsValid);

            byte[] otherComputer;
            using (var sha = SHA256.Create())
                otherComputer = sha.ComputeHash(Encoding.UTF8.GetBytes("another computer"));

            var limited = new TestLicenseSource
            {
                Kind = Edition.Evaluation,
                MaxInstancesValue = 5, CurrentInstancesValue = 6,
                MaxDays = 30, UsedDays = 30,
                MachineCodeValue = otherComputer,
            };
            Assert.Equal(-1, limited.RemainingInstances);
            Assert.True(limited.HasMaxInstancesExceeded);
            Assert.Equal(0, limited.RemainingUsageDays);
            Assert.True(limited.IsExpired);
            Assert.False(limited.IsMachineCodeValid());
            Assert.Equal(
                LicenseStatus.Expired | LicenseStatus.EvaluationExpired | LicenseStatus.UsingExceeded | LicenseStatus.UsageDaysExceeded | LicenseStatus.MachineChanged,
                WithoutDebugger(limited.Status));
            Assert.False(limited.IsValid);
        }
    }
}
