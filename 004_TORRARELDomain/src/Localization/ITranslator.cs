using System.Collections.Generic;

namespace TORRAREL.Domain.Localization
{
    /// <summary>
    /// Default localization interface. Implementing classes should be Singleton pattern. 
    /// </summary>
    public interface ITranslator
    {
        /// <summary>
        /// Init translator. It should be called first.
        /// </summary>
        bool Init();

        /// <summary>
        /// Translate text by loacalized translation.
        /// </summary>
        /// <param name="args">Additional arguments to the translated text.</param>
        string Translate(string text, params object[] args);

        /// <summary>
        /// Active language code field.
        /// </summary>
        string ActiveLanguageCode { get; }

        /// <summary>
        /// Default language code field.
        /// </summary>
        string DefaultLanguageCode { get; }

        /// <summary>
        /// Change curret languange.
        /// </summary>
        bool SetLanguage(string languageCode);

        /// <summary>
        /// Languages that available. Key is the language code, value is the language name!.
        /// </summary>
        /// <returns>Dictionary item key is a language code, value is a display language name.</returns>
        Dictionary<string, string> GetAvailableLanguages();

        /// <summary>
        /// Default language. Key is the language code, value is the display language name!.
        /// </summary>
        KeyValuePair<string, string> GetDefaultLanguage();

        /// <summary>
        /// Check that if the language code is supported or not.
        /// </summary>
        bool IsSupported(string languageCode);
    }
}
