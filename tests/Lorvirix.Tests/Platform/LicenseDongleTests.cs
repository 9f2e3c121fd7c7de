using System;
using Xunit;

namespace Lorvirix.Tests
{
    public class LicenseDongleTests
    {
        [Fact]
        public void WithoutADonglePluggedInTheLicenceIsNotAvailable()
        {
            using (var dongle = new LicenseDongle(1))
            {
                Assert.False(dongle.IsAvailable);
                Assert.True(dongle.Status.HasFlag(LicenseStatus.NotAvailable));
                Assert.False(dongle.IsValid);
                Assert.Throws<ArgumentOutOfRangeException>(() => dongle.IsFeaturePresent(0));
                Assert.False(dongle.IsFeaturePresent(1));
                Assert.False(dongle.IsFeaturePresent(33));
            }
        }
    }
}
