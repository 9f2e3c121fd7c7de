namespace Lorvirix.Globalization
{
    /// <summary>
    /// Localizes a text through <see cref="LocalizationManager"/> (used by the message dialogs).
    /// </summary>
    internal static class StringLocalizationExtension
    {
        /// <summary>
        /// Returns the text translated by the registered providers, or the text itself without any.
        /// </summary>
        public static string Localize(this string value)
        {
            return LocalizationManager.Localize(value);
        }
    }
}
