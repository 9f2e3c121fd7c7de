/*
 * Lists the places a license code may be stored, with None as the zero default.
 */
namespace Lorvirix.Platform
{
	internal enum LicenseCodeStorage
	{
		None,
		File,
		Registry,
		Assembly,
		IsolatedStorage
	}
}
