/*
 * Shows one voucher's additional costs in a paged, resizable Syncfusion grid whose data comes
 * through a custom adaptor pointed at a route built from VoucherHeaderId. The grid instance is
 * captured into SfGrid after the first render. OnParametersSetAsync uses it to refresh the rows
 * whenever the parent sets parameters again. Each row shows the cost name and its net amount,
 * rounded to that row's decimal places, plus its currency.
 */
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Notifications;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;

namespace EldeLin.Blazor.Shared.AccountingPages.Components;

public class VoucherAddCostGrid : ComponentBase
{
    [Parameter] public int VoucherHeaderId { get; set; }
    [Parameter] public Dictionary<string, string> LangDictionary { get; set; }

    /// <summary>
    /// Null until the first render completes and the reference capture runs, so every use must
    /// check for null.
    /// </summary>
    public SfGrid<AdditionalCostDetailDto> SfGrid { get; set; }

    /// <summary>
    /// Skipped on the first pass because no grid exists yet; later parameter sets refresh it so
    /// rows reload for the current voucher.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        if (SfGrid != null)
        {
            await SfGrid.Refresh();
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SfGrid<AdditionalCostDetailDto>>(0);
        builder.AddAttribute(1, "AllowResizing", true);
        builder.AddAttribute(2, "AllowPaging", true);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<GridPageSettings>(4);
            grid.AddAttribute(5, "PageSize", 10);
            grid.CloseComponent();

            grid.OpenComponent<SfDataManager>(7);
            grid.AddAttribute(8, "Adaptor", Adaptors.CustomAdaptor);
            grid.AddAttribute(9, "ChildContent", (RenderFragment)(dataManager =>
            {
                dataManager.OpenComponent<CustomAdapterV2<AdditionalCostDetailDto>>(10);
                // The id is put into the route on each render, e.g. VoucherHeaderId 57 gives
                // api/AdvancedVoucher/57/AdditionalCostDetails.
                dataManager.AddAttribute(11, "URl", $"api/AdvancedVoucher/{VoucherHeaderId}/AdditionalCostDetails");
                dataManager.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<GridColumns>(13);
            grid.AddAttribute(14, "ChildContent", (RenderFragment)(columns =>
            {
                columns.OpenComponent<GridColumn>(15);
                columns.AddAttribute(16, "Field", "AdditionalCostHeaderName");
                columns.AddAttribute(17, "HeaderText", "Add.Cost");
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(19);
                columns.AddAttribute(20, "Field", "NetAmount");
                columns.AddAttribute(21, "HeaderText", "Amount");
                columns.AddAttribute(22, "Template", (RenderFragment<object>)(context => cell =>
                {
                    var detail = context as AdditionalCostDetailDto;
                    cell.OpenElement(23, "span");
                    // Rounds to the row's own DecimalPlaces, e.g. 12.3456 with 2 gives 12.35, then
                    // a space and the currency name are appended.
                    cell.AddContent(24, Math.Round(detail.NetAmount, detail.DecimalPlaces));
                    cell.AddContent(25, " ");
                    cell.AddContent(26, detail.CurrencyName);
                    cell.CloseElement();
                }));
                columns.CloseComponent();
            }));
            grid.CloseComponent();
        }));
        // Stores the rendered grid instance so OnParametersSetAsync can refresh it.
        builder.AddComponentReferenceCapture(27, value => SfGrid = (SfGrid<AdditionalCostDetailDto>)value);
        builder.CloseComponent();
    }
}
