/*
 * Renders the login page as a hand-built render tree: an EditForm bound to a LogInRequestDto,
 * localized labels, a password visibility toggle, a language switch and a spinner dialog. Labels
 * come from ChosenDictionary, which OnInitialized points at the English or Arabic table according
 * to the LoginIsEnglish flag on the injected LoginService. The language buttons flip that flag and
 * the table together. Submitting runs DataAnnotations validation, and only a valid model reaches
 * Log. Log calls IAuthService.Login and then forces a full load of the root page, or on an
 * exception stores the message to show in the form header.
 */
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.Services.Contracts;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Spinner;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Inputs;
using System.Linq.Expressions;

namespace EldeLin.Blazor.Shared.Pages
{
    [Route("/Login")]
    [Layout(typeof(EmptyLayout))]
    public class Login : ComponentBase
    {
        /// <summary>
        /// Added as a value-less attribute to every element built here and also written literally
        /// into the markup strings, so both must change together.
        /// </summary>
        private const string ScopeId = "b-h099r7k4m8";

        /// <summary>
        /// Holds the LoginIsEnglish and LoginIsArabic flags that pick the label table, text
        /// direction and RTL mode of the text boxes.
        /// </summary>
        [Inject] public LoginService LanguageService { get; set; } = null!;

        [Inject] public IAuthService AuthService { get; set; } = null!;
        [Inject] public NavigationManager NavManager { get; set; } = null!;

        public bool IsEnglish { get; set; } = true;
        /// <summary>
        /// The EditForm model; the text boxes write Email and Password straight into it, and Log
        /// sends this same instance.
        /// </summary>
        public LogInRequestDto LogInRequestDto { get; set; } = new();
        /// <summary>
        /// Empty until a login attempt throws; afterwards it holds the exception message and is
        /// used both as a lookup key and as its own fallback in the form header.
        /// </summary>
        public string ErrorMessage { get; set; } = string.Empty;
        public bool ShowSpinnerDialogBox { get; set; }
        public bool IsLoading { get; set; }
        public bool ShowPassword { get; set; }

        /// <summary>
        /// Starts empty and is filled in OnInitialized, so the form must not render before
        /// initialization has run.
        /// </summary>
        public Dictionary<string, string> ChosenDictionary { get; set; }= new();

        /// <summary>
        /// Keys double as English text. BuildFormContent indexes this table and the Arabic one
        /// directly with several keys, and a missing key throws KeyNotFoundException, so both
        /// tables must keep the same key set.
        /// </summary>
        public Dictionary<string, string> English { get; set; } = new Dictionary<string, string>() {
            { "Login", "Login" },
            { "Email/UserName", "Email/UserName" },
            { "Password", "Password" },
            { "Need an account", "Need an account" },
            { "SignUp", "SignUp" },
            { "Forgot Password", "Forgot Password" },
            { "Invalid Email/UserName or Password", "Invalid Email/UserName or Password" },
            { "User has not been approved yet", "User has not been approved yet" },
            { "Email, UserName, or User Id", "Email, UserName, or User Id" },
            { "Email/UserName/User Id", "Email/UserName/User Id" },
            { "Don't have an account", "Don't have an account" },
        };
        /// <summary>
        /// Must carry every key of English. Error texts such as "User has not been approved yet"
        /// are keyed here so that a matching exception message is shown translated.
        /// </summary>
        public Dictionary<string, string> Arabic { get; set; } = new Dictionary<string, string>(){
            { "Login", "تسجيل الدخول" },
            { "Email/UserName", "بريد إلكتروني/أسم المستخدم" },
            { "Password", "كلمة المرور" },
            { "Need an account", "محتاج الى حساب" },
            { "SignUp", "إنشاء حساب جديد" },
            { "Forgot Password", "نسيت كلمة المرور" },
            { "Invalid Email/UserName or Password", "البريد الإلكتروني/اسم المستخدم أو كلمة المرور ليسة صحيحة" },
            { "User has not been approved yet", "لم تتم الموافقة على المستخدم بعد" },
            { "Don't have an account", "ليس لديك حساب" },
            { "Email, UserName, or User Id", "البريد الإلكتروني أو اسم المستخدم أو معرف المستخدم" },
            { "Email/UserName/User Id", "البريد الإلكتروني / اسم المستخدم / معرف المستخدم" },
        };

        protected override void OnInitialized()
        {
            // The language is read once at initialization; after that only the switch buttons
            // change ChosenDictionary.
            ChosenDictionary = LanguageService.LoginIsEnglish ? English : Arabic;
        }

        public async Task Log()
        {
            try
            {
                // IsLoading is cleared again on both paths, after navigation or after an error.
                IsLoading = true;
                await AuthService.Login(LogInRequestDto);
                // forceLoad true makes the browser load the base URI afresh instead of routing on
                // the client, so the app starts again after a successful login.
                NavManager.NavigateTo("", true);
                IsLoading = false;
            }
            catch (Exception ex)
            {
                // Any failure from Login ends here. For example, a message "Invalid Email/UserName
                // or Password" is shown in Arabic when the Arabic table is chosen, and an
                // unmatched message is shown as is.
                ErrorMessage = ex.Message;
                IsLoading = false;
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed literals so the renderer can match frames between
            // renders; each must stay unique and unchanged for its place in the tree.
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "login-form-container");
            builder.AddAttribute(2, ScopeId);
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "wrapper");
            // The whole form flips to right-to-left when the English flag is off.
            builder.AddAttribute(5, "style", "direction: " + (LanguageService.LoginIsEnglish ? "ltr" : "rtl") + ";");
            builder.AddAttribute(6, ScopeId);
            builder.AddMarkupContent(7, "<img class=\"logo\" src=\"/GalneZaLogo/GalnezaLogo.png\" b-h099r7k4m8>\n\n        ");

            builder.OpenComponent<EditForm>(8);
            builder.AddAttribute(9, "Model", LogInRequestDto);
            // EditForm calls Log only after validation of the model succeeds; an invalid submit
            // shows ValidationMessage output and sends nothing.
            builder.AddAttribute(10, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Log));
            // The EditContext argument is ignored; the child content is rebuilt by
            // BuildFormContent each time the form renders, so it always reads the current model
            // and dictionary.
            builder.AddAttribute(11, "ChildContent", (RenderFragment<EditContext>)(context => form => BuildFormContent(form)));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            // Numbering jumps to 118 because frames 12 to 117 belong to the form content built in
            // BuildFormContent.
            builder.AddMarkupContent(118, "\n\n");

            builder.OpenComponent<SpinnerDialogBox>(119);
            builder.AddAttribute(120, "ShowSpinner", ShowSpinnerDialogBox);
            // Paired with ShowSpinner to give two-way binding, so a close from inside the dialog
            // is written back to ShowSpinnerDialogBox.
            builder.AddAttribute(121, "ShowSpinnerChanged", EventCallback.Factory.Create<bool>(this, value => { ShowSpinnerDialogBox = value; }));
            builder.CloseComponent();

            builder.AddMarkupContent(122, "\n\n\n");
            // Inline style block that carries the same scope attribute as the elements. The
            // white-button selector names a different scope attribute.
            builder.AddMarkupContent(123, "<style b-h099r7k4m8>\n    span.e-input-group.e-control-container.e-control-wrapper {\n        height: 35px;\n        border-width: 2px;\n    }\n\n    input.e-input, .e-input-group input, .e-input-group.e-control-wrapper input, .e-input-group input.e-input, .e-input-group.e-control-wrapper input.e-input {\n        height: 35px !important;\n    }\n\n    .button.white-button[b-npkn8vaxkq] {\n        background-color: transparent;\n        color: white;\n    }\n\n    .validation-message {\n        color: gold;\n        text-align: left;\n        font-size: 1.5rem;\n        margin: 6px 0;\n    }\n</style>");
        }

        private void BuildFormContent(RenderTreeBuilder form)
        {
            // Enables data-annotation validation on LogInRequestDto for this EditForm; the rules
            // live on the model's properties.
            form.OpenComponent<DataAnnotationsValidator>(12);
            form.CloseComponent();
            form.AddMarkupContent(13, "\n\n            ");

            form.OpenElement(14, "h1");
            form.AddAttribute(15, ScopeId);
            form.AddContent(16, ChosenDictionary["Login"]);
            form.CloseElement();
            form.AddMarkupContent(17, "\n            ");

            form.OpenElement(18, "h6");
            form.AddAttribute(19, ScopeId);
            // Looks up ErrorMessage as a key and falls back to the message itself, so an empty
            // ErrorMessage renders an empty header.
            form.AddContent(20, CollectionExtensions.GetValueOrDefault<string, string>(ChosenDictionary, ErrorMessage, ErrorMessage));
            form.CloseElement();
            form.AddMarkupContent(21, "\n\n            ");

            // Login name
            form.OpenElement(22, "div");
            form.AddAttribute(23, "class", "input-box");
            form.AddAttribute(24, "style", "margin-top: 25px;");
            form.AddAttribute(25, ScopeId);
            form.OpenElement(26, "h5");
            form.AddAttribute(27, ScopeId);
            form.AddContent(28, DictionaryExtension.GetValueOrDefault(ChosenDictionary, "Email, UserName, or User Id"));
            form.CloseElement();
            form.AddMarkupContent(29, "\n                ");
            form.OpenComponent<SfTextBox>(30);
            form.AddAttribute(31, "Autocomplete", AutoComplete.Off);
            form.AddAttribute(32, "CssClass", "login-textbox");
            // Validation runs on each keystroke for this field, while the password field validates
            // on the text box's default trigger.
            form.AddAttribute(33, "ValidateOnInput", true);
            form.AddAttribute(34, "EnableRtl", LanguageService.LoginIsArabic);
            form.AddAttribute(35, "Type", InputType.Text);
            form.AddAttribute(36, "Placeholder", DictionaryExtension.GetValueOrDefault(ChosenDictionary, "Email/UserName/User Id"));
            form.AddAttribute(37, "maxlength", "200");
            // Value, ValueChanged and ValueExpression together give two-way binding; the
            // expression also ties the text box to the EditContext field that validation checks.
            form.AddAttribute(38, "Value", LogInRequestDto.Email);
            form.AddAttribute(39, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { LogInRequestDto.Email = value; }));
            form.AddAttribute(40, "ValueExpression", (Expression<Func<string>>)(() => LogInRequestDto.Email));
            form.CloseComponent();
            form.AddMarkupContent(41, "\n                ");
            form.OpenComponent<ValidationMessage<string>>(42);
            // Uses the same expression as ValueExpression so that messages for the Email field
            // appear here.
            form.AddAttribute(43, "For", (Expression<Func<string>>)(() => LogInRequestDto.Email));
            form.CloseComponent();
            form.CloseElement();
            form.AddMarkupContent(44, "\n\n            ");

            // Password
            form.OpenElement(45, "div");
            form.AddAttribute(46, "class", "input-box");
            form.AddAttribute(47, "style", "margin-top: 25px; margin-bottom: 30px;");
            form.AddAttribute(48, ScopeId);
            form.OpenElement(49, "h5");
            form.AddAttribute(50, ScopeId);
            // Uses the key itself as fallback, so a missing "Password" entry still shows English
            // text.
            form.AddContent(51, CollectionExtensions.GetValueOrDefault<string, string>(ChosenDictionary, "Password", "Password"));
            form.CloseElement();
            form.AddMarkupContent(52, "\n\n                ");
            form.OpenElement(53, "div");
            form.AddAttribute(54, "class", "d-flex");
            form.AddAttribute(55, ScopeId);
            form.OpenComponent<SfTextBox>(56);
            form.AddAttribute(57, "Autocomplete", AutoComplete.Off);
            form.AddAttribute(58, "CssClass", "login-textbox");
            form.AddAttribute(59, "EnableRtl", LanguageService.LoginIsArabic);
            // Switching between Text and Password input is how the eye button reveals or hides the
            // entered password.
            form.AddAttribute(60, "Type", ShowPassword ? InputType.Text : InputType.Password);
            form.AddAttribute(61, "Placeholder", DictionaryExtension.GetValueOrDefault(ChosenDictionary, "Password"));
            form.AddAttribute(62, "maxlength", "200");
            form.AddAttribute(63, "Value", LogInRequestDto.Password);
            form.AddAttribute(64, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { LogInRequestDto.Password = value; }));
            form.AddAttribute(65, "ValueExpression", (Expression<Func<string>>)(() => LogInRequestDto.Password));
            form.CloseComponent();
            form.AddMarkupContent(66, "\n\n                    ");
            form.OpenElement(67, "button");
            // type="button" keeps this toggle from submitting the form, which is the default for a
            // button inside a form.
            form.AddAttribute(68, "type", "button");
            form.AddAttribute(69, "class", "more-options");
            // The callback is created with this component as receiver, so the component re-renders
            // after the flip and the input type and icon update.
            form.AddAttribute(70, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { ShowPassword = !ShowPassword; }));
            form.AddAttribute(71, ScopeId);
            form.OpenElement(72, "i");
            // The icon shows the action available next: eye-slash while the password is visible,
            // eye while it is hidden.
            form.AddAttribute(73, "class", "fa-solid " + (ShowPassword ? "fa-eye-slash" : "fa-eye"));
            form.AddAttribute(74, "style", "color: white;");
            form.AddAttribute(75, ScopeId);
            form.CloseElement();
            form.CloseElement();
            form.CloseElement();
            form.AddMarkupContent(76, "\n\n                ");
            form.OpenComponent<ValidationMessage<string>>(77);
            form.AddAttribute(78, "For", (Expression<Func<string>>)(() => LogInRequestDto.Password));
            form.CloseComponent();
            form.CloseElement();
            form.AddMarkupContent(79, "\n\n            ");

            // Language switch and password recovery
            form.OpenElement(80, "div");
            form.AddAttribute(81, "class", "remember-forgot");
            form.AddAttribute(82, ScopeId);
            // Shows the button for the other language. Each branch uses its own sequence numbers,
            // so a switch replaces the button instead of updating it.
            if (LanguageService.LoginIsEnglish)
            {
                form.OpenComponent<MdButton>(83);
                form.AddAttribute(84, "Color", MdButton.Colors.NavyWhite);
                form.AddAttribute(85, "OnClick", EventCallback.Factory.Create(this, () =>
                {
                    // Flag and table are changed together; changing only the flag would flip
                    // direction and the punctuation while the labels kept the old language.
                    LanguageService.LoginIsEnglish = false;
                    ChosenDictionary = Arabic;
                }));
                form.AddAttribute(86, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(87, "عربي")));
                form.CloseComponent();
            }
            else
            {
                form.OpenComponent<MdButton>(88);
                form.AddAttribute(89, "Color", MdButton.Colors.NavyWhite);
                form.AddAttribute(90, "OnClick", EventCallback.Factory.Create(this, () =>
                {
                    LanguageService.LoginIsEnglish = true;
                    ChosenDictionary = English;
                }));
                form.AddAttribute(91, "ChildContent", (RenderFragment)(content => content.AddContent(92, "English")));
                form.CloseComponent();
            }
            form.OpenElement(93, "a");
            // Relative link, resolved against the document base URI.
            form.AddAttribute(94, "href", "ForgotPassword");
            form.AddAttribute(95, ScopeId);
            form.AddContent(96, ChosenDictionary["Forgot Password"]);
            // Appends the Latin or the Arabic question mark to match the chosen language.
            form.AddContent(97, LanguageService.LoginIsEnglish ? "?" : "؟");
            form.CloseElement();
            form.CloseElement();
            form.AddMarkupContent(98, "\n\n            ");

            form.OpenElement(99, "button");
            // This submit button starts validation and, on success, Log through OnValidSubmit.
            form.AddAttribute(100, "type", "submit");
            form.AddAttribute(101, "class", "btn");
            form.AddAttribute(102, ScopeId);
            form.AddContent(103, ChosenDictionary["Login"]);
            form.CloseElement();
            form.AddMarkupContent(104, "\n\n            ");

            // Registration link
            form.OpenElement(105, "div");
            form.AddAttribute(106, "class", "register-link");
            form.AddAttribute(107, ScopeId);
            form.OpenElement(108, "p");
            form.AddAttribute(109, ScopeId);
            form.AddContent(110, ChosenDictionary["Don't have an account"]);
            form.AddContent(111, " ");
            form.AddContent(112, LanguageService.LoginIsEnglish ? "?" : "؟");
            form.AddContent(113, " ");
            form.OpenElement(114, "a");
            // Absolute path as written here; the target route must use this exact spelling.
            form.AddAttribute(115, "href", "/Registeration");
            form.AddAttribute(116, ScopeId);
            form.AddContent(117, ChosenDictionary["SignUp"]);
            form.CloseElement();
            form.CloseElement();
            form.CloseElement();
        }
    }
}
