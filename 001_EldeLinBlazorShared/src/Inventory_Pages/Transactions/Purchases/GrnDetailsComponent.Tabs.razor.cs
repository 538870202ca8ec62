/*
 * Builds the tab strip that sits below a goods-received header, straight onto Blazor's render
 * tree. A Syncfusion tab holds up to three tabs: line details, additional costs and services.
 * Which tabs appear depends on Header.DocumentTypeId and on ServicesOnly. The details tab holds a
 * tooltip with actions for the selected lines and the DetailsGrid bound to Header.StockDetails.
 * Grid, tooltip and tab events are routed back to handlers on this component or its base. Fields
 * such as ActionTooltip, GridComp, DetailsGrid and ActionTooltipIsOpened are set here by reference
 * captures and callbacks, and other handlers read them later.
 */
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Microsoft.AspNetCore.Components.Routing;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
using Syncfusion.Blazor.Navigations;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Application.Shared;
using Microsoft.AspNetCore.Components.Web;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;

public partial class GrnDetailsComponent : GrnDetailsBase
{
    /// <summary>
    /// Entry point for the tab area. Each level of nesting is its own method and is passed on as a
    /// RenderFragment, so each level renders on its own builder.
    /// </summary>
    private void RenderDetailsTabs(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3)
    {
        // The integer passed with each Open/Add call is a render-tree sequence number. Blazor
        // diffs renders by these numbers, so each must stay a fixed literal, unique within its
        // fragment and unchanged between renders.
        __builder3.OpenComponent<global::Syncfusion.Blazor.Navigations.SfTab>(383);
        __builder3.AddAttribute(384, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(RenderTabItems));
        __builder3.CloseComponent();
    }
    /// <summary>
    /// Wraps the tab list in Syncfusion's TabItems container, which the SfTab expects as its child
    /// content.
    /// </summary>
    private void RenderTabItems(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder4)
    {
        __builder4.OpenComponent<global::Syncfusion.Blazor.Navigations.TabItems>(385);
        __builder4.AddAttribute(386, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(RenderTabItemList));
        __builder4.CloseComponent();
    }
    /// <summary>
    /// Adds the tabs in a fixed order: details, then additional costs, then services. It then
    /// registers the tab events and the animation settings, so the conditional tabs only ever add
    /// to the end of the list.
    /// </summary>
    private void RenderTabItemList(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5)
    {
        __builder5.OpenComponent<global::Syncfusion.Blazor.Navigations.TabItem>(387);
        // The details tab stays in the tab list but is hidden when ServicesOnly is true. The tab
        // positions of the other tabs therefore do not move.
        __builder5.AddAttribute(388, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Boolean>(!ServicesOnly));
        __builder5.AddAttribute(389, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment)(RenderDetailsTabHeader));
        __builder5.AddAttribute(400, "ContentTemplate", (Microsoft.AspNetCore.Components.RenderFragment)(RenderDetailsTabContent));
        __builder5.CloseComponent();
        // The additional-costs tab is rendered only when DocumentTypeId equals 3. For any other
        // value it is left out of the tree entirely, not just hidden.
        if (Header.DocumentTypeId == 3)
        {
            __builder5.OpenComponent<global::Syncfusion.Blazor.Navigations.TabItem>(945);
            // The tab cannot be opened until the header has a supplier. IsNullOrDefault on
            // SupplierId keeps it disabled while the supplier is unset or default.
            __builder5.AddAttribute(946, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Boolean>(global::EldeLin.Application.Shared.Extensions.SystemClassesExtensions.IsNullOrDefault(Header.SupplierId)));
            __builder5.AddAttribute(947, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment)(BuildAdditionalCostTitle));
            __builder5.AddAttribute(958, "ContentTemplate", (Microsoft.AspNetCore.Components.RenderFragment)(BuildAdditionalCostsContent));
            __builder5.CloseComponent();
        }
        // The services tab is rendered when DocumentTypeId is 3 or 27. A type-3 document therefore
        // gets all three tabs, and a type-27 document gets details and services.
        if (Header.DocumentTypeId == 3 || Header.DocumentTypeId == 27)
        {
            __builder5.OpenComponent<global::Syncfusion.Blazor.Navigations.TabItem>(966);
            __builder5.AddAttribute(967, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment)(BuildServicesTitle));
            __builder5.AddAttribute(978, "ContentTemplate", (Microsoft.AspNetCore.Components.RenderFragment)(RenderExtraTabContent));
            __builder5.CloseComponent();
        }
        // TabSwitchEvent takes no arguments, so the SelectingEventArgs are dropped. The handler
        // runs each time the user starts switching tabs, with no access to which tab is targeted.
        __builder5.OpenComponent<global::Syncfusion.Blazor.Navigations.TabEvents>(991);
        __builder5.AddAttribute(992, "Selecting", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Syncfusion.Blazor.Navigations.SelectingEventArgs>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Syncfusion.Blazor.Navigations.SelectingEventArgs>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<System.Threading.Tasks.Task>>(TabSwitchEvent))));
        __builder5.CloseComponent();
        __builder5.AddMarkupContent(993, "\n\n                        ");
        // The slide animation for tab changes is supplied by TabSlideTemplate rather than defined
        // inline.
        __builder5.OpenComponent<global::Syncfusion.Blazor.Navigations.TabAnimationSettings>(994);
        __builder5.AddAttribute(995, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(TabSlideTemplate));
        __builder5.CloseComponent();
    }
    /// <summary>
    /// Tab header for the line details: a translated caption followed by a badge with the current
    /// row count.
    /// </summary>
    private void RenderDetailsTabHeader(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6)
    {
        __builder6.OpenElement(390, "div");
        __builder6.AddAttribute(391, "class", "d-flex gap-2");
        __builder6.OpenElement(392, "span");
        __builder6.AddContent(393, TranslateTxt("Details"));
        __builder6.CloseElement();
        __builder6.AddMarkupContent(394, "\n                                    ");
        __builder6.OpenElement(395, "span");
        __builder6.AddAttribute(396, "title", "Total of rows");
        __builder6.AddAttribute(397, "class", "badge text-white bg-primary");
        __builder6.AddAttribute(398, "style", "padding-left: .6em;padding-left:.6em;border-radius: 10rem;margin: 1px;");
        // Count() is evaluated on every render of the header. After each re-render of this
        // component, the badge follows adds, deletes and imports in StockDetails. With five detail
        // lines the badge reads 5.
        __builder6.AddContent(399, Header.StockDetails.Count());
        __builder6.CloseElement();
        __builder6.CloseElement();
    }
    /// <summary>
    /// Content of the details tab: the actions tooltip, a hint line, and the details grid with its
    /// settings, events and columns.
    /// </summary>
    private void RenderDetailsTabContent(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6)
    {
        __builder6.OpenComponent<global::Syncfusion.Blazor.Popups.SfTooltip>(401);
        __builder6.AddAttribute(402, "ID", "Tooltip");
        // The tooltip attaches to the element whose id is "#" plus the translated word "Actions".
        // The same translated string is passed to the grid as its Actions parameter, so both sides
        // must keep using TranslateTxt("Actions") for the target to be found.
        __builder6.AddAttribute(403, "Target", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>("#" + TranslateTxt("Actions")));
        __builder6.AddAttribute(404, "OpensOn", "Click");
        __builder6.AddAttribute(405, "Position", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Syncfusion.Blazor.Popups.Position>(global::Syncfusion.Blazor.Popups.Position.TopLeft));
        __builder6.AddAttribute(406, "IsSticky", true);
        // Opened and Closed keep ActionTooltipIsOpened in step with the popup's real state. Other
        // code can then check whether the actions panel is showing.
        __builder6.AddAttribute(407, "Opened", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Syncfusion.Blazor.Popups.TooltipEventArgs>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Syncfusion.Blazor.Popups.TooltipEventArgs>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Action>(() => ActionTooltipIsOpened = true))));
        __builder6.AddAttribute(408, "Closed", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Syncfusion.Blazor.Popups.TooltipEventArgs>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Syncfusion.Blazor.Popups.TooltipEventArgs>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Action>(() => ActionTooltipIsOpened = false))));
        __builder6.AddAttribute(409, "ContentTemplate", (Microsoft.AspNetCore.Components.RenderFragment)(RenderActionTooltipContent));
        // Stores the tooltip instance in ActionTooltip on each render, so methods outside this
        // fragment can control the popup.
        __builder6.AddComponentReferenceCapture(445, (__value) => {
ActionTooltip = (global::Syncfusion.Blazor.Popups.SfTooltip)__value;
}
);
        __builder6.CloseComponent();
        __builder6.AddMarkupContent(446, "\n\n                                ");
        __builder6.OpenElement(447, "b");
        __builder6.AddAttribute(448, "class", "d-flex justify-content-end gap-1");
        __builder6.AddMarkupContent(449, "<i class=\"fa-solid fa-mouse-pointer\"></i> ");
        __builder6.AddContent(450, TranslateTxt("Right-Click on a Line for More Actions"));
        __builder6.CloseElement();
        __builder6.AddMarkupContent(451, "\n\n                                ");
        // The details grid is closed over GrnDetail. Header.StockDetails is passed as the live
        // collection, so rows added or removed in StockDetails show up on the next render.
        __builder6.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.DetailsGrid<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.GrnDetail>>(452);
        __builder6.AddAttribute(453, "DataSource", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.GrnDetail>>(Header.StockDetails));
        __builder6.AddAttribute(454, "ScreenCode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>(ScreenCode));
        __builder6.AddAttribute(455, "DocumentTypeId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Byte>(DocumentTypeId));
        __builder6.AddAttribute(456, "Actions", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>(TranslateTxt("Actions")));
        // OnAdd is wired to AddNewDetail. The grid only raises the request, and building the new
        // line is left to this component.
        __builder6.AddAttribute(457, "OnAdd", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<System.Threading.Tasks.Task>>(AddNewDetail))));
        // The grid's delete request and the red Delete button inside the tooltip both call
        // DeleteSelectedRecords. The two paths behave the same.
        __builder6.AddAttribute(458, "OnDelete", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<System.Threading.Tasks.Task>>(() => DeleteSelectedRecords()))));
        // SelectedRowStockSummary is passed on each render. Its current value is whatever the
        // row-selection handlers last set.
        __builder6.AddAttribute(459, "SelectedRowStockSummary", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EldeLin.Application.Shared.StockSummary>(SelectedRowStockSummary));
        // NewCost comes from PODetailToEdit.Cost and may be null, since the parameter is a
        // nullable double.
        __builder6.AddAttribute(460, "NewCost", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Double>>(PODetailToEdit.Cost));
        __builder6.AddAttribute(461, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(RenderDetailsGridContent));
        // SetGridComp receives the DetailsGrid instance once it exists. The context-menu click
        // handler below relies on GridComp being available by the time a menu item is chosen.
        __builder6.AddComponentReferenceCapture(944, SetGridComp);
        __builder6.CloseComponent();
    }
    /// <summary>
    /// Body of the actions tooltip. It shows how many lines are selected, offers an Excel export, a
    /// confirmed delete and, on editable documents, an Excel import.
    /// </summary>
    private void RenderActionTooltipContent(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder7)
    {
        __builder7.OpenElement(410, "div");
        var detailsGrid = DetailsGrid;
        // DetailsGrid is null until the grid has rendered and been captured. The count falls back
        // to 0 then, so the export block below stays hidden and nothing is dereferenced.
        var selectedRowsCount = detailsGrid is null ? 0 : detailsGrid.SelectedRecords.Count();
        __builder7.OpenElement(411, "h4");
        __builder7.AddAttribute(412, "class", "m-1 p-1");
        __builder7.AddAttribute(413, "style", "color:black");
        __builder7.AddContent(414, TranslateTxt("Selected lines:"));
        __builder7.AddContent(415, " ");
        __builder7.AddContent(416, selectedRowsCount);
        __builder7.CloseElement();
        // Export is offered only for a saved document with at least one selected line. With isNew
        // false and 3 lines selected it shows; with isNew true, or with 0 lines selected, it is
        // left out.
        if (!isNew && selectedRowsCount != 0)
        {
            __builder7.AddMarkupContent(417, "<br>\n                                                ");
            __builder7.OpenElement(418, "div");
            __builder7.AddAttribute(419, "class", "m-2 row d-flex justify-content-center");
            __builder7.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.ExcelExport<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.GrnDetail>>(420);
            // The export URL is built from Header.Id, which is why the block is limited to
            // documents that are not new.
            __builder7.AddAttribute(421, "URL", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>($"api/Grn/V2/HeaderExport/{Header.Id}"));
            __builder7.AddAttribute(422, "FileName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>(getExportFileName()));
            // GetActiveGrid is passed as a delegate, not as a grid instance. The export asks for
            // the grid when it runs, so it gets whichever grid is active at that moment.
            __builder7.AddAttribute(423, "GetGrid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Func<global::Syncfusion.Blazor.Grids.SfGrid<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.GrnDetail>>>(GetActiveGrid));
            __builder7.AddAttribute(424, "ObjectPatameter", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>(productExcelParameters));
            __builder7.CloseComponent();
            __builder7.CloseElement();
            __builder7.AddMarkupContent(425, "  <br>");
        }
        __builder7.OpenElement(426, "div");
        __builder7.AddAttribute(427, "class", "m-2 row d-flex justify-content-center");
        __builder7.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(428);
        __builder7.AddAttribute(429, "IconClass", "fa-solid fa-trash");
        __builder7.AddAttribute(430, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EldeLin.Blazor.Shared.Components.inputs.MdButton.Colors>(EldeLin.Blazor.Shared.Components.inputs.MdButton.Colors.Red));
        // The button is disabled whenever AllowDeleteSelectedRows returns false. This is evaluated
        // on each render of the tooltip content.
        __builder7.AddAttribute(431, "IsDisabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Boolean>(!AllowDeleteSelectedRows()));
        __builder7.AddAttribute(432, "FontSize", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Double>(1.85));
        __builder7.AddAttribute(433, "CssClass", "cstsize");
        __builder7.AddAttribute(434, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<System.Threading.Tasks.Task>>(() => DeleteSelectedRecords()))));
        // Confirm is set, so MdButton is asked to confirm before the delete callback runs. The
        // tooltip's own handler does no confirming.
        __builder7.AddAttribute(435, "Confirm", true);
        // The button caption is passed as a local RenderFragment so the translated "Delete" text
        // becomes the button's child content.
        global::Microsoft.AspNetCore.Components.RenderFragment deleteContent = (__builder8) => {
            __builder8.AddContent(437, TranslateTxt("Delete"));
        }
;
        __builder7.AddAttribute(436, "ChildContent", deleteContent);
        __builder7.CloseComponent();
        __builder7.CloseElement();
        // The Excel import appears for new documents, or for existing ones whose DocumentStatusId
        // equals 1. For any other status the import control is not rendered at all.
        if (isNew || Header.DocumentStatusId == 1)
        {
            __builder7.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.ImportExcel.ImportGridStock>(438);
            // Enabled follows EnableDetailsEdit, so the import can be visible yet inactive when
            // detail editing is switched off.
            __builder7.AddAttribute(439, "Enabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Boolean>(EnableDetailsEdit));
            __builder7.AddAttribute(440, "DocumentTypeId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Byte>(DocumentTypeId));
            // Header.IsDiscountByInvoice must hold a value whenever this branch renders. Reading
            // .Value on an empty nullable throws InvalidOperationException.
            __builder7.AddAttribute(441, "IsDiscountByInvoice", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Boolean>(Header.IsDiscountByInvoice.Value));
            // Imported rows come back through FillList as an IEnumerable of GrnDetail. Adding them
            // to the document is left to that handler.
            __builder7.AddAttribute(442, "NewExcelStockDetail", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<System.Collections.Generic.IEnumerable<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.GrnDetail>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Collections.Generic.IEnumerable<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.GrnDetail>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<System.Collections.Generic.IEnumerable<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.GrnDetail>, System.Threading.Tasks.Task>>(FillList))));
            __builder7.AddAttribute(443, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>(TranslateTxt("Import Excel")));
            __builder7.AddAttribute(444, "PDictionary", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Collections.Generic.Dictionary<global::System.String, global::System.String>>(PODictionary));
            __builder7.CloseComponent();
        }
        __builder7.CloseElement();
    }
    /// <summary>
    /// Grid child content: edit settings, event wiring and the column set, in that order.
    /// </summary>
    private void RenderDetailsGridContent(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder7)
    {
        __builder7.OpenComponent<global::Syncfusion.Blazor.Grids.GridEditSettings>(462);
        // Adding, editing, deleting and double-click editing all use the same rule. With
        // EnableDetailsEdit true and IsApproved false, all four are on. If either
        // EnableDetailsEdit is false or IsApproved is true, all four are off.
        __builder7.AddAttribute(463, "AllowEditing", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Boolean>(EnableDetailsEdit && !IsApproved));
        __builder7.AddAttribute(464, "AllowDeleting", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Boolean>(EnableDetailsEdit && !IsApproved));
        __builder7.AddAttribute(465, "AllowAdding", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Boolean>(EnableDetailsEdit && !IsApproved));
        __builder7.AddAttribute(466, "AllowEditOnDblClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Boolean>(EnableDetailsEdit && !IsApproved));
        __builder7.AddAttribute(467, "NewRowPosition", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Syncfusion.Blazor.Grids.NewRowPosition>(global::Syncfusion.Blazor.Grids.NewRowPosition.Bottom));
        __builder7.AddAttribute(468, "ShowConfirmDialog", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Boolean>(false));
        __builder7.AddAttribute(469, "AllowNextRowEdit", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Boolean>(true));
        // Batch mode keeps edits in the grid until the batch is saved. AllowNextRowEdit lets
        // editing move on to the next row, new rows are added at the bottom, and ShowConfirmDialog
        // false skips the grid's own confirmation prompt.
        __builder7.AddAttribute(470, "Mode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Syncfusion.Blazor.Grids.EditMode>(global::Syncfusion.Blazor.Grids.EditMode.Batch));
        __builder7.CloseComponent();
        __builder7.AddMarkupContent(471, "\n\n                                    ");
        __builder7.OpenComponent<global::Syncfusion.Blazor.Grids.GridEvents<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.GrnDetail>>(472);
        // Deleting a row in batch mode calls RowDeleted, which receives the BeforeBatchDeleteArgs.
        __builder7.AddAttribute(473, "OnBatchDelete", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Syncfusion.Blazor.Grids.BeforeBatchDeleteArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.GrnDetail>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Syncfusion.Blazor.Grids.BeforeBatchDeleteArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.GrnDetail>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<global::Syncfusion.Blazor.Grids.BeforeBatchDeleteArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.GrnDetail>, System.Threading.Tasks.Task>>(RowDeleted))));
        // Adding a row in batch mode calls DisableHeaderEditing, so adding a detail line is the
        // point at which header editing is turned off.
        __builder7.AddAttribute(474, "OnBatchAdd", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Syncfusion.Blazor.Grids.BeforeBatchAddArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.GrnDetail>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Syncfusion.Blazor.Grids.BeforeBatchAddArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.GrnDetail>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Action<global::Syncfusion.Blazor.Grids.BeforeBatchAddArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.GrnDetail>>>(DisableHeaderEditing))));
        __builder7.AddAttribute(475, "OnToolbarClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Syncfusion.Blazor.Navigations.ClickEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Syncfusion.Blazor.Navigations.ClickEventArgs>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<global::Syncfusion.Blazor.Navigations.ClickEventArgs, System.Threading.Tasks.Task>>(ToolbarClickHandler))));
        // When the grid is first created, ClearFiltering runs. The grid starts with no filter
        // applied.
        __builder7.AddAttribute(476, "Created", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<object>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<object>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<System.Threading.Tasks.Task>>(ClearFiltering))));
        // Selecting a row passes only the row's data to OnRowSelected. Deselecting calls
        // RefreshAfterRowSelection, so the selection-dependent state is redrawn either way.
        __builder7.AddAttribute(477, "RowSelected", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Syncfusion.Blazor.Grids.RowSelectEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.GrnDetail>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Syncfusion.Blazor.Grids.RowSelectEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.GrnDetail>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<global::Syncfusion.Blazor.Grids.RowSelectEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.GrnDetail>, System.Threading.Tasks.Task>>(async (e) => await OnRowSelected(e.Data)))));
        __builder7.AddAttribute(478, "RowDeselected", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Syncfusion.Blazor.Grids.RowDeselectEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.GrnDetail>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Syncfusion.Blazor.Grids.RowDeselectEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.GrnDetail>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Action>(() => RefreshAfterRowSelection()))));
        // Context-menu clicks go to GridComp.OnContextMenuClick. GridComp is read when the click
        // fires, not at render, so the capture at SetGridComp must have happened first.
        __builder7.AddAttribute(479, "ContextMenuItemClicked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Syncfusion.Blazor.Grids.ContextMenuClickEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.GrnDetail>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Syncfusion.Blazor.Grids.ContextMenuClickEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.GrnDetail>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<global::Syncfusion.Blazor.Grids.ContextMenuClickEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.GrnDetail>, System.Threading.Tasks.Task>>((e) => GridComp.OnContextMenuClick(e)))));
        // ContextMenuOpen receives EnableDetailsEdit for both of its boolean arguments. The same
        // edit flag therefore controls both menu options it gates.
        __builder7.AddAttribute(480, "ContextMenuOpen", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Syncfusion.Blazor.Grids.ContextMenuOpenEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.GrnDetail>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Syncfusion.Blazor.Grids.ContextMenuOpenEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.GrnDetail>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Action<global::Syncfusion.Blazor.Grids.ContextMenuOpenEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.GrnDetail>>>((e) => this.ContextMenuOpen<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.GrnDetail>(e, EnableDetailsEdit, EnableDetailsEdit)))));
        __builder7.CloseComponent();
        __builder7.AddMarkupContent(481, "\n\n\n                                    ");
        // The columns come from RenderDetailColumns inside MdGridColumns, so the column layout can
        // change without touching the grid wiring above.
        __builder7.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdGridColumns>(482);
        __builder7.AddAttribute(483, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(RenderDetailColumns));
        __builder7.CloseComponent();
    }
}
