/*
 * Sets the layout's text direction from the current culture when the component starts, then loads
 * the screens the user may view for ModuleName, the active company's simple-layout flag and the
 * browser window size. The rtl property reads languageHelper.IsRTL instead, so it does not depend
 * on Direction.
 */
using System.Globalization;
using Blazored.LocalStorage;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.Contracts;
using Microsoft.JSInterop;
using Syncfusion.Blazor;

namespace EldeLin.Blazor.Shared.Components.Layouts;

public partial class LayoutTemplate
{
	[Parameter] public string MainMenuColor { get; set; }
	[Parameter] public string ModuleName { get; set; }
	[Parameter] public string DropDownLink { get; set; }
	[Parameter] public RenderFragment MainMenu { get; set; }
	[Parameter] public RenderFragment SideBar { get; set; }
	[Parameter] public byte SideBarId { get; set; }
	[Parameter] public bool ShowNotifications { get; set; }
	[Inject]
	public SyncfusionBlazorService SyncfusionService { get; set; }
	[Parameter] public RenderFragment Body { get; set; }
	[Inject] public LanguageHelper languageHelper { get; set; }
	[Inject] public ILocalStorageService localStorage { get; set; }
	[Inject] public ModuleSideBarService moduleSideBarService { get; set; }
    [Inject] public IAuthService authService { get; set; }
    [Inject] public SharedAuthService sharedAuthService { get; set; }
    [Inject] private IJSRuntime JSRuntime { get; set; }

    public string PrevModuleName { get; set; }
	public bool ShowSimpleLayout { get; set; }
	public string? Direction { get; set; } = "ltr";
	/// <summary>
	/// Gives "rtl" when languageHelper reports a right-to-left language and an empty string
	/// otherwise.
	/// </summary>
	public string rtl
	{
		get
		{
			if (!languageHelper.IsRTL)
			{
				return "";
			}
			else
				return "rtl";
		}
	}
	public Dictionary<string, string>? Screens { get; set; }
	public int Height { get; set; }
	public int Width { get; set; }

    protected override void OnInitialized()
    {
        // This is a substring test on the culture name, so "ar-EG" or plain "ar" selects
        // right-to-left, as does any other name containing those letters.
        if (CultureInfo.CurrentCulture.Name.Contains("ar"))
        {
			SyncfusionService.EnableRtl(true);
            Direction = "rtl";
        }
        else
        {
            SyncfusionService.EnableRtl(false);
            Direction = "ltr";
        }

    }

    protected async override Task OnInitializedAsync()
    {
        try
        {
            // The screen lookup is started but not awaited yet, so it can overlap with the company
            // lookup; Screens is set only after both have finished.
            Task<Dictionary<string, string>> SC = authService.GetViewableModuleScreen(ModuleName);

            ShowSimpleLayout = (await sharedAuthService.GetActiveUserCompany()).ShowSimpleLayout;

            Screens = await SC;

            // Calls the browser function getWindowDimensions and maps its result onto
            // WindowDimension by the Width and Height names.
            WindowDimension dimensions = await JSRuntime.InvokeAsync<WindowDimension>("getWindowDimensions");
            Height = dimensions.Height;
            Width = dimensions.Width;
        }
        catch (Exception ex)
        {
            // Any failure in the loading steps surfaces as a plain Exception whose message has the
            // original message appended.
            throw new Exception("an internal error occured please refresh" + ex.Message);
        }
    }

	/// <summary>
	/// Holds the shape of the getWindowDimensions result.
	/// </summary>
	public class WindowDimension
	{
		public int Width { get; set; }
		public int Height { get; set; }
	}
}
