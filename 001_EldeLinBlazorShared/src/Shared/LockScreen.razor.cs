/*
 * Shows a lock icon that opens a modal dialog asking the signed-in user for their password, and
 * sends that password through the auth service to sign in again. OnInitializedAsync reads the
 * cascaded authentication state into User and fills the email from the "unique_name" claim, which
 * the render tree shows as an initial and as bold text. The dialog instance is captured during
 * rendering, so OnScreenLock and Login rely on a render having run first. Translate returns each
 * label as-is for English and otherwise looks it up in Dictionary.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using System.Linq.Expressions;
using System.Security.Claims;

using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Components.inputs;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.Shared
{
	public class LockScreen : ComponentBase
	{
		[CascadingParameter]
		protected Task<AuthenticationState> AuthStat { get; set; }

		[Inject]
		private IAuthService AuthService { get; set; }

		[Inject]
		private NavigationManager NavigationManager { get; set; }

		/// <summary>
		/// Injected; IsRTL sets the password input's direction and LangCode decides whether
		/// Translate looks labels up.
		/// </summary>
		[Inject] private LanguageHelper _languageHelper { get; set; } = new LanguageHelper();
		/// <summary>
		/// Replaced by the reference capture in BuildRenderTree once the dialog renders; ShowAsync
		/// and HideAsync are called through it.
		/// </summary>
		public SfDialog LoginDialog { get; set; } = new SfDialog();
		public ClaimsPrincipal User { get; set; } = new ClaimsPrincipal();
		public LogInRequestDto LoginCredentials { get; set; } = new LogInRequestDto();
		/// <summary>
		/// Holds the message of the last failed Login and is shown in red inside the form.
		/// </summary>
		public string ErrorMessage { get; set; } = string.Empty;

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "icon");
			builder.AddAttribute(2, "tabindex", "1");
			builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnScreenLock));
			builder.AddMarkupContent(4, "<i class=\"fa-solid fa-lock fa-lg\"></i>");
			builder.CloseElement();
			builder.AddMarkupContent(5, "\n\n\n");
			builder.OpenComponent<SfDialog>(6);
			builder.AddAttribute(7, "ID", "LoginDialogCss");
			// Starts hidden; only OnScreenLock opens it.
			builder.AddAttribute(8, "Visible", false);
			builder.AddAttribute(9, "ShowCloseIcon", false);
			// Modal with no close icon, so in this code only Login's HideAsync closes it.
			builder.AddAttribute(10, "IsModal", true);
			builder.AddAttribute(11, "Width", "250");
			builder.AddAttribute(12, "ChildContent", (RenderFragment)(dialogBuilder =>
			{
				dialogBuilder.OpenComponent<DialogTemplates>(13);
				dialogBuilder.AddAttribute(14, "Content", (RenderFragment)(contentBuilder =>
				{
					contentBuilder.OpenComponent<EditForm>(15);
					contentBuilder.AddAttribute(16, "Model", LoginCredentials);
					// Login runs only after the DataAnnotationsValidator below finds
					// LoginCredentials valid.
					contentBuilder.AddAttribute(17, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Login));
					contentBuilder.AddAttribute(18, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
					{
						formBuilder.OpenComponent<DataAnnotationsValidator>(19);
						formBuilder.CloseComponent();
						formBuilder.AddMarkupContent(20, "\n\t\t\t\t\t");
						formBuilder.OpenElement(21, "div");
						formBuilder.AddAttribute(22, "class", "DialogContent");
						formBuilder.OpenElement(23, "div");
						formBuilder.AddAttribute(24, "style", "display: flex;justify-content: center;");
						formBuilder.OpenElement(25, "div");
						formBuilder.AddAttribute(26, "class", "image");
						// Shows the first character of the "unique_name" claim as an avatar, e.g.
						// "admin" shows "a"; with no such claim the null-conditional yields null
						// and nothing is shown.
						formBuilder.AddContent(27, User.Claims.FirstOrDefault(C => C.Type == "unique_name")?.Value.Substring(0, 1));
						formBuilder.CloseElement();
						formBuilder.CloseElement();
						formBuilder.AddMarkupContent(28, "\n\t\t\t\t\t");
						formBuilder.OpenElement(29, "b");
						formBuilder.AddContent(30, LoginCredentials.Email);
						formBuilder.CloseElement();
						formBuilder.AddMarkupContent(31, "\n\t\t\t\t\t<br> <br>\n\t\t\t\t\t");
						formBuilder.OpenComponent<StyledInput2>(32);
						formBuilder.AddAttribute(33, "IsRtl", _languageHelper.IsRTL);
						formBuilder.AddAttribute(34, "Label", Translate("Password"));
						formBuilder.AddAttribute(35, "ValidationFor", (Expression<Func<string>>)(() => LoginCredentials.Password));
						formBuilder.AddAttribute(36, "InputType", "password");
						formBuilder.AddAttribute(37, "Value", LoginCredentials.Password);
						// Writes each typed value straight into LoginCredentials.Password, the
						// same property ValidationFor and ValueExpression point at, so the
						// validated value and its messages match.
						formBuilder.AddAttribute(38, "ValueChanged", EventCallback.Factory.Create<string>(this, value => LoginCredentials.Password = value));
						formBuilder.AddAttribute(39, "ValueExpression", (Expression<Func<string>>)(() => LoginCredentials.Password));
						formBuilder.CloseComponent();
						formBuilder.AddMarkupContent(40, "\n\n\t\t\t\t\t");
						formBuilder.OpenElement(41, "span");
						formBuilder.AddAttribute(42, "style", "color:red;");
						formBuilder.AddContent(43, ErrorMessage);
						formBuilder.CloseElement();
						formBuilder.AddMarkupContent(44, "\n\t\t\t\t\t");
						formBuilder.OpenComponent<Button>(45);
						formBuilder.AddAttribute(46, "isSubmit", true);
						formBuilder.AddAttribute(47, "ChildContent", (RenderFragment)(buttonBuilder =>
						{
							buttonBuilder.AddContent(48, Translate("Login"));
						}));
						formBuilder.CloseComponent();
						formBuilder.CloseElement();
					}));
					contentBuilder.CloseComponent();
				}));
				dialogBuilder.CloseComponent();
			}));
			// Stores the rendered SfDialog so later calls reach the dialog on screen, not the
			// placeholder set in the initializer.
			builder.AddComponentReferenceCapture(49, dialog => LoginDialog = (SfDialog)dialog);
			builder.CloseComponent();
			builder.AddMarkupContent(50, "\n\n\n\n");
			builder.AddMarkupContent(51, "<style>\n\t.DialogContent{\n\t\ttext-align: center;\n\t}\n\n\t.image {\n\t\theight: 4rem;\n\t\taspect-ratio: 1/1;\n\t\tborder-radius: 50%;\n\t\tbackground-color: #191678;\n\t\tcolor: white !important;\n\t\tdisplay: flex;\n\t\talign-items: center;\n\t\tjustify-content: center;\n\t\tfont-size: 1.7rem;\n\t}\n\n\t#LoginDialogCss {\n\t\tcolor: black !important;\n\t}\n\n\t#LoginDialogCss.e-dialog .e-dlg-content {\n\t\tbackground: #CBD8EB;\n\t}\n\n\t.icon {\n\t\tdisplay: grid;\n\t\tplace-items: center;\n\t\tborder-radius: 50%;\n\t\tpadding: 1rem;\n\t\taspect-ratio: 1/1;\n\t\tposition: relative;\n\t}\n\n\t\t.icon:hover {\n\t\t\tbackground-color: slategray;\n\t\t}\n</style>");
		}

		protected override async Task OnInitializedAsync()
		{
			// Waits for the cascaded authentication task; until then User is the empty principal
			// from the initializer.
			User = (await AuthStat).User;

			// Replaces the initial model with a new one; Email falls back to empty when the claim
			// is missing, and Password starts blank.
			LoginCredentials = new LogInRequestDto()
			{
			    Email = User.Claims.FirstOrDefault(C => C.Type == "unique_name")?.Value ?? string.Empty,
			    Password = string.Empty
			};
		}
		/// <summary>
		/// Wired to the icon's onclick; opens the dialog through the captured reference.
		/// </summary>
		public async void OnScreenLock()
		{
			await LoginDialog.ShowAsync();

		}
		/// <summary>
		/// Wired to OnValidSubmit; AuthService.Login is awaited before the dialog closes.
		/// </summary>
		public async void Login()
		{
			try
			{
				await AuthService.Login(LoginCredentials);
				// The dialog hides only when Login completes without throwing; the entered
				// password is then cleared from LoginCredentials.
				await LoginDialog.HideAsync();
				LoginCredentials.Password = string.Empty;
				ErrorMessage = string.Empty;
			}
			catch (System.Exception ex)
			{
				// The callback's automatic re-render runs when the void handler returns at its
				// first await, before this catch, so StateHasChanged is needed to show the
				// message.
				ErrorMessage = ex.Message;
				StateHasChanged();
			}

		}
		public string Translate(string key)
		{
			// Lower-casing makes "EN" count as English too; any other code uses Dictionary, e.g.
			// Translate("Password") then returns that key's entry, and a missing key yields null.
			if (_languageHelper.LangCode.ToLower() == "en")
				return key;
			return Dictionary.GetValueOrDefault(key);
		}
		/// <summary>
		/// Keys are the English labels; this component uses only "Password" and "Login".
		/// </summary>
		public Dictionary<string, string> Dictionary = new()
		{
			{"Login","تسجيل الدخول" },
			{"Email/UserName","بريد إلكتروني/أسم المستخدم" },
			{"Password","كلمة المرور" },
			{"Need an account","محتاج الى حساب" },
			{"SignUp","اشتراك" },
			{"Forgot Password","نسيت الشفرة" },
			{"Invalid Email/UserName or Password","البريد الإلكتروني/اسم المستخدم أو كلمة المرور ليسة صحيحة" },
			{"User has not been approved yet","لم تتم الموافقة على المستخدم بعد" }
		};
	}
}
