/*
 * Renders a sign-up form by building its render tree by hand. Three text inputs and a password
 * input bind to one RegistrationRequestDto, and every label comes from one of two dictionaries.
 * OnInitialized picks the dictionary from the LoginIsEnglish flag on the injected LoginService.
 * BuildRenderTree wraps BuildForm in an EditForm whose valid submit runs Submit, and BuildForm
 * calls BuildTextBox or BuildPasswordBox for each field. Submit sends the DTO through
 * IAuthService: a failed response's message goes to ErrorMessage for the form to show, and success
 * moves to the thank-you page. The language buttons write the flag back to the service as well as
 * swapping ChosenDictionary.
 */
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.Contracts;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Inputs;
using System.Linq.Expressions;

namespace EldeLin.Blazor.Shared.Pages
{
    [Layout(typeof(EldeLin.Blazor.Shared.Shared.EmptyLayout))]
    [Route("/Registeration")]
    public class Register : ComponentBase
    {
        [Inject] public NavigationManager navigation { get; set; }
        [Inject] public IAuthService AuthService { get; set; }
        [Inject] public ICompanyService companyService { get; set; }

        /// <summary>
        /// Its LoginIsEnglish flag sets the text direction, the textboxes' RTL mode, the question
        /// mark glyph and which language button appears.
        /// </summary>
        [Inject] public LoginService LanguageService { get; set; }

        /// <summary>
        /// Each input's Value, ValueChanged and ValueExpression read or write this object's
        /// properties, and this same object is passed to AuthService.Register.
        /// </summary>
        public RegistrationRequestDto registrationRequestDto { get; set; } = new RegistrationRequestDto();


        public bool IsLoading { get; set; } = true;
        /// <summary>
        /// BuildForm also uses this value as a dictionary key and falls back to the raw text. A
        /// server message of exactly "Email" would therefore show the translated label, and any
        /// other message shows unchanged.
        /// </summary>
        public string ErrorMessage { get; set; } = string.Empty;
        /// <summary>
        /// Toggled by the eye button next to the password; it switches the input type and the icon
        /// together.
        /// </summary>
        public bool ShowPassword { get; set; }
        public Dictionary<string, string> ChosenDictionary { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Runs once before the first render; the english and arabic field initializers have
        /// already run, so both dictionaries exist here.
        /// </summary>
        protected override void OnInitialized()
        {

            ChosenDictionary = LanguageService.LoginIsEnglish ? english : arabic;
        }

        /// <summary>
        /// Runs only through OnValidSubmit, so the data annotation checks have already passed. The
        /// EventCallback re-renders the component once this method finishes, which is how a new
        /// ErrorMessage appears. An exception only resets IsLoading and leaves ErrorMessage as it
        /// was.
        /// </summary>
        public async Task Submit()
        {
            try
            {
                IsLoading = true;
                var response = await AuthService.Register(registrationRequestDto);
                // Cleared before the success check, so the failure return and the navigation both
                // leave it false.
                IsLoading = false;

                if (!response.IsSuccessfull)
                {
                    ErrorMessage = response.Message;
                    return;
                }

                // The navigation stays client-side (forceLoad false) and adds a history entry
                // (replace false), so Back returns to this form. The thank-you page shows only
                // to an address that names this page.
                navigation.NavigateTo("/ThankYou?from=Registeration", false,false);

            }
            catch (Exception ex)
            {
                IsLoading = false;
                return;
            }

        }

        #region layout
        /// <summary>
        /// Each sequence number is a fixed literal, so the diff can match frames between renders;
        /// numbers must stay constant and unique within this method. BuildForm has its own
        /// numbering because it renders inside EditForm's ChildContent fragment.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "login-form-container");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "wrapper");
            builder.AddAttribute(4, "style", "direction: " + (LanguageService.LoginIsEnglish ? "ltr" : "rtl") + ";");
            builder.AddMarkupContent(5, "<img class=\"logo\" src=\"/GalneZaLogo/GalnezaLogo.png\">");

            builder.OpenComponent<EditForm>(6);
            builder.AddAttribute(7, "Model", registrationRequestDto);
            // The EditContext argument is dropped; Submit reads registrationRequestDto directly.
            builder.AddAttribute(8, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Func<Task>(Submit)));
            // The context parameter is ignored, and BuildForm reruns on each EditForm render, so
            // it always reads the current dictionary and flag.
            builder.AddAttribute(9, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder => BuildForm(formBuilder)));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();

            // The style block is emitted after the section on every render; its rules act on the
            // whole page while it is in the DOM.
            builder.AddMarkupContent(10, PageStyle);
        }

        /// <summary>
        /// The DataAnnotationsValidator must sit inside the EditForm to attach to its cascaded
        /// EditContext. Regions 5–8 give each helper call its own sequence scope, so the literals
        /// 0–17 in BuildTextBox do not collide across its three calls.
        /// </summary>
        private void BuildForm(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();

            builder.OpenElement(1, "h1");
            // The indexer throws if a key is missing. SignUp, Forgot Password, Submit, Already
            // have an account and LogIn appear in both dictionaries.
            builder.AddContent(2, ChosenDictionary["SignUp"]);
            builder.CloseElement();

            builder.OpenElement(3, "h6");
            // With an empty ErrorMessage, GetValueOrDefault("", "") finds no "" key and returns
            // "", so the h6 renders empty.
            builder.AddContent(4, ChosenDictionary.GetValueOrDefault(ErrorMessage, ErrorMessage));
            builder.CloseElement();

            builder.OpenRegion(5);
            BuildTextBox(builder, "User Name", InputType.Text, registrationRequestDto.UserName,
                value => registrationRequestDto.UserName = value, () => registrationRequestDto.UserName);
            builder.CloseRegion();

            builder.OpenRegion(6);
            BuildTextBox(builder, "Contact No", InputType.Text, registrationRequestDto.ContactNo,
                value => registrationRequestDto.ContactNo = value, () => registrationRequestDto.ContactNo);
            builder.CloseRegion();

            builder.OpenRegion(7);
            BuildTextBox(builder, "Email", InputType.Email, registrationRequestDto.Email,
                value => registrationRequestDto.Email = value, () => registrationRequestDto.Email);
            builder.CloseRegion();

            builder.OpenRegion(8);
            BuildPasswordBox(builder);
            builder.CloseRegion();

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "remember-forgot");

            builder.OpenElement(11, "a");
            builder.AddAttribute(12, "href", "ForgotPassword");
            builder.AddContent(13, ChosenDictionary["Forgot Password"]);
            // The Arabic question mark is used when the page is right-to-left.
            builder.AddContent(14, LanguageService.LoginIsEnglish ? "?" : "؟");
            builder.CloseElement();

            // Only the button for the other language renders. Its click sets both the service flag
            // and ChosenDictionary, and the re-render that follows updates direction, RTL mode and
            // texts at once. The two branches use different sequence numbers (15–18 and 19–22), so
            // the diff treats them as distinct frames.
            if (LanguageService.LoginIsEnglish)
            {
                builder.OpenComponent<MdButton>(15);
                builder.AddAttribute(16, "Color", MdButton.Colors.NavyWhite);
                builder.AddAttribute(17, "OnClick", EventCallback.Factory.Create(this, () => { LanguageService.LoginIsEnglish = false; ChosenDictionary = arabic; }));
                builder.AddAttribute(18, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(0, "عربي")));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<MdButton>(19);
                builder.AddAttribute(20, "Color", MdButton.Colors.NavyWhite);
                builder.AddAttribute(21, "OnClick", EventCallback.Factory.Create(this, () => { LanguageService.LoginIsEnglish = true; ChosenDictionary = english; }));
                builder.AddAttribute(22, "ChildContent", (RenderFragment)(content => content.AddContent(0, "English")));
                builder.CloseComponent();
            }
            builder.CloseElement();

            builder.OpenElement(23, "button");
            builder.AddAttribute(24, "type", "submit");
            builder.AddAttribute(25, "class", "btn");
            builder.AddContent(26, ChosenDictionary["Submit"]);
            builder.CloseElement();

            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", "register-link");
            builder.OpenElement(29, "p");
            builder.AddContent(30, ChosenDictionary["Already have an account"]);
            builder.AddContent(31, LanguageService.LoginIsEnglish ? "?" : "؟");
            builder.AddContent(32, " ");
            builder.OpenElement(33, "a");
            builder.AddAttribute(34, "href", "Login");
            builder.AddContent(35, ChosenDictionary["LogIn"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The key serves as both the label lookup and the placeholder lookup, and a missing key
        /// yields null, giving an empty label. The Value, ValueChanged and ValueExpression trio
        /// forms the two-way binding. The same expression passed to ValidationMessage's For shows
        /// only this field's errors.
        /// </summary>
        private void BuildTextBox(RenderTreeBuilder builder, string key, InputType type, string value,
            Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "input-box");
            builder.AddAttribute(2, "style", "margin-top: 25px;");

            builder.OpenElement(3, "h5");
            builder.AddContent(4, ChosenDictionary.GetValueOrDefault(key));
            builder.CloseElement();

            builder.OpenComponent<SfTextBox>(5);
            builder.AddAttribute(6, "Autocomplete", AutoComplete.Off);
            builder.AddAttribute(7, "CssClass", "login-textbox");
            // The password box leaves this attribute out.
            builder.AddAttribute(8, "ValidateOnInput", true);
            builder.AddAttribute(9, "EnableRtl", !LanguageService.LoginIsEnglish);
            builder.AddAttribute(10, "Type", type);
            builder.AddAttribute(11, "Placeholder", ChosenDictionary.GetValueOrDefault(key));
            builder.AddAttribute(12, "maxlength", "100");
            builder.AddAttribute(13, "Value", value);
            builder.AddAttribute(14, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddAttribute(15, "ValueExpression", valueExpression);
            builder.CloseComponent();

            builder.OpenComponent<ValidationMessage<string>>(16);
            builder.AddAttribute(17, "For", valueExpression);
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// Mirrors BuildTextBox inline because the input type depends on ShowPassword and a toggle
        /// button sits beside it. The "Password" fallback keeps the English word if the key is
        /// missing.
        /// </summary>
        private void BuildPasswordBox(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "input-box");
            builder.AddAttribute(2, "style", "margin-top: 25px; margin-bottom: 25px;");

            builder.OpenElement(3, "h5");
            builder.AddContent(4, ChosenDictionary.GetValueOrDefault("Password", "Password"));
            builder.CloseElement();

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "d-flex");

            builder.OpenComponent<SfTextBox>(7);
            builder.AddAttribute(8, "Autocomplete", AutoComplete.Off);
            builder.AddAttribute(9, "CssClass", "login-textbox");
            builder.AddAttribute(10, "EnableRtl", !LanguageService.LoginIsEnglish);
            builder.AddAttribute(11, "Type", ShowPassword ? InputType.Text : InputType.Password);
            builder.AddAttribute(12, "Placeholder", ChosenDictionary.GetValueOrDefault("Password", "Password"));
            builder.AddAttribute(13, "maxlength", "200");
            builder.AddAttribute(14, "Value", registrationRequestDto.Password);
            builder.AddAttribute(15, "ValueChanged", EventCallback.Factory.Create<string>(this, value => registrationRequestDto.Password = value));
            builder.AddAttribute(16, "ValueExpression", (Expression<Func<string>>)(() => registrationRequestDto.Password));
            builder.CloseComponent();

            builder.OpenElement(17, "button");
            // type="button" keeps this click from submitting the enclosing EditForm.
            builder.AddAttribute(18, "type", "button");
            builder.AddAttribute(19, "class", "more-options");
            // Flipping the flag re-renders the component, switching the input between Text and
            // Password and the icon between eye-slash and eye.
            builder.AddAttribute(20, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowPassword = !ShowPassword));
            builder.OpenElement(21, "i");
            builder.AddAttribute(22, "class", "fa-solid " + (ShowPassword ? "fa-eye-slash" : "fa-eye"));
            builder.AddAttribute(23, "style", "color: white;");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();

            builder.OpenComponent<ValidationMessage<string>>(24);
            builder.AddAttribute(25, "For", (Expression<Func<string>>)(() => registrationRequestDto.Password));
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// Among these rules, validation messages are gold and left-aligned whatever the page
        /// direction.
        /// </summary>
        private const string PageStyle = @"<style>
    span.e-input-group.e-control-container.e-control-wrapper {
        height: 35px;
        border-width: 2px;
    }

    input.e-input, .e-input-group input, .e-input-group.e-control-wrapper input, .e-input-group input.e-input, .e-input-group.e-control-wrapper input.e-input {
        height: 35px !important;
    }

    .button.white-button[b-npkn8vaxkq] {
        background-color: transparent;
        color: white;
    }

    .validation-message {
        color: gold;
        text-align: left;
        font-size: 1.5rem;
        margin: 6px 0;
    }
</style>";
        #endregion

        #region languages
        /// <summary>
        /// Keys are the lookup names used by BuildForm, the helpers and ErrorMessage, and values
        /// are the display text. A language switch swaps the whole dictionary, so a key missing
        /// from one dictionary makes the indexer lookups throw after switching to it.
        /// </summary>
        public Dictionary<string, string> english = new Dictionary<string, string>()
        {
            // Titles

           { "SignUp", "SignUp" },
           { "User Name", "User Name" },
           { "Contact No", "Contact No" },
           { "Email", "Email" },
           { "Password", "Password" },
           { "Login", "Login" },
           { "Select Company", "Select Company" },  
           { "Select Location", "Select Company" }, 
           { "Select Department", "Select Department" }, 
           { "Change Language", "Change Language" },  
           { "Forgot Password", "Forgot Password" },
           { "Already have an account", "Already have an account" },
           { "LogIn", "LogIn" },
           { "Submit", "Submit" },
        };

        /// <summary>
        /// The key set matches english, with the display text in Arabic.
        /// </summary>
        public Dictionary<string, string> arabic = new Dictionary<string, string>()
        {
           // Titles
           { "SignUp", "إنشاء حساب جديد" },
           { "User Name", "اسم المستخدم" },
           { "Contact No", "رقم الاتصال" },
           { "Login", "تسجيل الدخول" },
           { "Email", "بريد إلكتروني" },
           { "Password", "كلمة المرور" },
           { "Select Company", "حدد شركة" },
           { "Select Location", "اختر موقعا" },
           { "Select Department", "حدد القسم" },
           { "Change Language", "تغيير اللغة" },
           { "Forgot Password", "نسيت كلمة المرور" },
           { "LogIn", "تسجيل الدخول" },
           { "Already have an account", "لديك حساب بالفعل" },
            { "Submit", "إرسال" },

        };

        #endregion
    }
}
