using System.Globalization;

namespace Lorvirix.Globalization
{
    /// <summary>
    /// Translates texts for <see cref="LocalizationManager"/>.
    /// </summary>
    public interface ILocalizationProvider
    {
        /// <summary>
        /// Returns the translation of the value for the scope and the neutral culture, or the value
        /// itself when the provider does not know it.
        /// </summary>
        string Retrieve(string scope, CultureInfo culture, string value);
    }
}
