using System.Globalization;
using System.Linq;
using Lorvirix.ComponentModel;
using Lorvirix.Globalization;
using Xunit;

namespace Lorvirix.Tests
{
    public class LocalizationTests
    {
        public enum Fruit
        {
            Apple,
            [EnumMemberName("Pear tree")]
            Pear,
            [System.ComponentModel.Localizable(false)]
            Plum
        }

        /// <summary>
        /// Translates English words into German.
        /// </summary>
        private class GermanProvider : ILocalizationProvider
        {
            public string Retrieve(string scope, CultureInfo culture, string value)
            {
                if (culture.Name != "de")
                    return value;

                switch (value)
                {
                    case "Apple": return "Apfel";
                    case "Pear tree": return "Birnbaum";
                    case "Plum": return "Pflaume";
                    case "Caption": return "Beschriftung";
                    default: return value;
                }
            }
        }

        private class Sample
        {
            [LocalizableDisplayName("Caption")]
            public string Text { get; set; }
        }

        [Fact]
        public void TextsAndEnumMemberNamesComeBackTranslated()
        {
            var provider = new GermanProvider();
            CultureInfo culture = LocalizationManager.Culture;
            LocalizationManager.Providers.Add(provider);
            LocalizationManager.Culture = new CultureInfo("de-AT");
            try
            {
                Assert.Equal("Apfel", LocalizationManager.Localize("Apple"));
                Assert.Equal("Unknown", LocalizationManager.Localize("Unknown"));
                Assert.Equal(new[] { "Apfel", "Birnbaum", "Plum" }, new EnumBindingList<Fruit>().Select(m => m.Name));
                Assert.Equal("Beschriftung", ReflectionHelper.GetAttribute<LocalizableDisplayNameAttribute>(typeof(Sample).GetProperty("Text")).DisplayName);
            }
            finally
            {
                LocalizationManager.Culture = culture;
                LocalizationManager.Providers.Remove(provider);
            }

            Assert.Equal("Apple", LocalizationManager.Localize("Apple"));
        }
    }
}
