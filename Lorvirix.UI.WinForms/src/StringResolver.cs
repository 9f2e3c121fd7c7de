/// <summary>
/// The table of hidden strings (control names, texts, a font name and resource keys of the
/// licence dialog). Their text is unknown: every id gives <see cref="string.Empty"/>.
/// </summary>
internal static class StringResolver
{
    /// <summary>
    /// Gets the hidden string with the given id, which is always <see cref="string.Empty"/>.
    /// </summary>
    public static string GetString(int id)
    {
        return string.Empty;
    }
}
