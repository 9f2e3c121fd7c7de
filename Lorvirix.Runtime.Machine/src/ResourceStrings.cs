/// <summary>
/// The table of hidden strings. Its text is unknown, so every id gives an empty string.
/// </summary>
internal static class ResourceStrings
{
	public static string LookupString(int id)
	{
		return string.Empty;
	}
}
