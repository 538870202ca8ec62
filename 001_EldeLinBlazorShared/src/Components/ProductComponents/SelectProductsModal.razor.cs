/*
 * Drives a product-picker dialog whose grid searches products through a server search endpoint.
 * Opening the dialog loads translated labels and can narrow the search URL to a product type. The
 * filter fields are turned into a grid query of AND-combined conditions. A chosen product is
 * handed to the parent through ValidateProduct. The parent's verdict comes back through
 * ValidationResultDisplay, which either closes the dialog or shows the failed-conditions message.
 */
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;

using Syncfusion.Blazor.Data;

using static EldeLin.Blazor.Shared.helper.DictionaryExtension;

namespace EldeLin.Blazor.Shared.Components.ProductComponents;
public partial class SelectProductsModal {
    [Parameter]
    public EventCallback<ProductForSearch> ValidateProduct { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }
    [Parameter] public RenderFragment? ConfirmationDialogContent { get; set; }
    [Parameter] public bool AllowDisabledProducts { get; set; } = false;

    [Inject] public IDictionaryService DictionarySrv { get; set; }
    public string TranslateTxt(string Txt) => PDictionary.GetValueOrDefault(Txt);


    public bool DialogOpened { get; set; } = false;
    public bool ConditionsNotMeet { get; set; } = false;
    public bool ConfirmationDialog { get; set; } = false;

    /// <summary>
    /// When a type is given, AdaptorUrl is rewritten with that type. When it is omitted, the URL
    /// keeps whatever value it last had, including a type set by an earlier call.
    /// </summary>
    public async Task OpenDialog(byte? type = null) {
        if (type.HasValue) {
            AdaptorUrl = $"api/Helper/SearchProductV2?type={type}&ShowStock=true";
        }
            // The dictionary is reloaded on every open, before DialogOpened is set, so labels are
            // ready when the dialog renders.
            PDictionary = await DictionarySrv.GetDictionary(262);
        DialogOpened = true;
        // Going through InvokeAsync lets callers outside the component's render context trigger
        // the re-render.
        await InvokeAsync(StateHasChanged);
    }
    /// <summary>
    /// Resetting all three flags means the next open starts without a stale validation or
    /// confirmation panel.
    /// </summary>
    public void CloseDialog() {
        ConditionsNotMeet = false;
        DialogOpened = false;
        ConfirmationDialog = false;

    }
    public void CloseVaildationResult() {
        ConditionsNotMeet = false;
    }
    public Dictionary<string, string> PDictionary { get; set; } = new Dictionary<string, string>();
    public List<ProductForSearch> ProductsList { get; set; } = new List<ProductForSearch>();
    public ProductFilterColumns productFilterColumns { get; set; } = new ProductFilterColumns();
    public Query GridQuery { get; set; } = new Query();
    public string AdaptorUrl { get; set; } = "api/Helper/SearchProductV2?ShowStock=true";
    /// <summary>
    /// A new Query instance is assigned each time, so the grid bound to GridQuery sees a changed
    /// value on render.
    /// </summary>
    public void FilterProductsList() {
        GridQuery = FilterBuilder();
        StateHasChanged();
    }

    /// <summary>
    /// Only null fields are skipped, so an empty string still adds a "contains" condition. Text
    /// fields match by substring and the two ids by equality. For example, a name "ab" and category
    /// 3 give ProductName contains "ab" AND CategoryId equal 3.
    /// </summary>
    public Query FilterBuilder() {
        var filterData = new WhereFilter();
        var filters = new List<WhereFilter>();

        if (productFilterColumns.ProductName != null) {
            filters.Add(new WhereFilter() { Condition = "and", Field = "ProductName", value = productFilterColumns.ProductName, Operator = "contains" });
        }

        if (productFilterColumns.ProductSku != null) {
            filters.Add(new WhereFilter() { Condition = "and", Field = "Sku", value = productFilterColumns.ProductSku, Operator = "contains" });
        }
        if (productFilterColumns.CategoryId != null) {
            filters.Add(new WhereFilter() { Condition = "and", Field = "CategoryId", value = productFilterColumns.CategoryId, Operator = "equal" });
        }
        if (productFilterColumns.SupplierId != null) {
            filters.Add(new WhereFilter() { Condition = "and", Field = "SupplierId", value = productFilterColumns.SupplierId, Operator = "equal" });
        }
        if (productFilterColumns.ProductBarcode != null) {
            filters.Add(new WhereFilter() { Condition = "and", Field = "Barcode", value = productFilterColumns.ProductBarcode, Operator = "contains" });
        }
        if (productFilterColumns.ProductReference != null) {
            filters.Add(new WhereFilter() {
                Condition = "and",
                Field = "ProductReference",
                value = productFilterColumns.ProductReference,
                Operator = "contains"
            });
        }
        filterData = WhereFilter.And(filters);

        return new Query().Where(filterData);
    }
    /// <summary>
    /// The outcome is not returned here; it arrives through ValidationResultDisplay.
    /// </summary>
    public async Task AddProduct(ProductForSearch product) {
        await ValidateProduct.InvokeAsync(product);

    }
    /// <summary>
    /// True closes the whole dialog. False keeps it open and shows the unmet-conditions message.
    /// </summary>
    public void ValidationResultDisplay(bool result) {
        if (result) {
            CloseDialog();
            return;
        }
        ConditionsNotMeet = true;
    }
    public void OpenConfirmationDialog() {
        ConfirmationDialog = true;
    }
    public void CloseConfirmationDialog() {
        ConfirmationDialog = false;
    }
}
