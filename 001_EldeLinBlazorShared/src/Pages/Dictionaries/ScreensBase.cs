/*
 * Supplies the state and handlers for the Screens page. It loads screens, modules and screen types
 * on initialization, then saves grid edits through HTTP calls and reports each outcome with a
 * success or error toast. The rendered page stores its grid and dialog references in SfGrid,
 * ClaismGrid and AddClaim, and the handlers rely on those being set before they run.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels;


namespace EldeLin.Blazor.Shared.Pages.Dictionaries;
public partial class ScreensBase : ComponentBase
{


    [Inject]
    private Globals Glob { get; set; }

    public SfGrid<ScreenViewModel> SfGrid { get; set; }


    /// <summary>
    /// These are filled by OnInitializedAsync. ReloadList later replaces screens, while the two
    /// lookup lists feed the foreign-key columns.
    /// </summary>
    public IEnumerable<ScreenViewModel> screens;
    public IEnumerable<ModuleViewModel> screenModules;
    public IEnumerable<ScreenTypeViewModel> screenTypes;

    public SfGrid<ScreenClaimDto> ClaismGrid;


    public AddNewClaim AddClaim { get; set; }

    /// <summary>
    /// The three requests run one after another, each awaited before the next starts.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        screens = await Http.GetJson<ScreenViewModel[]>("api/Fx/Screen");
        screenModules = await Http.GetJson<ModuleViewModel[]>("api/Dictionaries/Module");
        screenTypes = await Http.GetJson<ScreenTypeViewModel[]>("api/Dictionaries/ScreenType");
    }


    /// <summary>
    /// Searches the grid captured during rendering with the text typed so far.
    /// </summary>
    public async void OnInput(Syncfusion.Blazor.Inputs.InputEventArgs arg)
    {
        await SfGrid.SearchAsync(arg.Value);
    }

    /// <summary>
    /// Runs on every cell save: an Add action posts the row, and any other action puts it.
    /// </summary>
    public async Task BeforeBatchAddHandler(CellSaveArgs<ScreenViewModel> Args)
    {
        if (Args.Action == "Add")
        {
            var res = await Http.PostJsonA<ResponseDto>("api/Fx/Screen", Args.RowData);
            if (res.Success)
            {
                // The response data is parsed as an id and written back into the row. For example,
                // Data of 0 shows "Screen already found", while 42 sets Id to 42 and shows "Screen
                // added successfully".
                var id = JsonHelper<int>.DeserializeObject(res.Data.ToString());
                Args.RowData.Id = id;
                Glob.ShowSuccessToast(id == 0 ? "Screen already found" : "Screen added successfully");
                GridEvents.ReloadList(SfGrid, screens);
            }
            else
            {
                Glob.ShowErrorToast(res.Message);
            }
        }
        else
        {
            var res = await Http.PutJsonA<ResponseDto>("api/Fx/Screen", Args.RowData);
            if (res.Success)
            {
                Glob.ShowSuccessToast("Screen successfully updated");
                GridEvents.ReloadList(SfGrid, screens);
            }
            else
            {
                Glob.ShowErrorToast(res.Message);
            }
        }
    }


    /// <summary>
    /// The target screen is set on the dialog before it is shown, so the dialog opens with that
    /// screen's id and code.
    /// </summary>
    protected async Task AddClaimCall(int ScreenId, string ScreenCode)
    {
        AddClaim.SetScreenId(ScreenId, ScreenCode);
        await AddClaim.ShowDialog();
    }

    /// <summary>
    /// Called back by AddNewClaim; replacing screens changes the grid source on the next render.
    /// </summary>
    protected void ReloadList(IEnumerable<ScreenViewModel> ClaimList)
    {
        screens = ClaimList;

    }


    public async Task UpdateClaim(CellSaveArgs<ScreenClaimDto> args)
    {
        var res = await Http.PutJsonA<ResponseDto>("api/Fx/ScreenClaim/UpdateClaim", args.RowData);
        if (res.Success)
        {
            GridEvents.ReloadList(ClaismGrid, screens);
            Glob.ShowSuccessToast("Screen Claim successfully updated");
        }
        else
        {
            Glob.ShowErrorToast(res.Message);
        }
    }


    /// <summary>
    /// The deletion is sent as a PUT carrying the whole claim.
    /// </summary>
    protected async Task Delete(ScreenClaimDto Claim)
    {
        var res = await Http.PutJsonA<ResponseDto>("api/Fx/ScreenClaim/DeleteClaim", Claim);

        if (res.Success)
        {
            GridEvents.ReloadList(ClaismGrid, screens);
            Glob.ShowSuccessToast("Screen Claim successfully deleted");
        }
        else
        {
            Glob.ShowErrorToast(res.Message);
        }
    }
}
