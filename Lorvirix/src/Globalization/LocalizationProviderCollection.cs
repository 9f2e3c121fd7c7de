using System.Collections.ObjectModel;

namespace Lorvirix.Globalization
{
    /// <summary>
    /// The providers <see cref="LocalizationManager"/> asks, in order.
    /// </summary>
    public class LocalizationProviderCollection : Collection<ILocalizationProvider>
    {
    }
}
