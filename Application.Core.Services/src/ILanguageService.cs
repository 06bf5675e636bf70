using System.Collections.Generic;
using Application.Core.Domain.Localization;

namespace Application.Core.Services
{
    /// <summary>
    /// Selects, lists and loads the application languages, which are identified by a two letter
    /// short cut.
    /// </summary>
    public interface ILanguageService
    {
        /// <summary>
        /// Gets the current language selected and used in application.
        /// </summary>
        /// <returns>Current language.</returns>
        Language GetCurrentLanguage();

        /// <summary>
        /// Sets the new language for application.
        /// </summary>
        /// <param name="shortCut">The two letters short cut.</param>
        void SetLanguage(string shortCut);

        /// <summary>
        /// Sets the default language (based on OS language).
        /// </summary>
        void SetDefaultLanguage();

        /// <summary>
        /// Gets the available languages defined in translation files.
        /// </summary>
        /// <returns>A list of languages.</returns>
        ICollection<Language> GetAvailableLanguages();

        /// <summary>
        /// Get language filled with translation.
        /// </summary>
        /// <param name="shortCut">The two letters short cut.</param>
        /// <returns>The language</returns>
        Language GetLanguage(string shortCut);

        /// <summary>
        /// Reapplies culture settings after the language has changed.
        /// </summary>
        void RefreshCultureInfo();

        /// <summary>
        /// Expands a two letter short cut to its full form.
        /// </summary>
        string GetFullShortCut(string shortCut);
    }
}
