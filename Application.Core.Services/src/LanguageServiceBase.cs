/*
 * Provides the shared part of a language service: a fixed list of five languages, with en-GB first
 * and used as the default. Subclasses supply the current language and apply a CultureInfo.
 * SetLanguage resolves a possibly partial shortcut to a listed full one before building the
 * culture and passing it to UpdateCulture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Application.Core.Domain.Localization;
using Application.Core.Resources;


namespace Application.Core.Services {
    public abstract class LanguageServiceBase:ILanguageService {
        #region Fields
        /// <summary>
        /// List order matters: the first entry is what SetDefaultLanguage applies and what
        /// GetLanguageByName falls back to.
        /// </summary>
        protected readonly ICollection<Language> _availableLanguages = new List<Language> {
            new Language {
                Shortcut = "en-GB",
                Name = "English"
            },
            new Language {
                Shortcut = "pl-PL",
                Name = "Polski"
            },
            new Language {
                Shortcut = "pt",
                Name = "Portuguesa"
            },
            new Language {
                Shortcut = "es",
                Name = "Español"
            },
            new Language {
                Shortcut = "it",
                Name = "Italiano"
            }
        };
        #endregion

        

         #region Interface implementation

        public abstract Language GetCurrentLanguage();
        protected abstract void UpdateCulture(CultureInfo cultureInfo);

        public ICollection<Language> GetAvailableLanguages() {
            return _availableLanguages;
        }

        public void SetLanguage(string shortCut) {
            #region DefaultLanguage
            // A null shortcut reapplies the current language.
            shortCut = shortCut ?? GetCurrentLanguage().Shortcut;
            #endregion

            var fullShortCut = GetFullShortCut(shortCut);
            // An unlisted shortcut throws here, before the CultureInfo constructor sees it.
            if (fullShortCut == null) throw new ArgumentException(Resource.WrongLanguageShortcut);

            CultureInfo culture = new CultureInfo(fullShortCut);
            UpdateCulture(culture);
        }

        public Language GetLanguage(string shortCut) {
            // Requires an exact match and returns null when there is none.
            return _availableLanguages.SingleOrDefault(e => e.Shortcut == shortCut);
        }

        public void SetDefaultLanguage() {
            SetLanguage(_availableLanguages.First().Shortcut);
        }

        public virtual void RefreshCultureInfo() {
            // Sets both the thread's culture and its UI culture to the process-wide default
            // culture.
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = CultureInfo.DefaultThreadCurrentCulture;
        }
        #endregion

        /// <summary>
        /// Compares the argument with Shortcut, not Name, and falls back to the first language when
        /// nothing matches.
        /// </summary>
        protected Language GetLanguageByName(string name) {
            foreach (var language in _availableLanguages)
                if (language.Shortcut == name)
                    return language;

            return _availableLanguages.First();
        }

        public string GetFullShortCut(string shortCut) {
            foreach (Language language in _availableLanguages) {
                // A substring match where the first listed language wins. Examples: "en" gives
                // "en-GB", and "PL" gives "pl-PL".
                if (language.Shortcut.Contains(shortCut))
                    return language.Shortcut;
            }
            return null;
        }
    }
}
