/*
 * Holds one customer record as twelve fixed-width text fields in a struct whose memory layout
 * matches a native record, so it can be marshaled to unmanaged code as one block. Each field is
 * read through a getter-only property and written through a matching Set method.
 */
using System.Runtime.InteropServices;
using Lorvirix.Platform;

/// <summary>
/// Sequential layout makes declaration order the native field order, so reordering or resizing
/// fields moves every later offset. With CharSet.Auto the character width depends on the platform.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
internal struct CustomerDetails : ILicenseDongleUser {
   // Properties defined in interface ILicenseDongleUser
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] private string mRetailerName;
	public string RetailerName { get { return mRetailerName; } }
	/// <summary>
	/// Setters change this struct in place, so a call on a copy (including a boxed interface
	/// reference) leaves the original unchanged.
	/// </summary>
	public void SetRetailerName(string val) { mRetailerName = val;}

	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] private string mContactFirstName;
	public string ContactFirstName { get { return mContactFirstName; } }
	public void SetContactFirstName(string val) { mContactFirstName = val;}

	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] private string mContactLastName;
	public string ContactLastName { get { return mContactLastName; } }
	public void SetContactLastName(string val) { mContactLastName = val;}

	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 48)] private string mCompanyName;
	public string CompanyName { get { return mCompanyName; } }
	public void SetCompanyName(string val) { mCompanyName = val;}

	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] private string mFirstName;
	public string FirstName { get { return mFirstName; } }
	public void SetFirstName(string val) { mFirstName = val;}

	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] private string mLastName ;
	public string LastName { get { return mLastName; } }
	public void SetLastName(string val) { mLastName = val;}

	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] private string mEmail;
	public string Email { get { return mEmail; } }
	public void SetEmail(string val) { mEmail = val;}

	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] private string mCountryName;
	public string CountryName { get { return mCountryName; } }
	public void SetCountryName(string val) { mCountryName = val;}

	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] private string mCityName;
	public string CityName { get { return mCityName; } }
	public void SetCityName(string val) { mCityName = val;}

	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)] private string mZipCode;
	public string ZipCode { get { return mZipCode; } }
	public void SetZipCode(string val) { mZipCode = val;}

	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] private string mStreetName;
	public string StreetName { get { return mStreetName; } }
	public void SetStreetName(string val) { mStreetName = val;}

	/// <summary>
	/// The sizes add up to 400 characters, which is 800 bytes at two bytes per character.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)] private string mStreetNumber;
	public string StreetNumber { get { return mStreetNumber; } }
	public void SetStreetNumber(string val) { mStreetNumber = val;}
};
