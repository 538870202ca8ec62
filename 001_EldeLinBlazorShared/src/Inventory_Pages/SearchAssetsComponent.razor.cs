/*
 * Wraps the Assets list in a modal dialog of 1368 by 835 and reports the asset the user
 * double-clicks through OnProductSelected before closing. Open makes the dialog appear and starts
 * SearchHandler, which fills SearchedProducts from api/Helper/SearchAssets using AssetCode and
 * AssetName; SearchTypeChanged clears those search fields. Visibility lives only in Show, which
 * Open, Close and the dialog's close icon set.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;

using EldeLin.Blazor.Shared.AccountingPages.Products;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.Accounting;

namespace EldeLin.Blazor.Shared.Inventory_Pages;

public class SearchAssetsComponent : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // The dialog is left out while hidden; its close icon sets Show back to false through the
        // VisibleChanged binding. Show has no change callback.
        if (Show)
        {
            __builder.OpenComponent<SfDialog>(0);
            __builder.AddAttribute(1, "EnableResize", true);
            __builder.AddAttribute(2, "AllowDragging", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder.AddAttribute(3, "Width", "1368");
            __builder.AddAttribute(4, "Height", "835");
            __builder.AddAttribute(5, "IsModal", true);
            __builder.AddAttribute(6, "ShowCloseIcon", true);
            __builder.AddAttribute(7, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<DialogTemplates>(8);
                __builder2.AddAttribute(9, "Header", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.AddContent(10, " Assets Search ");
                }));
                __builder2.AddAttribute(11, "Content", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<Assets>(12);
                    __builder3.AddAttribute(13, "ShowHeader", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    // ShowHeader false asks Assets to leave out its header, since the dialog's
                    // Header already reads Assets Search. Selection happens on a double-click, not
                    // a single click.
                    __builder3.AddAttribute(14, "OnRecordDoubleClick", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<AssetMasterListView>>(EventCallback.Factory.Create<AssetMasterListView>(this, OnRecordClicked)));
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
            }));
            __builder.AddAttribute(15, "Visible", (object)Show);
            __builder.AddAttribute(16, "VisibleChanged", (object)EventCallback.Factory.Create<bool>(this, (bool visible) => Show = visible));
            __builder.CloseComponent();
        }
    }

    [Inject] public HttpClientHelper httpClientHelper { get; set; }
    [Parameter] public EventCallback<AssetMasterListView> OnProductSelected { get; set; }

    [Parameter] public RenderFragment Table { get; set; }

    [CascadingParameter] public string ApiAddress { get; set; }
    public IEnumerable<AssetMasterView> SearchedProducts { get; set; }
    public SfGrid<AssetMasterView> Grid { get; set; }
    public List<AssetMasterView> ProductDto { get; set; }
    public bool Show { get; set; }

    public int SearchType { get; set; }
    public string? AssetCode { get; set; }
    public int? productId { get; set; }
    public string? AssetName { get; set; }
    public string? productReference { get; set; }
    public string? productName { get; set; }
    public string? supplierCode { get; set; }


    public async Task SearchHandler()
    {
        // A null field interpolates as an empty parameter: for example, AssetCode A1 and AssetName
        // null give AssetCode=A1&AssetName=.
        SearchedProducts = await httpClientHelper.Get<IEnumerable<AssetMasterView>>($"api/Helper/SearchAssets?AssetCode={AssetCode}&AssetName={AssetName}", true);
    }
    public void OnRecordClicked(AssetMasterListView args)
    {
        // The callback is started but not awaited, so Close runs at once. Because OnRecordClicked
        // is invoked through an EventCallback bound to this component, the dialog disappears on
        // the re-render that follows.
        OnProductSelected.InvokeAsync(args);
        Close();
    }
    public void Open()
    {
        // SearchedProducts is cleared first and SearchHandler is not awaited, so the dialog
        // appears at once and SearchedProducts stays null until the request completes.
        // StateHasChanged is needed because Open may be called from outside this component's own
        // events, where no re-render would follow by itself.
        SearchedProducts = null;
        SearchHandler();
        Show = true;
        StateHasChanged();
    }
    public void Close()
    {
        Show = false;
    }
    public void SearchTypeChanged(ChangeArgs<int> args)
    {
        // The new search type in args is not read. Every field is reset: the text fields to empty
        // strings rather than null, and productId to null.
        AssetCode = "";
        AssetName = "";
        productReference = "";
        productName = "";
        supplierCode = "";
        productId = null;
    }
}
