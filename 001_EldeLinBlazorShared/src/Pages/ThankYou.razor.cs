/*
 * Shows a bilingual thank-you page after registration inside EmptyLayout, with a message and a
 * link to Login. OnInitialized first sends the browser to /Registeration when the current address
 * lacks that text. It then picks the English or Arabic dictionary according to
 * LanguageService.LoginIsEnglish. The render reads all three texts from ChosenDictionary and uses
 * the same flag to set the text direction and choose the question mark.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Collections.Generic;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Shared;

namespace EldeLin.Blazor.Shared.Pages
{
    [Layout(typeof(EmptyLayout))]
    [Route("/ThankYou")]
    public class ThankYouPage : ComponentBase
    {
        [Inject] public LoginService? LanguageService { get; set; }
        [Inject] public NavigationManager? Navigation { get; set; }

        /// <summary>
        /// Starts empty and is replaced in OnInitialized, which Blazor runs before the first
        /// render, so the indexer lookups in BuildRenderTree find their keys.
        /// </summary>
        public Dictionary<string, string> ChosenDictionary { get; set; } = new();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "login-form-container");
            builder.AddMarkupContent(2, "<section id=\"up\"></section>\n    <section id=\"down\"></section>\n    <section id=\"left\"></section>\n    <section id=\"right\"></section>\n\n    ");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "wrapper");
            // Uses left-to-right for English and right-to-left for Arabic, and the same flag picks
            // the Latin or Arabic question mark below.
            builder.AddAttribute(5, "style", "direction: " + (LanguageService.LoginIsEnglish ? "ltr" : "rtl") + ";");
            builder.AddMarkupContent(6, "<img class=\"logo\" src=\"/XSeenLogo/XseenLogo.png\">\n\n        ");
            builder.OpenElement(7, "h1");
            builder.AddContent(8, ChosenDictionary["Thank you message"]);
            builder.CloseElement();
            builder.AddMarkupContent(9, "\n\n        ");
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "register-link");
            builder.OpenElement(12, "p");
            builder.AddContent(13, ChosenDictionary["Already have an account"]);
            builder.AddContent(14, LanguageService.LoginIsEnglish ? "?" : "؟");
            builder.AddContent(15, " ");
            builder.OpenElement(16, "a");
            builder.AddAttribute(17, "href", "Login");
            builder.AddContent(18, ChosenDictionary["LogIn"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        protected override void OnInitialized()
        {
            // NavigateTo with forceLoad false and replace false navigates inside the app and adds
            // a history entry. Navigation does not end this method, so the dictionary is still
            // chosen afterward.
            if (!Navigation.Uri.Contains("Registeration"))
            {
                Navigation.NavigateTo("/Registeration", false, false);
            }
            ChosenDictionary = LanguageService.LoginIsEnglish ? English : Arabic;
        }

        /// <summary>
        /// English and Arabic must hold the same three keys, because the render looks each one up
        /// with the indexer, which throws for a missing key.
        /// </summary>
        public Dictionary<string, string> English { get; set; } = new()
        {
            {"Thank you message", "Thank you for registering! Once you receive the verification email, you will be able to log in"},
            {"Already have an account", "Already have an account"},
            {"LogIn", "LogIn"}
        };

        public Dictionary<string, string> Arabic { get; set; } = new()
        {
            {"Thank you message", "شكرا لك على التسجيل! بمجرد استلام البريد الإلكتروني للتحقق ، ستتمكن من تسجيل الدخول."},
            {"Already have an account", "لديك حساب بالفعل"},
            {"LogIn", "تسجيل الدخول"}
        };
    }
}
