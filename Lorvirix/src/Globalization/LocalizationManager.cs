using System;
using System.Globalization;
using System.Threading;

namespace Lorvirix.Globalization
{
    public static class LocalizationManager
    {
        /// <summary>
        /// Occurs when the CurrentCulture has been changed.
        /// </summary>
        public static event EventHandler CultureChanged;

        static CultureInfo defaultCulture = CultureInfo.CurrentUICulture;
        static LocalizationProviderCollection providers = new LocalizationProviderCollection();

        /// <summary>
        /// Gets or sets the default culture used by the application.
        /// </summary>
        public static CultureInfo Culture
        {
            get { return Thread.CurrentThread.CurrentUICulture; }
            set
            {
                if (Thread.CurrentThread.CurrentUICulture != value)
                {
                    // Only the calling thread's culture changes.
                    Thread.CurrentThread.CurrentUICulture = value;

                    OnCultureChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets the default culture when the application was first started.
        /// </summary>
        public static CultureInfo DefaultCulture { get { return defaultCulture; } }

        /// <summary>
        /// Gets the localization collection that will be used to localize App strings.
        /// </summary>
        public static LocalizationProviderCollection Providers { get { return providers; } }

        /// <summary>
        /// Gets the localized string.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="scope">The scope.</param>
        public static string Localize(string value, string scope = null)
        {
            // Null or empty text is returned unchanged without asking any provider.
            if (!string.IsNullOrEmpty(value))
            {
                var culture = Culture;
                // Walk up to the neutral parent, e.g. "de-AT" becomes "de". The invariant check
                // ends the loop, since the invariant culture's parent is itself.
                while (!culture.IsNeutralCulture && !culture.Equals(CultureInfo.InvariantCulture)) { culture = culture.Parent; }

                // Each provider gets the previous provider's output, so list order decides which
                // replacement wins. A null scope is passed as empty.
                foreach (ILocalizationProvider provider in providers) { value = provider.Retrieve(scope ?? string.Empty, culture, value); }
            }

            return value;
        }

        static void OnCultureChanged(EventArgs e) { CultureChanged?.Invoke(null, e); }
    }
}
