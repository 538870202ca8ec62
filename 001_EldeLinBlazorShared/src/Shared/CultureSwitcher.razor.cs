/*
 * Shows the current culture name with a drop-down of the other supported cultures, English (US)
 * and Arabic, and switches the app's culture when one is picked. The Culture property reads
 * CultureInfo.CurrentCulture, and its setter routes through SetCulture. SetCulture first tries the
 * in-process JavaScript path, calling cultureInfo.set and reloading the same URL. If that throws,
 * it stores the language in local storage and reloads through the Culture/SetCulture endpoint,
 * passing the current path as the return address.
 */
using System.Globalization;

using EldeLin.Blazor.Shared.helper;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Blazored.LocalStorage;

namespace EldeLin.Blazor.Shared.Shared
{
    public class CultureSwitcher : ComponentBase
    {
		[Inject]
		public ILocalStorageService localStorageService { get; set; }

        /// <summary>
        /// Only these two cultures can be offered. A culture added here becomes an option whenever
        /// its two-letter language differs from the current culture's.
        /// </summary>
        CultureInfo[] supportedCultures = new CultureInfo[] { new CultureInfo("en-US"), new CultureInfo("ar") };
        /// <summary>
        /// Holds a deferred Where query, so it is evaluated on each render against
        /// CultureInfo.CurrentCulture at that moment.
        /// </summary>
        IEnumerable<CultureInfo> foreinCultures;


        [Inject] private LanguageHelper lang { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }
        [Inject] private IJSRuntime JSRuntime { get; set; }

        private CultureInfo Culture
        {
            get => CultureInfo.CurrentCulture;
            set => SetCulture(value);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "Comp-container smallPosition");
            builder.AddAttribute(2, "b-al2okb1xtp");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "d-flex gap-3");
            builder.AddAttribute(5, "b-al2okb1xtp");
            builder.AddMarkupContent(6, "<div class=\"LangGlobe d-flex align-items-center \" b-al2okb1xtp><i class=\"fa-solid fa-globe\" style=\"color:white !important;\" b-al2okb1xtp></i></div>\n\t\t");
            builder.OpenElement(7, "span");
            builder.AddAttribute(8, "class", "d-flex justify-content-between");
            builder.AddAttribute(9, "b-al2okb1xtp");
            builder.AddContent(10, Culture.Name);
            builder.AddContent(11, " ");
            builder.OpenElement(12, "span");
            // The arrow's spacing classes depend on lang.IsRTL, so the gap sits on the correct
            // side of the name in right-to-left layout.
            builder.AddAttribute(13, "class", " " + (lang.IsRTL ? "pe-1 me-1" : "ms-1 ps-1") + " d-flex align-items-center fa fa-angle-down");
            builder.AddAttribute(14, "b-al2okb1xtp");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(15, "\n\n\t");
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "options");
            builder.AddAttribute(18, "b-al2okb1xtp");
            foreach (var culture in foreinCultures)
            {
                builder.OpenElement(19, "a");
                builder.AddAttribute(20, "class", "option");
                builder.AddAttribute(21, "href", "#");
                // Assigning the property runs SetCulture for the culture captured by this
                // iteration.
                builder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { Culture = culture; }));
                builder.AddAttribute(23, "b-al2okb1xtp");
                builder.AddContent(24, culture.NativeName);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        private void SetCulture(CultureInfo culture)
        {
            try
            {
                // Re-selecting the current culture does nothing: no script call and no reload.
                if (CultureInfo.CurrentCulture != culture)
                {
                    ((IJSInProcessRuntime)JSRuntime).InvokeVoid("cultureInfo.set", culture.Name);
                    // Reloads the same URL with forceLoad so the app restarts under the new
                    // culture.
                    NavigationManager.NavigateTo(NavigationManager.Uri, forceLoad: true);
                }
            }
            catch
            {
                if (CultureInfo.CurrentCulture != culture)
                {
                    localStorageService.RemoveItemAsync("BlazorCulture");
                    // Stores only the two-letter language, for example "ar" for Arabic, under the
                    // BlazorCulture key.
                    localStorageService.SetItemAsStringAsync("BlazorCulture", culture.TwoLetterISOLanguageName);
                    var uri = new Uri(NavigationManager.Uri).GetComponents(
                    UriComponents.PathAndQuery, UriFormat.Unescaped);
                    var cultureEscaped = System.Uri.EscapeDataString(culture.Name);
                    var uriEscaped = System.Uri.EscapeDataString(uri);
                    NavigationManager.NavigateTo(
                        $"Culture/SetCulture?culture={cultureEscaped}&redirectUri={uriEscaped}", 
                    forceLoad: true);
                }
            }

        }



        protected override void OnInitialized()
        {
            // This value equals CultureInfo.CurrentCulture, so SetCulture sees no change and
            // neither navigates nor calls script.
            Culture = CultureInfo.CurrentCulture;
            foreinCultures = supportedCultures.Where(x => x.TwoLetterISOLanguageName != CultureInfo.CurrentCulture.TwoLetterISOLanguageName);
        }

    }
}
