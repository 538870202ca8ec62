using System.Globalization;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.helper
{
    /// <summary>
    /// The user's interface language. It follows the current culture, which the start sets from
    /// the stored choice and which a culture switch changes by reloading the app; so it holds no
    /// state of its own. Screen texts come from each screen's dictionary (IDictionaryService), not
    /// from here.
    /// </summary>
    public class LanguageHelper
    {
        private readonly SharedAuthService sharedAuthService;

        public LanguageHelper()
        {
        }

        public LanguageHelper(SharedAuthService sharedAuthService)
        {
            this.sharedAuthService = sharedAuthService;
        }

        /// <summary>
        /// Two-letter lower-case code of the current culture, for example "en" or "ar".
        /// </summary>
        public string LangCode => CultureInfo.CurrentCulture.TwoLetterISOLanguageName.ToLowerInvariant();

        /// <summary>
        /// True for right-to-left languages such as Arabic.
        /// </summary>
        public bool IsRTL => CultureInfo.CurrentCulture.TextInfo.IsRightToLeft;

        /// <summary>
        /// The value for an HTML dir attribute or class: "rtl" or "ltr".
        /// </summary>
        public string dir => IsRTL ? "rtl" : "ltr";

        /// <summary>
        /// The current language with its full culture name, for example "ar" or "en-US".
        /// </summary>
        public LanguagesView CurrentLanguage => new LanguagesView { LangCulture = CultureInfo.CurrentCulture.Name };

        /// <summary>
        /// True when the interface language is the active company's own language, so the first
        /// name fields apply rather than the second-language ones. False until the company is
        /// loaded.
        /// </summary>
        public bool CurrentLangISDefault =>
            sharedAuthService?.ActiveCompany?.LanguageCode?.ToLower() == LangCode;

        /// <summary>
        /// Field captions by field: the key holds the property name and the caption's key text,
        /// the value the caption in the current language.
        /// </summary>
        public Dictionary<(string Name, string Value), string> Translate { get; } = new();
    }
}
