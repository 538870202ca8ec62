/*
 * A password-reset page that takes a reset token from the query string and collects a new password
 * and its confirmation in a validated form. On a valid submit it compares the two entries, encodes
 * the token, and sends the request through the auth service. It then replaces the form with a
 * success message, or shows the exception text on failure. A shared login-language flag selects an
 * English or Arabic dictionary for every label and sets the page direction; the language button
 * flips that flag and the dictionary together.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels.RequestDtos;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Inputs;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Pages
{
    /// <summary>
    /// Served at /ResetPassword; the render tree is built by hand rather than from markup.
    /// </summary>
    [Route("/ResetPassword")]
    public class ResetPassword : ComponentBase
    {
        /// <summary>
        /// Added as a valueless attribute on each rendered element so the component's scoped CSS
        /// selectors match them.
        /// </summary>
        private const string CssScope = "b-d4v66mnhhi";

        /// <summary>
        /// The single model instance behind the EditForm; both text boxes write into it and Submit
        /// sends it after filling in the token.
        /// </summary>
        public ResetPasswordReq resetPassword { get; set; } = new();

        /// <summary>
        /// Filled from the "Token" query-string key; if the key is absent this stays null, and
        /// Submit's escaping then throws, which the catch turns into an error message.
        /// </summary>
        [Parameter]
        [SupplyParameterFromQuery(Name = "Token")]
        public string Token { get; set; }
        /// <summary>
        /// Its LoginIsEnglish flag decides the dictionary, the text direction and which language
        /// button is shown; the buttons below write back to it.
        /// </summary>
        [Inject]
        public LoginService languageService { get; set; }
        [Inject]
        private IAuthService authService { get; set; }
        public string ErrorMessage { get; set; } = string.Empty;
        public bool EmailSent { get; set; }
        public bool isloading { get; set; }
        public bool passwordsMatch { get; set; }
        public Dictionary<string, string> ChosenDictionary { get; set; }
        /// <summary>
        /// Picks the dictionary once at start; afterwards only the language button handlers change
        /// it.
        /// </summary>
        protected override void OnInitialized()
        {
            ChosenDictionary = languageService.LoginIsEnglish ? english : arabic;
        }
        /// <summary>
        /// The event argument is ignored, so Submit can pass null; the result comes purely from
        /// string equality of the two model properties, so two nulls also count as matching.
        /// </summary>
        public void CheckPasswordsMatch(Microsoft.AspNetCore.Components.ChangeEventArgs e)
        {
            passwordsMatch = resetPassword.Password == resetPassword.ConfirmPassword;
        }
        public async Task Submit()
        {
            try
            {
                // passwordsMatch is recomputed here from both bound model properties, as well as by
                // the confirm box's oninput. A mismatch sends nothing and shows no error.
                CheckPasswordsMatch(null);
                if (passwordsMatch)
                {
                    // The token is percent-escaped and then three escapes are turned back, e.g. "x
                    // y/z=" becomes "x%20y%2Fz%3D" and then "x+y/z="; every other escape, such as
                    // "%2B" for "+", stays encoded.
                    resetPassword.ResetToken = Uri.EscapeDataString(Token).Replace("%20", "+").Replace("%2F", "/").Replace("%3D", "=");
                    // Set before the await so the render Blazor does while the call is pending
                    // shows the spinner in the submit button.
                    isloading = true;
                    await authService.ResetPassword(resetPassword);
                    // Only reached if the call returns without throwing; it switches the form body
                    // to the success message.
                    EmailSent = true;
                    isloading = false;
                }
                
            }
            catch (Exception e)
            {
                // The raw exception text is rendered in the ErrorMsg paragraph; EmailSent stays
                // false, so the fields remain for another try.
                ErrorMessage = e.Message;
                isloading = false;

            }
        }

        /// <summary>
        /// Sequence numbers are fixed literals so the diff engine can match elements between
        /// renders; the two language-button branches use distinct numbers.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "login-form-container");
            builder.AddAttribute(2, "dir", languageService.LoginIsEnglish ? "ltr" : "rtl");
            builder.AddAttribute(3, CssScope);
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "wrapper");
            builder.AddAttribute(6, CssScope);
            builder.AddMarkupContent(7, $"<img class=\"logo\" src=\"/GalneZaLogo/GalnezaLogo.png\" {CssScope}>");
            builder.OpenComponent<EditForm>(8);
            builder.AddAttribute(9, "Model", resetPassword);
            // EditForm calls Submit only after validation passes, so the data-annotation rules run
            // before the password comparison.
            builder.AddAttribute(10, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Submit));
            // The EditContext handed to the fragment is unused; the content is rebuilt from the
            // component's own fields on every render.
            builder.AddAttribute(11, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder => BuildFormContent(formBuilder)));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Emits either the success message or the full input form, depending on EmailSent.
        /// </summary>
        private void BuildFormContent(RenderTreeBuilder builder)
        {
            // Supplies data-annotation validation to the enclosing EditForm; the ValidationMessage
            // components below read its results.
            builder.OpenComponent<DataAnnotationsValidator>(12);
            builder.CloseComponent();
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "login-form");
            builder.AddAttribute(16, CssScope);
            if (EmailSent)
            {
                builder.OpenElement(17, "div");
                builder.AddAttribute(18, "class", "message");
                builder.AddAttribute(19, CssScope);
                // Every lookup uses a literal key present in both dictionaries; a key missing from
                // either would throw during render.
                builder.AddContent(20, ChosenDictionary["Password has been changed"]);
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(21, "h3");
                builder.AddAttribute(22, "style", "color:darkblue");
                builder.AddAttribute(23, CssScope);
                builder.AddContent(24, ChosenDictionary["Please enter your new password"]);
                builder.CloseElement();
                builder.AddMarkupContent(25, $"<br {CssScope}>");

                builder.OpenElement(26, "div");
                builder.AddAttribute(27, "class", "input-box");
                builder.AddAttribute(28, "style", "margin-top: 25px;");
                builder.AddAttribute(29, CssScope);
                builder.OpenElement(30, "h5");
                builder.AddAttribute(31, CssScope);
                builder.AddContent(32, ChosenDictionary["Password"]);
                builder.CloseElement();
                builder.OpenComponent<SfTextBox>(34);
                builder.AddAttribute(35, "Autocomplete", AutoComplete.Off);
                builder.AddAttribute(36, "CssClass", "login-textbox");
                builder.AddAttribute(37, "ValidateOnInput", true);
                builder.AddAttribute(38, "Type", InputType.Password);
                builder.AddAttribute(39, "Placeholder", ChosenDictionary["Password"]);
                builder.AddAttribute(40, "maxlength", "200");
                // Value, ValueChanged and ValueExpression together give two-way binding; the
                // expression also tells validation which model field this box edits.
                builder.AddAttribute(41, "Value", resetPassword.Password);
                builder.AddAttribute(42, "ValueChanged", EventCallback.Factory.Create<string>(this, value => resetPassword.Password = value));
                builder.AddAttribute(43, "ValueExpression", (Expression<Func<string>>)(() => resetPassword.Password));
                builder.CloseComponent();
                // Shows the validation errors attached to the Password field.
                builder.OpenComponent<ValidationMessage<string>>(45);
                builder.AddAttribute(46, "For", (Expression<Func<string>>)(() => resetPassword.Password));
                builder.CloseComponent();
                builder.AddMarkupContent(47, $"<br {CssScope}>");
                builder.CloseElement();

                builder.OpenElement(49, "div");
                builder.AddAttribute(50, "class", "input-box");
                builder.AddAttribute(51, "style", "margin-top: 25px;");
                builder.AddAttribute(52, CssScope);
                builder.OpenElement(53, "h5");
                builder.AddAttribute(54, CssScope);
                builder.AddContent(55, ChosenDictionary["ConfirmPassword"]);
                builder.CloseElement();
                builder.OpenComponent<SfTextBox>(57);
                builder.AddAttribute(58, "Autocomplete", AutoComplete.Off);
                builder.AddAttribute(59, "CssClass", "login-textbox");
                builder.AddAttribute(60, "ValidateOnInput", true);
                builder.AddAttribute(61, "Type", InputType.Password);
                builder.AddAttribute(62, "Placeholder", ChosenDictionary["ConfirmPassword"]);
                builder.AddAttribute(63, "maxlength", "200");
                // Recomputes passwordsMatch on each keystroke in the confirm box, in addition to
                // the recheck in Submit.
                builder.AddAttribute(64, "oninput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, CheckPasswordsMatch));
                builder.AddAttribute(65, "Value", resetPassword.ConfirmPassword);
                builder.AddAttribute(66, "ValueChanged", EventCallback.Factory.Create<string>(this, value => resetPassword.ConfirmPassword = value));
                builder.AddAttribute(67, "ValueExpression", (Expression<Func<string>>)(() => resetPassword.ConfirmPassword));
                builder.CloseComponent();
                builder.OpenComponent<ValidationMessage<string>>(69);
                builder.AddAttribute(70, "For", (Expression<Func<string>>)(() => resetPassword.ConfirmPassword));
                builder.CloseComponent();
                builder.AddMarkupContent(71, $"<br {CssScope}>");
                builder.CloseElement();

                builder.OpenElement(73, "p");
                builder.AddAttribute(74, "class", "ErrorMsg");
                builder.AddAttribute(75, CssScope);
                builder.AddContent(76, ErrorMessage);
                builder.CloseElement();

                builder.OpenElement(78, "div");
                builder.AddAttribute(79, "style", "display: flex; justify-content: space-between; align-items: center; width: 100%;");
                builder.AddAttribute(80, CssScope);
                // Shows the button for the language not in use; clicking sets the shared flag,
                // which also flips dir to rtl or ltr, and swaps the dictionary, and the event
                // callback re-renders the page.
                if (languageService.LoginIsEnglish)
                {
                    builder.OpenComponent<MdButton>(81);
                    builder.AddAttribute(82, "Color", MdButton.Colors.White);
                    builder.AddAttribute(83, "OnClick", EventCallback.Factory.Create(this, () =>
                    {
                        languageService.LoginIsEnglish = false;
                        ChosenDictionary = arabic;
                    }));
                    builder.AddAttribute(84, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddMarkupContent(85, "عربي")));
                    builder.CloseComponent();
                }
                else
                {
                    builder.OpenComponent<MdButton>(86);
                    builder.AddAttribute(87, "Color", MdButton.Colors.White);
                    builder.AddAttribute(88, "OnClick", EventCallback.Factory.Create(this, () =>
                    {
                        languageService.LoginIsEnglish = true;
                        ChosenDictionary = english;
                    }));
                    builder.AddAttribute(89, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(90, "English")));
                    builder.CloseComponent();
                }
                // A submit button inside the EditForm, so clicking it triggers validation and then
                // Submit.
                builder.OpenComponent<Button>(91);
                builder.AddAttribute(92, "isSubmit", true);
                builder.AddAttribute(93, "ChildContent", (RenderFragment)(buttonBuilder =>
                {
                    // While a request is pending the label is replaced by a spinner.
                    if (isloading)
                    {
                        buttonBuilder.OpenComponent<LoadingSpinner>(94);
                        buttonBuilder.CloseComponent();
                        return;
                    }
                    buttonBuilder.OpenElement(95, "span");
                    buttonBuilder.AddAttribute(96, CssScope);
                    buttonBuilder.AddContent(97, ChosenDictionary["Submit"]);
                    buttonBuilder.CloseElement();
                }));
                builder.CloseComponent();
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Keys are the English phrases used as lookup names; both dictionaries must carry the same
        /// five keys.
        /// </summary>
        public Dictionary<string, string> english = new()
        {
            {"Please enter your new password","Please enter your new password" },
            {"Password","Password"},
            {"ConfirmPassword","Confirm Password" },
            {"Submit","Submit" },
            {"Password has been changed","Password has been changed" }
        };
        /// <summary>
        /// Same keys as the English dictionary, with Arabic text for the right-to-left layout.
        /// </summary>
        public Dictionary<string, string> arabic = new()
        {
            {"Please enter your new password","ضع كلمة السر الجديدة" },
            {"Password","كلمة السر"},
            {"ConfirmPassword","تأكيد كلمة السر" },
            {"Submit","ارسل" },
            {"Password has been changed","تم تغيير كلمة السر" }

        };
    }
}
