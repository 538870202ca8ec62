/*
 * Code-behind for a screen-explanation component. On initialization it loads the user's
 * permissions for a fixed key, dictionary 298 and the screen record. It then loads either one
 * explanation (when Customid is nonzero) or every explanation for Screenid. It picks a CSS
 * gradient from the screen's module code, which a positive CallerId overrides, and reads the
 * browser window size through JS interop. Later, open, close and hide only flip flags and set the
 * dialog width and icon colour from that stored state.
 */
using EldeLin.Blazor.Shared;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.RichTextEditor;
using System.Net.Http.Json;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Web;
namespace EldeLin.Blazor.Shared.Components;
[Authorize]
public partial class ScreenExplantionComp
{
    [CascadingParameter] public string ApiAddress { get; set; }
    [Parameter] public int Screenid { get; set; }
    [Parameter] public int CallerId { get; set; }
    [Parameter]
    public bool GeneralTypeOfInformation { get; set; } = true;
    /// <summary>
    /// Any value other than 0 takes the single-explanation path in OnInitializedAsync and leaves
    /// screenExplanationList empty; 0 loads the whole list for Screenid instead.
    /// </summary>
    [Parameter] public int? Customid { get; set; } = 0;
    /// <summary>
    /// Starts true, is set true again on initialization, and only hide clears it.
    /// </summary>
    public bool showbtn = true;
    [Inject] public ScreenExplanationView _ScreenExplanationView { get; set; }

    [Inject]
    public ScreenService _ScreenService { get; set; }
    [CascadingParameter]
    public Error Error { get; set; }

    public List<ScreenExplanationView> screenExplanationList { get; set; } = new List<ScreenExplanationView>();

    public Dictionary<string, string> SEDictionary { get; set; }

    [Inject] public IDictionaryService DictionaryService { get; set; }
    IEnumerable<ScreenExplanationView> screenExplanationView { get; set; }
    public ScreenViewModel Screen { get; set; }
    public ScreenExplanationView Screenexplanation { get; set; }
    public string backgrounds { get; set; } = string.Empty;
    public string iconColor { get; set; } = string.Empty;
    [Inject]
    public IAuthService authService { get; set; }
    [Inject]
    public IJSRuntime JSRuntime { get; set; }
    [Inject]
    private LanguageHelper _languageHelper { get; set; }
    public SfDialog ScreenExp;
    public SfDialog ErrorDialog;
    private MarkupString preview;
    public bool ShowExpDialog;
    public bool sedic;
    #region Display
    public int Height { get; set; }
    public int Width { get; set; }
    /// <summary>
    /// Recomputed by open from the stored Width, so it keeps this default until open runs.
    /// </summary>
    public int DialogueWidth { get; set; } = 60;
    #endregion
    #region rich text editor Size
    int saveInterval { get; set; } = 5000;
    /// <summary>
    /// The rich text editor toolbar built from this list holds only the Preview command.
    /// </summary>
    public List<ToolbarItemModel> Tools = new List<ToolbarItemModel>
    {
        new ToolbarItemModel() { Command = ToolbarCommand.Preview  },
    };
    #endregion
    public Dictionary<string, string> specialPerms { get; set; }
    protected override async Task OnInitializedAsync()
    {
        try
        {
            // The key is a fixed literal, so the result does not depend on Screenid.
            specialPerms = await authService.GetUserScreenPerms("PNSGR");
            SEDictionary = await DictionaryService.GetDictionary(298);
            showbtn = true;
            // Screen must be loaded before the module switch below reads ModuleCode; any failure
            // here skips every later step and goes to the catch.
            Screen = await _ScreenService.GetScreenbyid(Screenid);
            if (Customid != 0)
            {
                // Example: Customid 12 fetches explanation 12 into Screenexplanation only.
                var scexplanation = await _ScreenExplanationView.GetScreenExplanationbyId(Customid.Value);
                Screenexplanation = scexplanation;

            }
            else
            {
                screenExplanationList = (await _ScreenExplanationView.GetAllScreenExplanationByScreen(Screenid)).ToList();

            }
            // A module code not listed here, or a null one, falls to the default gradient.
            switch (Screen.ModuleCode)
            {
                case "ACC":
                    backgrounds = "linear-gradient(to bottom right,#191654, #43c6ac)";
                    break;
                case "INV":
                    backgrounds = "linear-gradient(to bottom right, #1D2671, #f80759)";
                    break;
                case "FA":
                    backgrounds = "linear-gradient(to bottom right, #00352e, #1d5b53)";
                    break;
                case "HR":
                    backgrounds = "linear-gradient(to bottom right, #141E30, #2f4e70)";
                    break;
                case "POS":
                    backgrounds = "linear-gradient(to bottom right, #e63611, #fa6e00)";
                    break;
                case "PUR":
                    backgrounds = "linear-gradient(to bottom right, #1b1b43, #7f39ff)";
                    break;
                case "SAL":
                    backgrounds = "linear-gradient(to bottom right, #5a9646, #aadc82)";
                    break;
                case "ECO":
                    backgrounds = "linear-gradient(to bottom right, #0f0c43, #302b75)";
                    break;
                default:
                    {
                        backgrounds = "linear-gradient(to bottom right, #0c0b0b, #989c93);";
                        break;
                    }
            }
            // Runs after the module switch, so a positive CallerId always replaces the
            // module-based gradient. Example: CallerId 3 gives the same gradient as module "PUR",
            // and CallerId 9 gives the default. A value of 0 or less keeps the module choice.
            if (CallerId > 0)
            {
                switch (CallerId)
                {
                    case 1:
                        backgrounds = "linear-gradient(to bottom right,#191654, #43c6ac)";
                        break;
                    case 2:
                        backgrounds = "linear-gradient(to bottom right, #1D2671, #f80759)";
                        break;
                    case 3:
                        backgrounds = "linear-gradient(to bottom right, #1b1b43, #7f39ff)";
                        break;
                    case 4:
                        backgrounds = "linear-gradient(to bottom right, #141E30, #2f4e70)";
                        break;
                    case 5:
                        backgrounds = "linear-gradient(to bottom right, #e63611, #fa6e00)";
                        break;
                    case 6:
                        backgrounds = "linear-gradient(to bottom right, #00352e, #1d5b53)";
                        break;
                    case 7:
                        backgrounds = "linear-gradient(to bottom right, #5a9646, #aadc82)";
                        break;
                    case 8:
                        backgrounds = "linear-gradient(to bottom right, #0f0c43, #302b75)";
                        break;
                    default:
                        {
                            backgrounds = "linear-gradient(to bottom right, #0c0b0b, #989c93);";
                            break;
                        }
                }

            }
            // Needs a page-level JavaScript function named getWindowDimensions whose result has
            // Width and Height properties to fill WindowDimension. Width is read later by open.
            var dimension = await JSRuntime.InvokeAsync<WindowDimension>("getWindowDimensions");
            Height = dimension.Height;
            Width = dimension.Width;

            // ShowExpDialog is normally still false here, so this yields "darkslategrey" unless
            // open ran first.
            iconColor = ShowExpDialog ? "white" : "darkslategrey";
            // Reached only when every earlier step succeeded, so an exception leaves sedic false.
            sedic = true;
        }
        catch (Exception ex)
        {
            // Failures are handed to the cascaded Error component along with the current
            // right-to-left flag instead of being rethrown.
            await Error.ProcessError(ex, _languageHelper.IsRTL);
        }
    }
    /// <summary>
    /// Target type for the JS interop result in OnInitializedAsync.
    /// </summary>
    public class WindowDimension
    {
        public int Width { get; set; }
        public int Height { get; set; }
    }
    /// <summary>
    /// Example: a stored Width of 420 gives DialogueWidth 100, and 1280 gives 60. If initialization
    /// failed before the window size was read, Width is 0 and the full 100 is used.
    /// </summary>
    public void open()
    {
        ShowExpDialog = true;
        if (Width < 500)
        {
            DialogueWidth = 100;
        }
        else
        {
            DialogueWidth = 60;
        }
        // ShowExpDialog was just set true, so this always yields "white".
        iconColor = ShowExpDialog ? "white" : "darkslategrey";
    }
    /// <summary>
    /// iconColor is not reset here, so it stays "white" after closing.
    /// </summary>
    public void close()
    {
        ShowExpDialog = false;
    }
    public void hide()
    {
        showbtn = false;
    }
    /// <summary>
    /// Component references for two rich text editors.
    /// </summary>
    public SfRichTextEditor RteObj;
    public SfRichTextEditor RteObjAR;
}
