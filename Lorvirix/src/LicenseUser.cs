using Lorvirix.Reflection;

namespace Lorvirix
{
    /// <summary>
    /// The licence user read from the platform's user object by property name.
    /// </summary>
    public class LicenseUser : ILicenseUser
    {
        private readonly ReflectionObject properties;

        public LicenseUser(ReflectionObject properties)
        {
            this.properties = properties;
        }

        public string CityName => this.properties.GetValue<string>("CityName");

        public string CompanyName => this.properties.GetValue<string>("CompanyName");

        public string CountryName => this.properties.GetValue<string>("CountryName");

        public string Email => this.properties.GetValue<string>("Email");

        public string FirstName => this.properties.GetValue<string>("FirstName");

        public string LastName => this.properties.GetValue<string>("LastName");

        public string RetailerName => this.properties.GetValue<string>("RetailerName");

        public string StreetName => this.properties.GetValue<string>("StreetName");

        public string StreetNumber => this.properties.GetValue<string>("StreetNumber");

        public string ZipCode => this.properties.GetValue<string>("ZipCode");
    }
}
