using System.IO;
using TORRAREL.Domain.Config;
using TORRAREL.Domain.Localization;
using Xunit;

namespace TORRAREL.Tests.Domain
{
    public class TranslatorTests
    {
        [Fact]
        public void TranslatesThroughALanguageFileAndFallsBackToEnglish()
        {
            var languages = Isolated.NewDir();
            File.WriteAllText(Path.Combine(languages, "de-DE.json"),
                "{\"LanguageCode\":\"de-DE\",\"Translations\":{\"Found {0} threats\":\"{0} Bedrohungen gefunden\"}}");

            var result = Isolated.Run(Isolated.NewDir(), Translate, languages);

            Assert.Equal(new object[] { "3 Bedrohungen gefunden", "Found 3 threats" }, result);
        }

        private static void Translate()
        {
            var languages = (string)Isolated.In[0];

            Registry.App.Settings.ActiveLanguage = "de-DE";
            var translator = new Translator(languages);
            translator.Init();
            var german = translator.Translate("Found {0} threats", 3);

            // No file for French: the English text comes back, formatted.
            Registry.App.Settings.ActiveLanguage = "fr-FR";
            translator.Init();

            Isolated.Out(german, translator.Translate("Found {0} threats", 3));
        }

        [Fact]
        public void TextMissingFromTheLanguageFileIsFormatted()
        {
            var languages = Isolated.NewDir();
            File.WriteAllText(Path.Combine(languages, "de-DE.json"), "{\"LanguageCode\":\"de-DE\",\"Translations\":{}}");

            Assert.Equal(new object[] { "Version 2" }, Isolated.Run(Isolated.NewDir(), TranslateMissing, languages));
        }

        private static void TranslateMissing()
        {
            Registry.App.Settings.ActiveLanguage = "de-DE";
            var translator = new Translator((string)Isolated.In[0]);
            translator.Init();

            Isolated.Out(translator.Translate("Version {0}", 2));
        }
    }
}
