/*
 * A generic Blazor component that builds its render tree by hand: a Syncfusion grid of document
 * detail lines, a product details dialog and a product history modal. On initialization it builds
 * the toolbar and reads the page size from a policy. On each parameter set it adds, rewrites or
 * removes toolbar buttons with the id "SummaryItems", which show the new cost, the latest landing
 * cost and their difference for the selected row. Context menu clicks open the dialogs, invoke the
 * parent's OnAdd or OnDelete callbacks, delete a row, or copy a cell through JS interop. Parents
 * act on the grid through SfDetailsGrid, SelectedRecords, BatchUpdate and CompleteRow, which all
 * use the grid reference captured during rendering.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductDetails;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Application.Shared;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
/// <summary>
/// DetailType rows are read by reflection: the Product Info and Product History items act only when
/// a row has a nonzero "ProductId" property, and Copy reads the clicked column's field by name.
/// </summary>
public class DetailsGrid<DetailType> : ComponentBase
{
    #region InvGridSettings

    /// <summary>
    /// The class is nested in a generic class, so each closed DetailsGrid&lt;T&gt; has its own copy
    /// of these mutable fields, shared by every grid of that row type. BuildGrid reads them on
    /// every render.
    /// </summary>
    public static class InvGridSettings
    {
        public static bool AllowResizing = true;
        public static bool AllowTextWrap = false;
        public static bool EnablePersistence = true;
        public static bool AllowReordering = true;
        public static bool AllowPaging = true;
        public static bool EnableAdaptiveUI = false;
        public static AdaptiveMode AdaptiveMode = AdaptiveMode.Desktop;
        public static RowDirection RowDirection = RowDirection.Vertical;
    }

    #endregion InvGridSettings

    [Parameter]
    public RenderFragment ChildContent { get; set; } = null!;

    [Parameter]
    public IEnumerable<DetailType> DataSource { get; set; } = new List<DetailType>();

    [Parameter]
    public string ScreenCode { get; set; } = String.Empty;

    /// <summary>
    /// Combined with ScreenCode in GetGridId.
    /// </summary>
    [Parameter]
    public byte DocumentTypeId { get; set; } = default!;

    [Parameter]
    public EventCallback OnAdd { get; set; } = default!;

    [Parameter]
    public EventCallback OnDelete { get; set; } = default!;

    /// <summary>
    /// Used both as the text and as the Id of the last toolbar item that OnInitializedAsync adds.
    /// </summary>
    [Parameter]
    public string Actions { get; set; } = "Actions";

    /// <summary>
    /// When null, OnParametersSet removes every summary button. Otherwise its LatestLandingCost is
    /// shown, with null shown as 0.
    /// </summary>
    [Parameter]
    public StockSummary SelectedRowStockSummary { get; set; } = null!;

    /// <summary>
    /// When it has a value, OnParametersSet shows three summary buttons; when it has none, it shows
    /// only the latest-cost button.
    /// </summary>
    [Parameter]
    public double? NewCost { get; set; }

    /// <summary>
    /// When true, BuildGrid does not pass DataSource to the grid.
    /// </summary>
    [Parameter]
    public bool UseDataManager { get; set; } = false;

    [Inject] public IPolicySetupService PolicyService { get; set; } = null!;

    /// <summary>
    /// The initial instance is never rendered. The reference captured in BuildGrid replaces it once
    /// the grid renders.
    /// </summary>
    public SfGrid<DetailType> SfDetailsGrid { get; set; } = new SfGrid<DetailType>();

    /// <summary>The grid the lines are edited in.</summary>
    public SfGrid<DetailType> Grid => SfDetailsGrid;

    /// <summary>The selected lines with their row index on the current page.</summary>
    public IEnumerable<(int Index, DetailType Data)> SelectedRecords
    {
        get
        {
            // SelectedRowIndexes index into the rows of the current view. For example, selected
            // indexes {0, 2} yield (0, rows[0]) and (2, rows[2]). The pairs are produced lazily
            // when enumerated, from the rows taken when the getter ran.
            var rows = SfDetailsGrid.GetBatchCurrentViewRecords();
            return SfDetailsGrid.SelectedRowIndexes.Select(index => (index, rows[index]));
        }
    }

    /// <summary>
    /// Clears the grid's filter, so that a line is added to all the lines rather than to the ones
    /// the filter shows.
    /// </summary>
    public void ExcepFiltered() => SfDetailsGrid.ClearFiltering();

    /// <summary>Commits the line being edited, with the other pending changes, to the lines.</summary>
    public Task CompleteRow() => SfDetailsGrid.EndEditAsync();

    /// <summary>Commits the pending changes and opens the given field of the selected line for editing.</summary>
    public async Task BatchUpdate(string field)
    {
        // Pending edits are committed first, so that opening another cell does not drop them. Max
        // picks the highest selected index: with {1, 4} selected, row 4 is edited.
        await SfDetailsGrid.EndEditAsync();
        if (SfDetailsGrid.SelectedRowIndexes.Count > 0)
            await SfDetailsGrid.EditCellAsync(SfDetailsGrid.SelectedRowIndexes.Max(), field);
    }

    public Task SelectRow(int index) => SfDetailsGrid.SelectRowAsync(index);
    public ProductMasterDetailsDialog ProductMasterDetailsDialog { get; set; } = null!;

    public ProductHistoryComponentV2<ProductForSearch> ProductHistoryModal { get; set; } = null!;

    [Inject] public IJSRuntime JSRuntime { get; set; } = default!;

    [Inject] public IToastService ToastService { get; set; } = default!;

    [Inject]
    public LanguageHelper languageHelper { get; set; } = default!;

    public bool IsRtl => languageHelper.IsRTL;

    public string LtrRtlTxt(string ltrTxt, string rtlTxt) => IsRtl ? rtlTxt : ltrTxt;

    public List<object> GetContextMenuItems()
    {
        // The menu is rebuilt each time BuildGrid renders, so it matches the selection count at
        // that moment.
        int NumberOfSelectedRows = SfDetailsGrid.SelectedRowIndexes.Count;

        if (NumberOfSelectedRows > 1)
        {
            return MultipleSelectionContextMenuItems(NumberOfSelectedRows);
        }
        else
        {
            return DefaultContextMenuItems();
        }
    }

    /// <summary>
    /// The Ids are the keys that OnContextMenuClick dispatches on.
    /// </summary>
    public List<object> DefaultContextMenuItems()
    {
        var contextMenuItems = new List<object>();

        contextMenuItems.Add(new ContextMenuItemModel()
        {
            Text = LtrRtlTxt("Product Info", "معلومات الصنف"),
            Id = "ProductInfo",
            IconCss = "fa-regular fa-eye"
        });

        contextMenuItems.Add(new ContextMenuItemModel()
        {
            Text = LtrRtlTxt("Product History", "حركة الصنف"),
            Id = "ProductHistory",
            IconCss = "fa-solid fa-clock-rotate-left"
        });

        contextMenuItems.Add(new ContextMenuItemModel()
        {
            Separator = true
        });

        contextMenuItems.Add(new ContextMenuItemModel()
        {
            Text = LtrRtlTxt("Copy", "نسخ"),
            Id = "Copy2",
            IconCss = "e-icons e-copy"
        });

        contextMenuItems.Add(new ContextMenuItemModel()
        {
            Text = LtrRtlTxt("Add", "إضافة"),
            Id = "Add",
            IconCss = "fa-solid fa-circle-plus"

        });

        contextMenuItems.Add(new ContextMenuItemModel()
        {
            Text = LtrRtlTxt("Delete", "حذف"),
            Id = "Delete2",
            IconCss = "e-icons e-delete",
        });

        return contextMenuItems;
    }

    public List<object> MultipleSelectionContextMenuItems(int NumberOfSelectedRows)
    {
        var contextMenuItems = new List<object>();

        // This item has no Id, so clicking it matches no branch in OnContextMenuClick and does
        // nothing; it only shows the count.
        contextMenuItems.Add(new ContextMenuItemModel()
        {
            Text = LtrRtlTxt($"{NumberOfSelectedRows} Products Selected", $"{NumberOfSelectedRows} من الأصناف"),
        });

        contextMenuItems.Add(new ContextMenuItemModel()
        {
            Separator = true,
        });

        // It shares the "Delete2" Id with the single-row Delete item. OnContextMenuClick sees more
        // than one selected row and hands the deletion to OnDelete.
        contextMenuItems.Add(new ContextMenuItemModel()
        {
            Text = LtrRtlTxt("Delete All", "حذف الكل"),
            Id = "Delete2",
            IconCss = "e-icons e-delete",
        });

        return contextMenuItems;
    }

    #region Sales

    protected async override Task OnInitializedAsync()
    {
        // Built here rather than in the field initializer because LtrRtlTxt needs the injected
        // languageHelper. The plain strings are built-in Syncfusion toolbar items.
        ToolbarItems = new List<object>
        {
            new ItemModel(){ PrefixIcon= "fa-regular fa-keyboard", Align=ItemAlign.Right, Id = "ShortCuts", TooltipText=LtrRtlTxt(ShortCutsTooltipText, ShortCutsTooltipTextArab)},
            "Add",
            "Search",
            "ColumnChooser",
        };

        // A null Actions gives an item with empty text and an empty Id.
        ToolbarItems.Add(new ItemModel
        {
            Text = Actions ?? "",
            PrefixIcon = "e-chevron-down",
            Id = Actions ?? ""
        });

        Policy NewInvPolicy = await PolicyService.getSinglePolicyV2(5);
        // A null BatchSize falls back to 10. The value is cast to int when passed to
        // GridPageSettings.
        PageSize = NewInvPolicy.BatchSize ?? 10;
    }

    List<object> ToolbarItems = new List<object>();

    double PageSize { get; set; } = 10;

    string ShortCutsTooltipText = "Keyboard Shortcuts\n\nF9 : Search product\nF10 : Open product details";
    string ShortCutsTooltipTextArab = "اختصارات لوحة المفاتيح\n\nF9 : البحث عن الأصناف\nF10 : فتح معلومات الصنف";

    private string string1() { return LtrRtlTxt("New Cost: ", "التكلفة الجديدة: "); }
    private string string2() { return LtrRtlTxt("Latest cost: ", "آخر سعر توريد: "); }
    private string string3() { return LtrRtlTxt("Difference: ", "الفرق: "); }

    protected override void OnParametersSet()
    {
        // This snapshot is taken before any items are added in this pass, and ExistedSummaryItems
        // is a lazy query over it. Buttons added below are therefore never found again within the
        // same pass. On later passes, existing buttons are matched by their position among the
        // summary items.
        var listOfItemModelObjects = ToolbarItems.OfType<ItemModel>().ToList();
        var ExistedSummaryItems = listOfItemModelObjects.Where(x => x.Id == "SummaryItems");

        // With no stock summary, every summary button is removed, including any left over from
        // earlier parameter sets.
        if (SelectedRowStockSummary is null) ToolbarItems.RemoveAll(x => x is ItemModel item && item.Id == "SummaryItems");
        else
        {
            if (NewCost.HasValue)
            {
                // NewCost
                var NewCostSummaryItems = ExistedSummaryItems.ElementAtOrDefault(0);
                if (NewCostSummaryItems is null)
                {
                    ToolbarItems.Add(new ItemModel { Text = string1() + Math.Round(NewCost ?? 0, 2), Id = "SummaryItems", Align = ItemAlign.Center });
                }
                else { NewCostSummaryItems.Text = string1() + Math.Round(NewCost ?? 0, 2); }

                // NewCost - SelectedRowStockSummary.LatestLandingCost
                var NewCostMinusLastCostSummaryItems = ExistedSummaryItems.ElementAtOrDefault(2);
                if (NewCostMinusLastCostSummaryItems is null)
                {
                    // For example, NewCost 12.5 and LatestLandingCost 10.25 give "Difference:
                    // 2.25". A null LatestLandingCost makes the subtraction null, so 0 is shown.
                    ToolbarItems.Add(new ItemModel { Text = string3() + Math.Round((NewCost - SelectedRowStockSummary?.LatestLandingCost) ?? 0, 2), Id = "SummaryItems", Align = ItemAlign.Center });
                }
                else { NewCostMinusLastCostSummaryItems.Text = string3() + Math.Round((NewCost - SelectedRowStockSummary?.LatestLandingCost) ?? 0, 2); }

                // LatestLandingCost
                var LatestLandingCostSummaryItems = ExistedSummaryItems.ElementAtOrDefault(1);
                if (LatestLandingCostSummaryItems is null)
                {
                    ToolbarItems.Add(new ItemModel { Text = string2() + Math.Round(SelectedRowStockSummary?.LatestLandingCost ?? 0, 2), Id = "SummaryItems", Align = ItemAlign.Center });
                }
                else { LatestLandingCostSummaryItems.Text = string2() + Math.Round(SelectedRowStockSummary?.LatestLandingCost ?? 0, 2); }

            }
            else
            {
                // LatestLandingCost
                var LatestLandingCostSummaryItems = ExistedSummaryItems.ElementAtOrDefault(0);
                // Without a new cost, only the first existing summary button is kept and reused
                // for the latest cost. This drops the extra buttons from an earlier pass that had
                // a NewCost.
                ToolbarItems.RemoveAll(x => x is ItemModel item && item.Id == "SummaryItems" && item != LatestLandingCostSummaryItems);
                if (LatestLandingCostSummaryItems is null)
                {
                    ToolbarItems.Add(new ItemModel { Text = string2() + Math.Round(SelectedRowStockSummary?.LatestLandingCost ?? 0, 2), Id = "SummaryItems", Align = ItemAlign.Center });
                }
                else { LatestLandingCostSummaryItems.Text = string2() + Math.Round(SelectedRowStockSummary?.LatestLandingCost ?? 0, 2); }
            }
        }

        // The toolbar list is mutated in place, so a re-render is requested to show the changed
        // button texts.
        StateHasChanged();
    }

    public bool AllowPaging()
    {
        return true;
    }

    /// <summary>
    /// For example, DocumentTypeId 3 and ScreenCode "SI" give "Grid-3-SI".
    /// </summary>
    public string GetGridId() => $"Grid-{DocumentTypeId}-{ScreenCode}";

    public async Task OnContextMenuClick(Syncfusion.Blazor.Grids.ContextMenuClickEventArgs<DetailType> args)
    {
        if (args.Item.Id == "ProductInfo")
        {
            // Yields null when the row is null or has no ProductId property, and nothing opens. A
            // ProductId of 0 is ignored as well.
            int? ProductId = (int?)args.RowInfo.RowData?.GetType().GetProperty("ProductId")?.GetValue(args.RowInfo.RowData);
            if (ProductId != null && ProductId != 0) { ProductMasterDetailsDialog.Open((int)ProductId); }
        }
        else if (args.Item.Id == "Add")
        {
            await OnAdd.InvokeAsync();
        }
        else if (args.Item.Id == "ProductHistory")
        {
            int? ProductId = (int?)args.RowInfo.RowData?.GetType().GetProperty("ProductId")?.GetValue(args.RowInfo.RowData);
            if (ProductId != null && ProductId != 0) { await ProductHistoryModal.Open(ProductId); }
        }
        else if (args.Item.Id == "Delete2")
        {
            // Multi-row deletion is left to the parent through OnDelete. A single row is deleted
            // by the grid itself, then the grid is refreshed.
            if (SfDetailsGrid.SelectedRowIndexes.Count > 1)
            {
                await OnDelete.InvokeAsync();
            }
            else
            {
                await SfDetailsGrid.DeleteRecordAsync();
                await SfDetailsGrid.Refresh();
            }
        }
        else if (args.Item.Id == "Copy2")
        {
            // Reads the value of the right-clicked column's field from the row. A null value or a
            // missing property copies nothing.
            var colValue = args.RowInfo.RowData?.GetType().GetProperty(args.Column.Field)?.GetValue(args.RowInfo.RowData);

            if (colValue != null)
            {
                try
                {
                    // Calls a page-level JavaScript function named "copyToClipboard". If the call
                    // throws, the exception is swallowed, so no toast is shown.
                    await JSRuntime.InvokeVoidAsync("copyToClipboard", colValue.ToString());
                    ToastService.ShowSuccess(LtrRtlTxt("Copied to clipboard", "تم النسخ"));
                }
                catch (System.Exception)
                {
                    return;
                }
            }
        }
    }

    #endregion Sales

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The two branches use separate region sequence numbers, so switching UseDataManager
        // replaces the grid subtree instead of diffing one grid against the other.
        if (UseDataManager)
        {
            builder.OpenRegion(0);
            BuildGrid(builder, false);
            builder.CloseRegion();
        }
        else
        {
            builder.OpenRegion(1);
            BuildGrid(builder, true);
            builder.CloseRegion();
        }

        builder.OpenComponent<ProductMasterDetailsDialog>(2);
        // Stores the rendered dialog so OnContextMenuClick can call Open on it. The property stays
        // null until the first render.
        builder.AddComponentReferenceCapture(3, dialog => ProductMasterDetailsDialog = (ProductMasterDetailsDialog)dialog);
        builder.CloseComponent();

        builder.OpenComponent<ProductHistoryComponentV2<ProductForSearch>>(4);
        // Re-renders this component when a product is picked in the history modal.
        builder.AddAttribute(5, "OnProductSelected", EventCallback.Factory.Create(this, () => StateHasChanged()));
        builder.AddComponentReferenceCapture(6, modal => ProductHistoryModal = (ProductHistoryComponentV2<ProductForSearch>)modal);
        builder.CloseComponent();

        // GridStyle targets the "SummaryItems" and "ShortCuts" toolbar ids set in
        // OnInitializedAsync and OnParametersSet.
        builder.AddMarkupContent(7, GridStyle);
    }

    private void BuildGrid(RenderTreeBuilder builder, bool bindDataSource)
    {
        builder.OpenComponent<SfGrid<DetailType>>(0);
        if (bindDataSource)
        {
            builder.AddAttribute(1, "DataSource", DataSource);
        }
        builder.AddAttribute(2, "ID", GetGridId() ?? "");
        builder.AddAttribute(3, "Toolbar", ToolbarItems);
        builder.AddAttribute(4, "ShowColumnChooser", true);
        builder.AddAttribute(5, "AllowExcelExport", true);
        builder.AddAttribute(6, "AllowSelection", true);
        builder.AddAttribute(7, "GridLines", GridLine.Horizontal);
        builder.AddAttribute(8, "AllowResizing", InvGridSettings.AllowResizing);
        builder.AddAttribute(9, "AllowTextWrap", InvGridSettings.AllowTextWrap);
        builder.AddAttribute(10, "AllowReordering", InvGridSettings.AllowReordering);
        // Paging is always on here. InvGridSettings.AllowPaging and AllowPaging() are not read.
        builder.AddAttribute(11, "AllowPaging", true);
        builder.AddAttribute(12, "EnableAdaptiveUI", InvGridSettings.EnableAdaptiveUI);
        builder.AddAttribute(13, "AdaptiveUIMode", InvGridSettings.AdaptiveMode);
        builder.AddAttribute(14, "RowRenderingMode", InvGridSettings.RowDirection);
        builder.AddAttribute(15, "ContextMenuItems", GetContextMenuItems());
        // The settings components are emitted before the parent's ChildContent, so they sit
        // alongside whatever the parent renders inside the grid.
        builder.AddAttribute(16, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<GridSelectionSettings>(0);
            content.AddAttribute(1, "PersistSelection", true);
            // With ResetOnRowClick and EnableToggle off, a plain row click replaces the selection,
            // while PersistSelection keeps selections across pages.
            content.AddAttribute(2, "CheckboxMode", CheckboxSelectionType.ResetOnRowClick);
            content.AddAttribute(3, "EnableToggle", false);
            content.AddAttribute(4, "Type", SelectionType.Multiple);
            content.CloseComponent();

            content.OpenComponent<GridPageSettings>(5);
            content.AddAttribute(6, "PageCount", 5);
            content.AddAttribute(7, "PageSize", (int)PageSize);
            content.AddAttribute(8, "PageSizes", new string[] { "5", "10", "20", "50" });
            content.CloseComponent();

            content.OpenComponent<GridKeySettings>(9);
            // The arrow-key moves are set to empty strings, leaving Tab as the only bound key,
            // which moves to the right cell.
            content.AddAttribute(10, "MoveDownCell", "");
            content.AddAttribute(11, "MoveLeftCell", "");
            content.AddAttribute(12, "MoveRightCell", "Tab");
            content.AddAttribute(13, "MoveUpCell", "");
            content.CloseComponent();

            content.AddContent(14, ChildContent);
        }));
        // Captures the rendered grid into SfDetailsGrid. Every grid call in this component goes
        // through this reference.
        builder.AddComponentReferenceCapture(17, grid => SfDetailsGrid = (SfGrid<DetailType>)grid);
        builder.CloseComponent();
    }

    private const string GridStyle = "<style>\n\t#SummaryItems {\n\t\theight: 3px\n\t}\n\n\t\t#SummaryItems > button {\n\t\t\tbackground-color: #dbf0ff;\n\t\t\toutline: 1px solid #0d6efdfa;\n\t\t\tcursor: auto;\n\t\t\tfont-weight: 600;\n\t\t}\n\n\t\t\t#SummaryItems > button > span {\n\t\t\t\tcolor: black;\n\t\t\t}\n\n\t\t\t\t#SummaryItems > button > span:hover {\n\t\t\t\t\tcolor: black;\n\t\t\t\t}\n\n\t#ShortCuts,\n\t#ShortCuts > button {\n\t\tcursor: help;\n\t}\n\n\t\t#ShortCuts > button:hover {\n\t\t\tcolor: unset;\n\t\t}\n\n\t.e-grid .e-rowcell {\n\t\tpadding: 3px 3px;\n\t}\n</style>";
}
