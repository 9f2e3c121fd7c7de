namespace Lorvirix.Platform
{
	/// <summary>
	/// The licence holder stored on a dongle, with the contact person.
	/// </summary>
	internal interface ILicenseDongleUser : ILicenseUser
	{
	}
}
