namespace Lorvirix
{
    /// <summary>
    /// The person or company a licence is issued to.
    /// </summary>
    public interface ILicenseUser
    {
        string CityName { get; }

        string CompanyName { get; }

        string CountryName { get; }

        string Email { get; }

        string FirstName { get; }

        string LastName { get; }

        string RetailerName { get; }

        string StreetName { get; }

        string StreetNumber { get; }

        string ZipCode { get; }
    }
}
