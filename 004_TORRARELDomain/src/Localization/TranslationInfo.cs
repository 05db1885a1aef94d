/*
 * Deserialized shape of one language file; Translator registers its Translations map under
 * LanguageCode.
 */
using System.Collections.Generic;

namespace TORRAREL.Domain.Localization
{
    public class TranslationInfo
    {
        public string LanguageCode { get; set; }
        public List<string> Translators { get; set; }
        public Dictionary<string, string> Translations { get; set; }
    }
}
