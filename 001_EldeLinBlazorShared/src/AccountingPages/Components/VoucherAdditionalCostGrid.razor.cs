/*
 * Shows a voucher's additional costs in a paged Syncfusion grid that is built in code rather than
 * in markup. OnParametersSetAsync loads the cost setups and currencies, refreshes the grid if it
 * already exists, then sets Render, so the grid first appears only after that data is loaded. Rows
 * come from a custom data adaptor aimed at the voucher's AdditionalCost endpoint and are keyed by
 * TempKey. The numbering column asks the grid for each row's index after rendering, caches it in
 * _rowCounters and re-renders when a number changes, so numbers appear one render after their
 * rows.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.AccountingPages.Components;

public class VoucherAdditionalCostGrid : ComponentBase
{
    /// <summary>
    /// Its Id becomes part of the data URL. The default instance lets BuildRenderTree form that URL
    /// even when no header is passed.
    /// </summary>
    [Parameter] public BillHeader voucherHeader { get; set; } = new BillHeader();
    [Parameter] public Dictionary<string, string> LangDictionary { get; set; }
    /// <summary>
    /// Set by the reference capture in BuildRenderTree once the grid has rendered. It is null
    /// before then, which is why the refresh and row numbering both check for it.
    /// </summary>
    public SfGrid<AdditionalCostView> AdditionalCostGrid { get; set; }
    [Inject] public LanguageHelper _languageHelper { get; set; }
    public List<AdditionalCostsViewModel> AdditionalCostList { get; set; }
    public IEnumerable<Currencies> currencies { get; set; }
    [Inject] public IAdditionalCostService AdditionalCostService { get; set; }
    [Inject] public ICurrencyService CurrencyService { get; set; }
    /// <summary>
    /// Stays false until OnParametersSetAsync has loaded the lookups, so nothing is rendered that
    /// would reference them too early.
    /// </summary>
    public bool Render { get; set; }
    /// <summary>
    /// Caches each row's displayed number under its TempKey. Nothing here removes entries, so keys
    /// of rows that are no longer shown stay in the cache.
    /// </summary>
    private readonly Dictionary<Guid, double> _rowCounters = new Dictionary<Guid, double>();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Before the first load finishes, nothing is emitted and the grid reference is never
        // captured.
        if (!Render)
        {
            return;
        }

        // The sequence numbers are fixed constants so Blazor's diffing matches the same frames on
        // every render. Each nested fragment starts its own numbering.
        builder.OpenComponent<SfGrid<AdditionalCostView>>(0);
        builder.AddAttribute(1, "AllowPaging", true);
        builder.AddAttribute(2, "EnableRtl", _languageHelper.IsRTL);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(gridContent =>
        {
            gridContent.OpenComponent<GridPageSettings>(4);
            gridContent.AddAttribute(5, "PageSize", 10);
            gridContent.CloseComponent();

            gridContent.OpenComponent<SfDataManager>(6);
            gridContent.AddAttribute(7, "Adaptor", Adaptors.CustomAdaptor);
            gridContent.AddAttribute(8, "ChildContent", (RenderFragment)(managerContent =>
            {
                managerContent.OpenComponent<CustomAdapterV2<AdditionalCostView>>(9);
                // The voucher Id is embedded in the path. For example, Id 42 gives
                // api/AdvancedVoucher/42/AdditionalCost.
                managerContent.AddAttribute(10, "URl", $"api/AdvancedVoucher/{voucherHeader.Id}/AdditionalCost");
                managerContent.CloseComponent();
            }));
            gridContent.CloseComponent();

            gridContent.OpenComponent<GridColumns>(11);
            gridContent.AddAttribute(12, "ChildContent", (RenderFragment)BuildColumns);
            gridContent.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(13, grid => AdditionalCostGrid = (SfGrid<AdditionalCostView>)grid);
        builder.CloseComponent();
    }

    private void BuildColumns(RenderTreeBuilder columns)
    {
        columns.OpenComponent<MdGridColumn>(0);
        columns.AddAttribute(1, "Field", "Id");
        columns.AddAttribute(2, "Visible", false);
        columns.CloseComponent();

        columns.OpenComponent<MdGridColumn>(3);
        // TempKey is the grid's primary key, and GetRowIndexByPrimaryKeyAsync looks rows up by it,
        // so the row counters are keyed by the same Guid.
        columns.AddAttribute(4, "Field", "TempKey");
        columns.AddAttribute(5, "IsPrimaryKey", true);
        columns.AddAttribute(6, "Visible", false);
        columns.CloseComponent();

        columns.OpenComponent<MdGridColumn>(7);
        columns.AddAttribute(8, "HeaderText", "#");
        columns.AddAttribute(9, "TextAlign", TextAlign.Left);
        columns.AddAttribute(10, "AutoFit", true);
        columns.AddAttribute(11, "AllowEditing", false);
        columns.AddAttribute(12, "Width", "55");
        columns.AddAttribute(13, "MinWidth", "55");
        columns.AddAttribute(14, "Template", (RenderFragment<object>)(context => cell =>
        {
            var row = context as AdditionalCostView;
            // Starts the lookup without awaiting it, because a template cannot await. The first
            // render shows an empty span, and the number fills in once the lookup calls
            // StateHasChanged.
            _ = UpdateRowCounterAsync(row.TempKey);
            cell.OpenElement(15, "span");
            if (_rowCounters.TryGetValue(row.TempKey, out var counter))
            {
                cell.AddContent(16, counter);
            }
            cell.CloseElement();
        }));
        columns.CloseComponent();

        columns.OpenComponent<MdGridColumn>(17);
        columns.AddAttribute(18, "Field", "AdditionalCostSetupId");
        columns.AddAttribute(19, "HeaderText", DictionaryExtension.GetValueOrDefault(LangDictionary, "Additional Cost"));
        columns.AddAttribute(20, "Template", (RenderFragment<object>)(context => cell =>
        {
            var detail = context as AdditionalCostView;
            // Resolves the setup name from the preloaded list. If there is no match, or the list
            // is not loaded yet, the cell stays empty.
            var setup = AdditionalCostList?.FirstOrDefault(x => x.Id == detail.AdditionalCostSetupId);
            if (setup != null)
            {
                cell.OpenElement(21, "div");
                cell.AddContent(22, setup.CostsName);
                cell.CloseElement();
            }
        }));
        columns.CloseComponent();

        columns.OpenComponent<MdGridColumn>(23);
        columns.AddAttribute(24, "Field", "CurrencyId");
        columns.AddAttribute(25, "HeaderText", DictionaryExtension.GetValueOrDefault(LangDictionary, "Currency"));
        columns.AddAttribute(26, "Template", (RenderFragment<object>)(context => cell =>
        {
            var row = context as AdditionalCostView;
            // A disabled dropdown used only to show the currency name for CurrencyId, taken from
            // the preloaded currencies.
            cell.OpenComponent<SfDropDownList<byte, Currencies>>(27);
            cell.AddAttribute(28, "ID", "ACostCurrency2");
            cell.AddAttribute(29, "Enabled", false);
            cell.AddAttribute(30, "Value", row.CurrencyId);
            cell.AddAttribute(31, "DataSource", currencies);
            cell.AddAttribute(32, "ChildContent", (RenderFragment)(dropDownContent =>
            {
                dropDownContent.OpenComponent<DropDownListEvents<byte, Currencies>>(33);
                dropDownContent.CloseComponent();

                dropDownContent.OpenComponent<DropDownListFieldSettings>(34);
                dropDownContent.AddAttribute(35, "Text", "CurrencyName");
                dropDownContent.AddAttribute(36, "Value", "Id");
                dropDownContent.CloseComponent();
            }));
            cell.CloseComponent();
        }));
        columns.CloseComponent();

        columns.OpenComponent<MdGridColumn>(37);
        columns.AddAttribute(38, "Field", "CurrencyRate");
        columns.AddAttribute(39, "HeaderText", DictionaryExtension.GetValueOrDefault(LangDictionary, "Rate"));
        columns.CloseComponent();

        columns.OpenComponent<MdGridColumn>(40);
        columns.AddAttribute(41, "Field", "FxAmount");
        columns.AddAttribute(42, "HeaderText", DictionaryExtension.GetValueOrDefault(LangDictionary, "Amount"));
        columns.CloseComponent();

        columns.OpenComponent<MdGridColumn>(43);
        columns.AddAttribute(44, "Field", "NetAmount");
        columns.AddAttribute(45, "HeaderText", DictionaryExtension.GetValueOrDefault(LangDictionary, "Net"));
        columns.AddAttribute(46, "AllowEditing", false);
        columns.CloseComponent();

        columns.OpenComponent<MdGridColumn>(47);
        columns.AddAttribute(48, "HeaderText", DictionaryExtension.GetValueOrDefault(LangDictionary, "Partner"));
        columns.AddAttribute(49, "Field", "PartnerId");
        columns.AddAttribute(50, "Width", "306");
        columns.AddAttribute(51, "Template", (RenderFragment<object>)(context => cell =>
        {
            var detail = context as AdditionalCostView;
            cell.OpenComponent<SearchSuppliers>(52);
            cell.AddAttribute(53, "IsEditing", false);
            cell.AddAttribute(54, "SupplierIdValue", detail.PartnerId);
            // A chosen supplier is written straight into the row object. Nothing in this component
            // saves it.
            cell.AddAttribute(55, "SupplierIdValueChanged",
                EventCallback.Factory.Create<int?>(this, value => detail.PartnerId = value));
            cell.CloseComponent();
        }));
        columns.CloseComponent();
    }

    protected override async Task OnParametersSetAsync()
    {
        // Both lookups are reloaded every time the parameters are set, not just on the first set.
        AdditionalCostList = (await AdditionalCostService.GetAllSetups()).ToList();
        currencies = await CurrencyService.GetCurrencies();
        if (AdditionalCostGrid != null)
        {
            // Refresh is needed only once the grid exists. On the first pass, setting Render below
            // causes it to be drawn.
            await AdditionalCostGrid.Refresh();
        }

        Render = true;
    }

    public async Task<double> GetRowCounter(Guid Id)
    {
        // Converts the grid's zero-based row index to a one-based display number. For example,
        // index 0 gives 1 and index 9 gives 10.
        return await AdditionalCostGrid.GetRowIndexByPrimaryKeyAsync(Id) + 1;
    }

    private async Task UpdateRowCounterAsync(Guid key)
    {
        // The template calls this during a render, so yielding lets that render finish before the
        // grid is queried and StateHasChanged is called.
        await Task.Yield();
        if (AdditionalCostGrid == null)
        {
            return;
        }
        var counter = await GetRowCounter(key);
        // Each re-render runs the template again and starts another lookup. Updating only on a new
        // or changed number lets that cycle stop instead of re-rendering endlessly.
        if (!_rowCounters.TryGetValue(key, out var shown) || shown != counter)
        {
            _rowCounters[key] = counter;
            StateHasChanged();
        }
    }
}
