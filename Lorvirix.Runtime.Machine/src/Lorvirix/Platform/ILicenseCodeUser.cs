namespace Lorvirix.Platform
{
	/// <summary>
	/// The licence holder named in a licence code's user data, with the contact person and the
	/// licence details that travel with it.
	/// </summary>
	internal interface ILicenseCodeUser : ILicenseUser
	{
	}
}
