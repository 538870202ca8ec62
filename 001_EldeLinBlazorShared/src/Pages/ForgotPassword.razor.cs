/*
 * Renders a password-reset request page in English or Arabic by building its render tree by hand.
 * OnInitialized picks the string table from the shared language flag and records the app's base
 * URI. Every render then reads text from ChosenDictionary, so that table must be set before the
 * first render. The EditForm checks the email model against its data annotations and only then
 * calls Submit, which passes the email and base URI to the auth service. On success, EmailSent
 * swaps the form for a confirmation panel; if the call throws, the form stays and shows the
 * exception message above it.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.Contracts;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Inputs;
using System.ComponentModel.DataAnnotations;

namespace EldeLin.Blazor.Shared.Pages
{
    [Route("/ForgotPassword")]
    public class ForgotPassword : ComponentBase
    {
        #region Services
        [Inject] private IAuthService authService { get; set; }
        /// <summary>
        /// The LoginIsEnglish flag on this service is read at initialization and on every render,
        /// and the language buttons write it, so the language choice is kept outside this
        /// component.
        /// </summary>
        [Inject] public LoginService languageService { get; set; }
        [Inject] public NavigationManager navigationManager { get; set; }
        #endregion Services

        #region Properties
        /// <summary>
        /// The form model is given to EditForm and created only once, so a typed address survives
        /// re-renders and language switches.
        /// </summary>
        public Email Emailc { get; set; } = new Email();
        public class Email
        {
            /// <summary>
            /// Required rejects a missing value and EmailAddress checks the format; OnValidSubmit
            /// fires only when both pass, so Submit never runs with an address these attributes
            /// reject.
            /// </summary>
            [Required]
            [EmailAddress]
            public string email { get; set; }
        }
        /// <summary>
        /// Nothing in this class sets this back to false, so once the email is sent the
        /// confirmation view stays for the life of the component.
        /// </summary>
        public bool EmailSent { get; set; }
        /// <summary>
        /// Holds the text of the last exception thrown by Submit; the request form uses it as a
        /// dictionary key and falls back to the raw text.
        /// </summary>
        public string ErrorMessage { get; set; } = string.Empty;
        /// <summary>
        /// Set from NavigationManager.BaseUri in OnInitialized and sent with the email to the auth
        /// service.
        /// </summary>
        private string fullUri = "";
        public bool isloading { get; set; }
        #endregion Properties

        #region Dictionaries
        /// <summary>
        /// Points at English or Arabic itself, not a copy. The indexer throws KeyNotFoundException
        /// for a missing key, so both tables must keep the same set of keys.
        /// </summary>
        public Dictionary<string, string> ChosenDictionary { get; set; }

        /// <summary>
        /// Each key maps to itself, because the keys are the English strings used as lookup keys
        /// throughout the render methods.
        /// </summary>
        public Dictionary<string, string> English = new Dictionary<string, string>()
        {
            {"Please enter your email address to receive a password reset link.", "Please enter your email address to receive a password reset link."},
            {"Email","Email"},
            {"Submit","Submit"},
            {"LogIn","LogIn"},
            {"Change Language","Change Language"},
            {"Already have an account","Already have an account"},
            {"An email has been sent to you for changing the password","An email has been sent to you for changing the password"},
            {"Please check your spam or junk folder and add us to your whitelist to ensure our future emails reach your main inbox.","Please check your spam or junk folder and add us to your whitelist to ensure our future emails reach your main inbox."},
        };

        /// <summary>
        /// Holds the same eight keys as English, in a different order; order does not matter for
        /// lookups.
        /// </summary>
        public Dictionary<string, string> Arabic = new Dictionary<string, string>()
        {
            {"Please enter your email address to receive a password reset link.","قم بإدخال بريدك الالكتروني المسجل لدينا حتى يتسنى لنا ارسال رابط إعادة التعيين"},
            {"Email","بريد إلكتروني"},
            {"Submit","ارسال"},
            {"An email has been sent to you for changing the password","تم إرسال بريد إلكتروني لك لتغيير كلمة المرور"},
            {"Change Language","تغيير اللغة"},
            {"LogIn","تسجيل الدخول"},
            {"Already have an account","لديك حساب بالفعل"},
            {"Please check your spam or junk folder and add us to your whitelist to ensure our future emails reach your main inbox.", "إذا لم تجد البريد الإلكتروني في مجلد الوارد، راجع مجلد البريد غير الهام، قم بإضافتنا إلى قائمة المرسلين الآمنة لتصلك اي رسائل جديدة إلى مجلد الوارد "}
        };
        #endregion Dictionaries

        #region Layout
        /// <summary>
        /// Added as an attribute to each rendered element, matching the attribute on the style tag
        /// and the inline markup strings.
        /// </summary>
        private const string CssScope = "b-utdgh9qjs9";

        private const string PageStyle = "<style b-utdgh9qjs9>\n    .message {\n        color: darkred;\n        text-align: center;\n        font-size: calc(1rem + 1vw);\n        margin: 6px 0;\n    }\n\n    .notifications-container {\n        width: 320px;\n        height: auto;\n        font-size: 1.5rem;\n        line-height: 2rem;\n        display: flex;\n        flex-direction: column;\n        gap: 1rem;\n    }\n\n    .flex {\n        display: flex;\n    }\n\n    .flex-shrink-0 {\n        flex-shrink: 0;\n    }\n\n    .info {\n        background-color: rgb(239, 246, 255);\n        border-left-width: 4px;\n        border-radius: 0.375rem;\n        padding: 1rem;\n    }\n\n    .info-svg {\n        height: 3rem;\n        width: 3rem;\n        opacity: 70%;\n        color: rgb(29, 78, 216);\n    }\n\n    .info-prompt-wrap {\n        margin-left: 0.75rem;\n        color: rgb(29, 78, 216);\n    }\n\n    .info-prompt-link {\n        font-weight: 500;\n        color: rgb(0, 29, 110);\n        text-decoration: underline;\n    }\n\n        .info-prompt-link:hover {\n            color: rgb(29, 78, 216);\n        }\n</style>";

        /// <summary>
        /// Static SVG markup that is inserted unchanged into the confirmation panel.
        /// </summary>
        private const string InfoIcon = "<div class=\"flex-shrink-0\" b-utdgh9qjs9><svg class=\"info-svg\" xmlns=\"http://www.w3.org/2000/svg\" viewBox=\"0 0 20 20\" fill=\"currentColor\" aria-hidden=\"true\" b-utdgh9qjs9><path fill-rule=\"evenodd\" d=\"M18 10a8 8 0 11-16 0 8 8 0 0116 0zm-7-4a1 1 0 11-2 0 1 1 0 012 0zM9 9a1 1 0 000 2v3a1 1 0 001 1h1a1 1 0 100-2v-3a1 1 0 00-1-1H9z\" clip-rule=\"evenodd\" b-utdgh9qjs9></path></svg></div>\n                            ";

        /// <summary>
        /// Arabic text uses the Arabic question mark; this is appended after the "Already have an
        /// account" and "Change Language" labels.
        /// </summary>
        private string QuestionMark => languageService.LoginIsEnglish ? "?" : "؟";

        /// <summary>
        /// Sequence numbers are fixed literals so the renderer can match frames between renders.
        /// Any new element needs its own unique number in source order, not one computed at
        /// runtime.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "login-form-container");
            builder.AddAttribute(2, CssScope);
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "wrapper");
            // The same flag that selects the dictionary also flips text direction, so Arabic
            // renders right-to-left.
            builder.AddAttribute(5, "style", "direction: " + (languageService.LoginIsEnglish ? "ltr" : "rtl") + ";");
            builder.AddAttribute(6, CssScope);
            builder.AddMarkupContent(7, "<img class=\"logo\" src=\"/GalneZaLogo/GalnezaLogo.png\" b-utdgh9qjs9>\n\n        ");

            builder.OpenComponent<EditForm>(8);
            builder.AddAttribute(9, "Model", Emailc);
            // EditForm builds an EditContext from Emailc and calls Submit only after validation
            // passes; invalid input just shows the validation messages.
            builder.AddAttribute(10, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Submit));
            // The EditContext argument is ignored. RenderFormContent is still rendered inside
            // EditForm, so the validator and ValidationMessage pick up the cascaded context.
            builder.AddAttribute(11, "ChildContent", (RenderFragment<EditContext>)(context => RenderFormContent));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            // Rendered outside the section, so the page styles are emitted after the form markup
            // on every render.
            builder.AddMarkupContent(96, "\n\n\n\n");
            builder.AddMarkupContent(97, PageStyle);
        }

        private void RenderFormContent(RenderTreeBuilder builder)
        {
            // Must stay inside the form content; it connects the Required and EmailAddress
            // attributes to the form's EditContext.
            builder.OpenComponent<DataAnnotationsValidator>(12);
            builder.CloseComponent();

            if (!EmailSent)
            {
                builder.OpenElement(13, "h3");
                builder.AddAttribute(14, CssScope);
                builder.AddContent(15, ChosenDictionary["Please enter your email address to receive a password reset link."]);
                builder.CloseElement();
            }

            // EmailSent chooses between the confirmation panel and the input form; the login link
            // below is rendered in both cases.
            if (EmailSent)
            {
                RenderSentMessage(builder);
            }
            else
            {
                RenderRequestForm(builder);
            }

            builder.OpenElement(84, "div");
            builder.AddAttribute(85, "class", "register-link");
            builder.AddAttribute(86, CssScope);
            builder.OpenElement(87, "p");
            builder.AddAttribute(88, CssScope);
            builder.AddContent(89, ChosenDictionary["Already have an account"]);
            builder.AddContent(90, QuestionMark);
            builder.AddContent(91, " ");
            builder.OpenElement(92, "a");
            builder.AddAttribute(93, "href", "Login");
            builder.AddAttribute(94, CssScope);
            builder.AddContent(95, ChosenDictionary["LogIn"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Confirmation view: a translated success line, then an info box with the icon and a
        /// translated reminder to check the spam folder.
        /// </summary>
        private void RenderSentMessage(RenderTreeBuilder builder)
        {
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "message");
            builder.AddAttribute(18, CssScope);
            builder.AddContent(19, ChosenDictionary["An email has been sent to you for changing the password"]);
            builder.CloseElement();
            builder.AddMarkupContent(20, "\n                <br b-utdgh9qjs9>\n                <br b-utdgh9qjs9>\n                ");

            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "notifications-container");
            builder.AddAttribute(23, CssScope);
            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "info");
            builder.AddAttribute(26, CssScope);
            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", "flex");
            builder.AddAttribute(29, CssScope);
            builder.AddMarkupContent(30, InfoIcon);
            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "info-prompt-wrap");
            builder.AddAttribute(33, CssScope);
            builder.OpenElement(34, "p");
            builder.AddAttribute(35, "class");
            builder.AddAttribute(36, CssScope);
            builder.AddContent(37, ChosenDictionary["Please check your spam or junk folder and add us to your whitelist to ensure our future emails reach your main inbox."]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Input view: an error heading, the bound email box with its validation message, the
        /// language toggle and the submit button.
        /// </summary>
        private void RenderRequestForm(RenderTreeBuilder builder)
        {
            builder.OpenElement(38, "h6");
            builder.AddAttribute(39, CssScope);
            // An exception message that matches no key is shown as is. A message equal to a table
            // key, such as "Email", would show its translation instead.
            builder.AddContent(40, ChosenDictionary.GetValueOrDefault(ErrorMessage, ErrorMessage));
            builder.CloseElement();

            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "input-box");
            builder.AddAttribute(43, "style", "margin-top: 25px;");
            builder.AddAttribute(44, CssScope);
            builder.OpenElement(45, "h5");
            builder.AddAttribute(46, CssScope);
            builder.AddContent(47, ChosenDictionary["Email"]);
            builder.CloseElement();
            builder.AddMarkupContent(48, "\n                    ");

            // The Value, ValueChanged and ValueExpression attributes work like a two-way binding:
            // each change writes into Emailc.email, and the expression tells validation which
            // field it is.
            builder.OpenComponent<SfTextBox>(49);
            builder.AddAttribute(50, "Autocomplete", AutoComplete.Off);
            builder.AddAttribute(51, "CssClass", "login-textbox");
            builder.AddAttribute(52, "ValidateOnInput", true);
            builder.AddAttribute(53, "Type", InputType.Text);
            builder.AddAttribute(54, "Placeholder", ChosenDictionary["Email"]);
            // Passed through as an HTML attribute, limiting the input to 200 characters.
            builder.AddAttribute(55, "maxlength", "200");
            builder.AddAttribute(56, "Value", Emailc.email);
            builder.AddAttribute(57, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { Emailc.email = value; }));
            builder.AddAttribute(58, "ValueExpression", (Expression<Func<string>>)(() => Emailc.email));
            builder.CloseComponent();
            builder.AddMarkupContent(59, "\n                    ");

            builder.OpenComponent<ValidationMessage<string>>(60);
            // Uses the same expression as the text box's ValueExpression, so errors for
            // Emailc.email appear here.
            builder.AddAttribute(61, "For", (Expression<Func<string>>)(() => Emailc.email));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(62, "div");
            builder.AddAttribute(63, "class", "remember-forgot");
            builder.AddAttribute(64, CssScope);
            builder.OpenElement(65, "h4");
            builder.AddAttribute(66, CssScope);
            builder.AddContent(67, ChosenDictionary["Change Language"]);
            builder.AddContent(68, QuestionMark);
            builder.CloseElement();

            // The button always offers the other language. Clicking it changes both the shared
            // flag and the dictionary; the EventCallback re-renders this component, so text and
            // direction switch while the typed email stays.
            if (languageService.LoginIsEnglish)
            {
                builder.OpenComponent<MdButton>(69);
                builder.AddAttribute(70, "Color", MdButton.Colors.White);
                builder.AddAttribute(71, "OnClick", EventCallback.Factory.Create(this, () =>
                {
                    languageService.LoginIsEnglish = false;
                    ChosenDictionary = Arabic;
                }));
                builder.AddAttribute(72, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(73, "عربي")));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<MdButton>(74);
                builder.AddAttribute(75, "Color", MdButton.Colors.White);
                builder.AddAttribute(76, "OnClick", EventCallback.Factory.Create(this, () =>
                {
                    languageService.LoginIsEnglish = true;
                    ChosenDictionary = English;
                }));
                builder.AddAttribute(77, "ChildContent", (RenderFragment)(content => content.AddContent(78, "English")));
                builder.CloseComponent();
            }
            builder.CloseElement();

            // A native submit button inside EditForm; clicking it starts validation and, if that
            // passes, Submit.
            builder.OpenElement(79, "button");
            builder.AddAttribute(80, "type", "submit");
            builder.AddAttribute(81, "class", "btn");
            builder.AddAttribute(82, CssScope);
            builder.AddContent(83, ChosenDictionary["Submit"]);
            builder.CloseElement();
        }
        #endregion Layout

        /// <summary>
        /// Runs before the first render, so ChosenDictionary is set before any render method uses
        /// it.
        /// </summary>
        protected override void OnInitialized()
        {
            ChosenDictionary = languageService.LoginIsEnglish ? English : Arabic;
            fullUri = navigationManager.BaseUri;
        }
        /// <summary>
        /// Called by EditForm only with a valid model. Its EventCallback re-renders the page after
        /// this method finishes, which shows either the confirmation or the error.
        /// </summary>
        public async Task Submit()
        {
            try
            {
                isloading = true;
                // If this throws, the line below is skipped, so EmailSent stays false and the form
                // is shown again.
                await authService.ForgotPassword(Emailc.email, fullUri);
                EmailSent = true;
                isloading = false;
            }
            catch (Exception ex)
            {
                // Catches every exception and shows only its Message; the exception object is not
                // stored or rethrown.
                ErrorMessage = ex.Message;
                isloading = false;
            }
        }
    }
}
