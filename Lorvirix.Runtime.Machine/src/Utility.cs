using System.Security;

/// <summary>
/// Turns a secure string back into plain text, as Lorvirix.SecureStringHelper does; null stays null.
/// </summary>
internal static class Utility
{
	public static string GetPlainText(SecureString value)
	{
		return Lorvirix.SecureStringHelper.ToSystemString(value);
	}
}
