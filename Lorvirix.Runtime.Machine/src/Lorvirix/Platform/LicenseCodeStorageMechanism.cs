/*
 * Selects a license code storage mechanism, with Default as the zero value.
 */
namespace Lorvirix.Platform
{
	internal enum LicenseCodeStorageMechanism
	{
		Default,
		Machine,
		Software
	}
}
