/*
 * Loads JSON language files from a folder into a static table keyed by language code, then formats
 * text through the active language's map. Init must run before any language is known: it reads the
 * saved active code, lists the *.json files, then reads, deserializes and registers each one,
 * logging and skipping any that fail. Translate uses the source text itself as the lookup key and
 * falls back to formatting that text. The table and active code are static, so every Translator
 * instance shares them, while only the folder path is per instance.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using TORRAREL.Shared.Extensions;
using TORRAREL.Shared.Logging;

namespace TORRAREL.Domain.Localization
{
    public class Translator : ITranslator
    {
        private const string DEFAULT_LANGUAGE_CODE = "en-US";
        private const string DEFAULT_LANGUAGE_NAME = "English (United States)";

        /// <summary>
        /// Null or empty means no choice yet; ActiveLanguageCode then reports en-US.
        /// </summary>
        private static string _activeLanguageCode;
        private readonly string languageFilesPath;

        /// <summary>
        /// Static and never cleared, so a second Init finds each code already present, and Add
        /// throws and logs instead of replacing it.
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> _translations = new Dictionary<string, Dictionary<string, string>>();

        public Translator(string languageFilesPath)
        {
            this.languageFilesPath = languageFilesPath;
        }

        public string ActiveLanguageCode
        {
            get { return _activeLanguageCode.IsNullOrEmpty() ? DEFAULT_LANGUAGE_CODE : _activeLanguageCode; }
        }

        public string DefaultLanguageCode
        {
            get { return DEFAULT_LANGUAGE_CODE; }
        }

        public bool Init()
        {
            // Taken as-is from settings; it is not checked against the files loaded below.
            _activeLanguageCode = Config.Registry.App.Settings.ActiveLanguage;
            
            Logger.Debug("Initializing translator... ActiveLanguageCode: {0}", _activeLanguageCode);

            List<string> languageFilePaths = new List<string>();
            // Fails only when listing the folder throws; nothing is loaded in that case.
            if (!TryToGetLanguageFilePaths(out languageFilePaths))
            {
                Logger.Warn("Language file paths cannot be read from {0}.", languageFilesPath);
                return false;
            }

            foreach (var filePath in languageFilePaths)
            {
                Logger.Debug("Language file path: {0}", filePath);

                string fileContent = string.Empty;
                // Each file is handled on its own, so one bad file does not stop the rest.
                if (TryToReadLanguageFile(filePath, out fileContent))
                {
                    TranslationInfo translationInfo;
                    if (TryToDeserializeJSON(fileContent, out translationInfo))
                    {
                        // Empty or "null" JSON deserializes without error to null, which the
                        // NullReferenceException handler below catches.
                        Logger.Debug("Is translation null: {0}", translationInfo == null);

                        try
                        {
                            // A repeated LanguageCode throws ArgumentException; a null code throws
                            // ArgumentNullException, which the same handler catches because it
                            // derives from ArgumentException.
                            _translations.Add(translationInfo.LanguageCode, translationInfo.Translations);
                        }
                        catch (ArgumentException aex)
                        {
                            Logger.Error(aex, "An argument exception occured while adding traslation key. LanguageCode: {0} FilePath: {1}", translationInfo.LanguageCode, filePath);
                        }
                        catch (NullReferenceException nEx)
                        {
                            Logger.Error(nEx, "A null reference exception occured while trying to add a translation." +
                                "LanguageCode: {0} FilePath: {1}", translationInfo?.LanguageCode, filePath);
                        }
                    }
                    else
                    {
                        Logger.Warn("{0} language file cannot be deserialized.", Path.GetFileName(filePath));
                    }
                }
                else
                {
                    Logger.Warn("{0} language file cannot be read.", Path.GetFileName(filePath));
                }
            }

            Logger.Info("Translator has been initialized.");

            // True even when no file was loaded.
            return true;
        }

        /// <summary>
        /// The text acts as both the lookup key and the fallback format string. Given "Hi {0}" with
        /// no entry for it, or with no table for the language, the text is formatted with args.
        /// </summary>
        public string Translate(string text, params object[] args)
        {
            string translatedText = string.Empty;

            try
            {
                // This also covers en-US when no en-US file exists: the source text is formatted
                // and returned.
                if (!_translations.ContainsKey(ActiveLanguageCode))
                    return string.Format(CultureInfo.CurrentCulture, text, args);

                if (!_translations[ActiveLanguageCode].TryGetValue(text, out translatedText))
                {
                    Logger.Debug("Missing translation - \"{0}\" ", text);
                    return string.Format(CultureInfo.CurrentCulture, text, args);
                }

                // An empty entry counts as untranslated.
                if (translatedText.IsNullOrEmpty())
                    return string.Format(CultureInfo.CurrentCulture, text, args);

                return string.Format(CultureInfo.CurrentCulture, translatedText, args);
            }
            catch (FormatException)
            {
                Logger.Warn("Translation format error occurred. Text: {0}", text);
            }
            catch (Exception)
            {
                throw;
            }

            return text;
        }

        public bool SetLanguage(string languageCode)
        {
            // en-US is accepted even with no en-US file, in which case Translate returns the
            // source text.
            if (!_translations.ContainsKey(languageCode) && languageCode != DEFAULT_LANGUAGE_CODE)
            {
                Logger.Warn("{0} language code is not supported.", languageCode);
                return false;
            }

            _activeLanguageCode = languageCode;
            // Persists the choice so the next Init starts with it.
            Config.Registry.App.Settings.ActiveLanguage = _activeLanguageCode;
            Config.Registry.Save();

            return true;                       
        }

        public Dictionary<string, string> GetAvailableLanguages()
        {
            var availableLanguages = new Dictionary<string, string>();

            foreach (var item in _translations)
            {
                // Each key must be a culture name that CultureInfo recognizes, or the constructor
                // throws CultureNotFoundException.
                var culture = new CultureInfo(item.Key);
                availableLanguages.Add(item.Key, culture.DisplayName);
            }

            return availableLanguages;
        }

        /// <summary>
        /// Fixed pair, returned whether or not an en-US file was loaded.
        /// </summary>
        public KeyValuePair<string, string> GetDefaultLanguage() => new KeyValuePair<string, string>(DEFAULT_LANGUAGE_CODE, DEFAULT_LANGUAGE_NAME);

        public bool IsSupported(string languageCode)
        {
            // Guards the ContainsKey call below, which throws on null; unlike SetLanguage, en-US
            // counts only if its file loaded.
            if (languageCode.IsNullOrEmpty())
                return false;

            return _translations.ContainsKey(languageCode);
        }

        public bool TryToGetLanguageFilePaths(out List<string> filePaths)
        {
            // Set before the try so the out value is an empty list on failure.
            filePaths = new List<string>();
            try
            {
                // Top folder only; subfolders are not searched.
                filePaths = Directory.GetFiles(languageFilesPath, "*.json")
                         .ToList();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error occurred while getting all language file paths.");
                return false;
            }

            return true;
        }

        public bool TryToReadLanguageFile(string filePath, out string content)
        {
            content = string.Empty;
            try
            {
                content = File.ReadAllText(filePath);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error occurred while reading language file. FilePath= {0}", filePath);
                return false;
            }

            return true;
        }

        public bool TryToDeserializeJSON(string json, out TranslationInfo translation)
        {
            translation = null;
            try
            {
                translation = JsonConvert.DeserializeObject<TranslationInfo>(json);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error occurred while deserializing language json file. JSON:{0}", json);
                return false;
            }

            return true;
        }
    }
}
