using System;

namespace Lorvirix.Tests
{
    /// <summary>
    /// Licence data whose edition, limits, machine code and support date a test sets, with a licence holder.
    /// </summary>
    internal sealed class TestLicenseSource : LicenseDataSource
    {
        public Edition Kind = Edition.Standard;
        public short MaxDays = short.MaxValue, UsedDays, MaxInstancesValue = short.MaxValue, CurrentInstancesValue;
        public byte[] MachineCodeValue = new byte[0];
        public DateTime SupportExpiryDateValue = DateTime.MaxValue;

        public override Edition Edition => Kind;
        public override short MaxUsageDays => MaxDays;
        public override short CurrentUsageDays => UsedDays;
        public override short MaxInstances => MaxInstancesValue;
        public override short CurrentInstances => CurrentInstancesValue;
        public override byte[] MachineCode => MachineCodeValue;
        public override string SerialNumber => "SN-42";
        public override string Storage => "test";
        public override DateTime SupportExpiryDate => SupportExpiryDateValue;
        public override ILicenseUser User { get; } = new Holder();
        public override long ID => 42;
        public override LicenseModel Model => LicenseModel.Single;
        public override bool IsMachineCodeValid() => Machine.IsMachineCodeValid(MachineCode, false);
        public override byte[] GetLocalMachineCode() => new byte[] { 4, 2 };
        public override void Refresh() { }

        private sealed class Holder : ILicenseUser
        {
            public string CityName => "Springfield";
            public string CompanyName => "Analytical Engines Ltd";
            public string CountryName => "";
            public string Email => "ada@example.org";
            public string FirstName => "Ada";
            public string LastName => "Lovelace";
            public string RetailerName => "";
            public string StreetName => "Main Street";
            public string StreetNumber => "1";
            public string ZipCode => "12345";
        }
    }
}
