/*
 * Renders a stock document page as a hand-built Blazor render tree: header fields (partner, target
 * location, date, representative, description), a batch-editing grid of detail lines, action
 * buttons and a set of dialogs. Data, flags and handlers such as Header, isNew, EnableDetailsEdit
 * and the Check methods are inherited from GrnDetailsSOBase, and this class wires them into
 * components. BuildRenderTree wraps the page in Perm, whose child content stores the permission
 * dictionary in Perms and renders the page only while RenderAll is true. Each page section is a
 * separate RenderFragment method handed to TransactionDetailsLayout, and user actions flow back
 * through EventCallbacks into base-class methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;

using EldeLin.Blazor.Shared.AccountingPages.Components;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;

using ChangeEventArgs = Microsoft.AspNetCore.Components.ChangeEventArgs;
using LocationChangeEventArgs = Syncfusion.Blazor.DropDowns.ChangeEventArgs<short, EldeLin.Blazor.Shared.ViewModels.UserLocationAccessView>;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.ImportExcel;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;

/// <summary>
/// Everything this subclass reads or calls that is not declared below, including Header,
/// ScreenCode, DocumentTypeId and the edit flags, is inherited from GrnDetailsSOBase.
/// </summary>
[Layout(typeof(InventoryLayout))]
public class GrnDetailsSPO : GrnDetailsSOBase
{
    [Inject]
    private IJSRuntime jsRuntime { get; set; }

    /// <summary>
    /// The page is built in code rather than Razor markup, so every component and attribute needs
    /// its own sequence number; within one builder block these numbers must be unique and keep the
    /// same order between renders so Blazor can match frames when it diffs.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Perm>(0);
        builder.AddAttribute(1, "ScreenCode", ScreenCode);
        // Perm calls this fragment with its permission dictionary. Perms is assigned as a side
        // effect of rendering, so anything that reads Perms sees the values only after Perm has
        // rendered its child content.
        builder.AddAttribute(2, "ChildContent", (RenderFragment<Dictionary<string, string>>)(permissions => content =>
        {
            Perms = permissions;
            // While RenderAll is false nothing inside Perm is drawn, though the Perm component
            // itself and the dialogs below still render.
            if (RenderAll)
            {
                RenderPage(content);
            }
        }));
        builder.CloseComponent();

        // Dialogs sit outside Perm and the RenderAll gate, so their component references such as
        // SearchModal are captured even before the page body appears.
        RenderDialogs(builder);

        // Makes grid items inside a ForceColumn container stack their name and content vertically;
        // RenderHeaderInfo uses this class for the partner field, whose name row holds the radio
        // buttons.
        builder.AddMarkupContent(447, "<style>\n    .ForceColumn .grid-item {\n        flex-direction: column !important;\n    }\n</style>");
    }

    private void RenderPage(RenderTreeBuilder builder)
    {
        // The spinner is added on top of the layout instead of replacing it, so the page stays
        // rendered underneath while ShowLoader is true.
        if (ShowLoader)
        {
            builder.OpenComponent<LoadingSpinner>(3);
            builder.AddAttribute(4, "LoadingType", MdButton.LoadingTypes.FullScreen);
            builder.CloseComponent();
        }

        // Each section is passed as a RenderFragment delegate, so TransactionDetailsLayout decides
        // where and when each one is drawn; the sequence numbers skip ranges to leave room for the
        // numbers each fragment uses.
        builder.OpenComponent<TransactionDetailsLayout>(5);
        builder.AddAttribute(6, "DocumentTypeId", DocumentTypeId);
        builder.AddAttribute(7, "BaseRoute", BaseRoute);
        builder.AddAttribute(8, "RefNo", Header.ReferenceNumber);
        builder.AddAttribute(9, "LeftButtons", (RenderFragment)RenderLeftButtons);
        builder.AddAttribute(20, "RightButtons", (RenderFragment)RenderRightButtons);
        builder.AddAttribute(51, "HeaderLeft", (RenderFragment)RenderHeaderLeft);
        builder.AddAttribute(57, "HeaderRight", (RenderFragment)RenderHeaderRight);
        builder.AddAttribute(62, "HeaderInfo", (RenderFragment)RenderHeaderInfo);
        builder.AddAttribute(159, "GridDiv", (RenderFragment)RenderGridDiv);
        builder.AddAttribute(408, "FooterItems", (RenderFragment)RenderFooterItems);
        builder.CloseComponent();
    }

    private void RenderLeftButtons(RenderTreeBuilder builder)
    {
        // Save and Discard exist only while IsChangesHappend is true; several value-changed
        // handlers on this page set that flag.
        if (IsChangesHappend)
        {
            builder.OpenComponent<MdButton>(10);
            builder.AddAttribute(11, "OnClick", EventCallback.Factory.Create(this, () => SaveBatchHandler(false)));
            builder.AddAttribute(12, "IconClass", "fas fa-save");
            builder.AddAttribute(13, "ChildContent", (RenderFragment)(b => b.AddContent(14, TranslateTxt("Save"))));
            builder.CloseComponent();

            builder.OpenComponent<MdButton>(15);
            builder.AddAttribute(16, "OnClick", EventCallback.Factory.Create(this, Discard));
            builder.AddAttribute(17, "IconClass", "fa-solid fa-arrow-rotate-left");
            builder.AddAttribute(18, "ChildContent", (RenderFragment)(b => b.AddContent(19, TranslateTxt("Discard Changes"))));
            builder.CloseComponent();
        }
    }

    private void RenderRightButtons(RenderTreeBuilder builder)
    {
        // && binds tighter than ||, so this reads (AllowInventoryPosting && CallerId == 1) ||
        // (!AllowInventoryPosting && CallerId == 2). For example, with posting allowed and
        // CallerId 2 the whole block is skipped and no post, unpost, voucher or delete button
        // appears.
        if (AllowInventoryPosting && CallerId == 1 || !AllowInventoryPosting && CallerId == 2)
        {
            // Each action button is then gated separately by its own Check method, so any
            // combination of them can appear.
            if (CheckShowPost())
            {
                builder.OpenComponent<MdButton>(21);
                builder.AddAttribute(22, "LoadingType", MdButton.LoadingTypes.FullScreen);
                builder.AddAttribute(23, "OnClick", EventCallback.Factory.Create(this, Post));
                builder.AddAttribute(24, "IconClass", "fa-solid fa-check");
                builder.AddAttribute(25, "ChildContent", (RenderFragment)(b => b.AddContent(26, TranslateTxt("POST"))));
                builder.CloseComponent();
            }
            if (CheckShowUnPost())
            {
                builder.OpenComponent<MdButton>(27);
                builder.AddAttribute(28, "LoadingType", MdButton.LoadingTypes.FullScreen);
                builder.AddAttribute(29, "OnClick", EventCallback.Factory.Create(this, UnPost));
                builder.AddAttribute(30, "IconClass", "fa-solid fa-arrow-rotate-left");
                builder.AddAttribute(31, "ChildContent", (RenderFragment)(b => b.AddContent(32, TranslateTxt("UnPost"))));
                builder.CloseComponent();
            }
            if (CheckShowCreateVoucher())
            {
                // The label switches to "ReCreate Voucher" once Header.VoucherRefId holds a value;
                // both labels call the same CreateBill handler.
                string voucherButtonText = !Header.VoucherRefId.HasValue ? TranslateTxt("Create Voucher") : TranslateTxt("ReCreate Voucher");
                builder.OpenComponent<MdButton>(33);
                builder.AddAttribute(34, "OnClick", EventCallback.Factory.Create(this, CreateBill));
                builder.AddAttribute(35, "IconClass", "fa-solid fa-check");
                builder.AddAttribute(36, "ChildContent", (RenderFragment)(b => b.AddContent(37, voucherButtonText)));
                builder.CloseComponent();
            }
            if (CheckShowDelete())
            {
                builder.OpenComponent<MdButton>(38);
                builder.AddAttribute(39, "Color", MdButton.Colors.Red);
                builder.AddAttribute(40, "Confirm", true);
                builder.AddAttribute(41, "OnClick", EventCallback.Factory.Create(this, DeleteHeader));
                builder.AddAttribute(42, "ChildContent", (RenderFragment)(b => b.AddContent(43, TranslateTxt("Delete"))));
                builder.CloseComponent();
            }
        }

        // Duplicate and print are offered only for saved documents, since the print route is built
        // from Header.Id.
        if (!isNew)
        {
            if (CheckShowDuplicate())
            {
                builder.OpenComponent<MdButton>(44);
                builder.AddAttribute(45, "OnClick", EventCallback.Factory.Create(this, () => DuplicateStockHeader()));
                builder.AddAttribute(46, "ChildContent", (RenderFragment)(b => b.AddContent(47, TranslateTxt("Duplicate"))));
                builder.CloseComponent();
            }

            builder.OpenComponent<PrintReport>(48);
            builder.AddAttribute(49, "URL", $"api/Grn/Header/{Header.Id}");
            builder.AddAttribute(50, "ReportId", DocumentTypeId);
            builder.CloseComponent();
        }
    }

    private void RenderHeaderLeft(RenderTreeBuilder builder)
    {
        // A saved document shows its reference number and an audit history loaded by Header.Id; an
        // unsaved one shows only the translated word "Draft".
        if (!isNew)
        {
            builder.AddContent(52, Header.ReferenceNumber);
            builder.OpenComponent<TransactionHistory>(53);
            builder.AddAttribute(54, "Route", $"api/Grn/getStockHeaderAudits?stockHeaderId={Header.Id}");
            builder.CloseComponent();
        }
        else
        {
            builder.OpenElement(55, "span");
            builder.AddContent(56, TranslateTxt("Draft"));
            builder.CloseElement();
        }
    }

    private void RenderHeaderRight(RenderTreeBuilder builder)
    {
        // The status badge is shown only for saved documents and reads Header.DocumentStatusId.
        if (!isNew)
        {
            builder.OpenElement(58, "div");
            builder.AddAttribute(59, "class", "users-manage");
            builder.OpenComponent<InventoryStatus>(60);
            builder.AddAttribute(61, "StatusId", Header.DocumentStatusId);
            builder.CloseComponent();
            builder.CloseElement();
        }
    }

    private void RenderHeaderInfo(RenderTreeBuilder builder)
    {
        // The partner item is wrapped in a ForceColumn div so the style block in BuildRenderTree
        // stacks its radio row above the search control; the other header items are not wrapped.
        builder.OpenElement(63, "div");
        builder.AddAttribute(64, "class", "ForceColumn");
        builder.OpenComponent<GridItem>(65);
        builder.AddAttribute(66, "NameTemplate", (RenderFragment)RenderPartnerName);
        builder.AddAttribute(94, "ChildContent", (RenderFragment)RenderPartnerSearch);
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenComponent<GridItem>(113);
        builder.AddAttribute(114, "Name", TranslateTxt("Target Location"));
        builder.AddAttribute(115, "ChildContent", (RenderFragment)(b =>
        {
            b.OpenComponent<SfDropDownList<short, UserLocationAccessView>>(116);
            // Enabled is read at render time from CheckEnableHeaderEdit, so the dropdown only
            // locks or unlocks when the page re-renders.
            b.AddAttribute(117, "Enabled", CheckEnableHeaderEdit());
            b.AddAttribute(118, "DataSource", UserLocations);
            b.AddAttribute(119, "Value", Header.TargetLocationId);
            // Two handlers are attached to a location pick: ValueChanged calls
            // DocumentLocationChange with the new id, and the DropDownListEvents child calls
            // changesInLocation with the full change arguments.
            b.AddAttribute(120, "ValueChanged", EventCallback.Factory.Create<short>(this, DocumentLocationChange));
            b.AddAttribute(121, "ChildContent", (RenderFragment)(items =>
            {
                items.OpenComponent<DropDownListEvents<short, UserLocationAccessView>>(122);
                items.AddAttribute(123, "ValueChange", EventCallback.Factory.Create<LocationChangeEventArgs>(this, changesInLocation));
                items.CloseComponent();
                items.OpenComponent<DropDownListFieldSettings>(125);
                items.AddAttribute(126, "Text", "LocationName");
                items.AddAttribute(127, "Value", "LocationId");
                items.CloseComponent();
            }));
            b.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<GridItem>(129);
        builder.AddAttribute(130, "Name", TranslateTxt("Date"));
        builder.AddAttribute(131, "ChildContent", (RenderFragment)(b =>
        {
            b.OpenComponent<InvDatePicker<DateTime?>>(132);
            b.AddAttribute(133, "Enabled", CheckEnableHeaderEdit());
            b.AddAttribute(134, "Value", Header.DocumentDate);
            b.AddAttribute(135, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, DocumentDateChange));
            // Max set to today keeps the picker from offering future document dates.
            b.AddAttribute(136, "Max", DateTime.Today);
            b.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<GridItem>(138);
        builder.AddAttribute(139, "Name", TranslateTxt("Representative"));
        builder.AddAttribute(140, "ChildContent", (RenderFragment)(b =>
        {
            b.OpenComponent<SearchPurchaseRep>(141);
            b.AddAttribute(142, "IsEditing", CheckEnableHeaderEdit());
            b.AddAttribute(143, "EmployeeIdValue", Header.RepresentiveId);
            b.AddAttribute(144, "EmployeeChosen", EventCallback.Factory.Create<EmployeeViewModel>(this, EmployeeChosen));
            // Picking a representative marks the page as changed, which makes Save and Discard
            // appear.
            b.AddAttribute(145, "OnEmployeeSelected", EventCallback.Factory.Create<bool>(this, () => IsChangesHappend = true));
            b.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<GridItem>(147);
        builder.AddAttribute(148, "SpanAll", true);
        builder.AddAttribute(149, "Name", TranslateTxt("Description"));
        builder.AddAttribute(150, "ChildContent", (RenderFragment)(b =>
        {
            b.OpenComponent<SfTextBox>(151);
            b.AddAttribute(152, "Multiline", true);
            b.AddAttribute(153, "ID", "Remarks");
            b.AddAttribute(154, "OnChange", EventCallback.Factory.Create<ChangeEventArgs>(this, ChangeHappend));
            // The description is enabled by !IsApproved instead of CheckEnableHeaderEdit, so it
            // can stay editable when the other header fields are locked. ValueChanged writes
            // Header.Remarks directly, while OnChange calls ChangeHappend.
            b.AddAttribute(155, "Enabled", !IsApproved);
            b.AddAttribute(156, "Value", Header.Remarks);
            b.AddAttribute(157, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Header.Remarks = value));
            b.AddAttribute(158, "ValueExpression", (Expression<Func<string>>)(() => Header.Remarks));
            b.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderPartnerName(RenderTreeBuilder builder)
    {
        builder.OpenElement(67, "div");
        builder.AddAttribute(68, "class", "d-flex align-content-center gap-3");
        builder.AddContent(69, TranslateTxt("Partner"));
        // A red asterisk after the label marks the partner as required.
        builder.AddMarkupContent(71, "<div style=\"color: #f30000;\">\n    *\n</div>");
        RenderPartnerRadio(builder, 72, 1, "Supplier");
        RenderPartnerRadio(builder, 80, 2, "Customer");
        // The Account partner type is offered only for document type 54; other types show Supplier
        // and Customer only.
        if (DocumentTypeId == 54)
        {
            RenderPartnerRadio(builder, 87, 3, "Account");
        }
        builder.CloseElement();
    }

    /// <summary>
    /// Uses seven consecutive sequence numbers, sequence to sequence + 6. The callers pass 72, 80
    /// and 87, which occupy 72–78, 80–86 and 87–93 and end just before 94, the number used for the
    /// partner search content.
    /// </summary>
    private void RenderPartnerRadio(RenderTreeBuilder builder, int sequence, byte partnerTypeId, string label)
    {
        builder.OpenComponent<SfRadioButton<byte?>>(sequence);
        builder.AddAttribute(sequence + 1, "Disabled", !CheckEnableHeaderEdit());
        // Each radio carries its partner type as a string, such as "1" for Supplier. All three
        // share Header.DocumentPartnerTypeId as Checked, so choosing one writes its id there and
        // the others show as unchecked.
        builder.AddAttribute(sequence + 2, "Value", partnerTypeId.ToString());
        builder.AddAttribute(sequence + 3, "Label", TranslateTxt(label));
        builder.AddAttribute(sequence + 4, "Checked", Header.DocumentPartnerTypeId);
        builder.AddAttribute(sequence + 5, "CheckedChanged", EventCallback.Factory.Create<byte?>(this, value => Header.DocumentPartnerTypeId = value));
        builder.AddAttribute(sequence + 6, "CheckedExpression", (Expression<Func<byte?>>)(() => Header.DocumentPartnerTypeId));
        builder.CloseComponent();
    }

    private void RenderPartnerSearch(RenderTreeBuilder builder)
    {
        // The search control follows the partner type, and all three variants read and write the
        // same Header.SupplierId. The else branch covers type 3 and also a null or any other
        // value, so an unset type shows the account search.
        if (Header.DocumentPartnerTypeId == 1)
        {
            builder.OpenComponent<SearchSuppliers>(95);
            builder.AddAttribute(96, "IsEditing", CheckEnableHeaderEdit());
            builder.AddAttribute(97, "SupplierIdValue", Header.SupplierId);
            // SupplierChanged has an async overload that takes the new id and a void overload that
            // takes a bool; the explicit delegate types pick which overload each callback binds
            // to.
            builder.AddAttribute(98, "SupplierIdValueChanged", EventCallback.Factory.Create<int?>(this, new Func<int?, Task>(SupplierChanged)));
            builder.AddAttribute(99, "OnSupplierSelected", EventCallback.Factory.Create<bool>(this, new Action<bool>(SupplierChanged)));
            builder.CloseComponent();
        }
        else if (Header.DocumentPartnerTypeId == 2)
        {
            builder.OpenComponent<SearchCustomers>(100);
            builder.AddAttribute(101, "IsEditing", CheckEnableHeaderEdit());
            builder.AddAttribute(102, "CustomerChosen", EventCallback.Factory.Create<SearchCustomers.CustomerDTO>(this, new Action<SearchCustomers.CustomerDTO>(CustomerChosen)));
            // Selecting a customer goes through the same bool overload of SupplierChanged that a
            // supplier selection uses.
            builder.AddAttribute(103, "OnCustomerSelected", EventCallback.Factory.Create<bool>(this, new Action<bool>(SupplierChanged)));
            builder.AddAttribute(104, "CustomerIdValue", Header.SupplierId);
            builder.AddAttribute(105, "CustomerIdValueChanged", EventCallback.Factory.Create<int?>(this, value => Header.SupplierId = value));
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<SearchAccounts>(106);
            builder.AddAttribute(107, "Enabled", CheckEnableHeaderEdit());
            // Clearing the chosen account turns off detail editing, which locks the grid's edit
            // settings and the Excel import.
            builder.AddAttribute(108, "OnClear", EventCallback.Factory.Create(this, () => EnableDetailsEdit = false));
            builder.AddAttribute(109, "ChosenAccount", EventCallback.Factory.Create<AccountChartDto>(this, new Action<AccountChartDto>(AccountHasBeenChosen)));
            builder.AddAttribute(110, "AccountId", Header.SupplierId);
            builder.AddAttribute(111, "AccountIdChanged", EventCallback.Factory.Create<int?>(this, value => Header.SupplierId = value));
            builder.CloseComponent();
        }
    }

    private void RenderGridDiv(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SfTooltip>(160);
        builder.AddAttribute(161, "ID", "Tooltip");
        // The tooltip target is "#" followed by the translated word "Actions", the same translated
        // text passed to the grid below as its Actions parameter.
        builder.AddAttribute(162, "Target", "#" + TranslateTxt("Actions"));
        builder.AddAttribute(163, "OpensOn", "Click");
        builder.AddAttribute(164, "Position", Syncfusion.Blazor.Popups.Position.TopLeft);
        builder.AddAttribute(165, "ContentTemplate", (RenderFragment)RenderActionsContent);
        // The captured reference is stored in ActionTooltip for base-class handlers; it is
        // reassigned whenever Blazor re-attaches the component.
        builder.AddComponentReferenceCapture(207, value => ActionTooltip = (SfTooltip)value);
        builder.CloseComponent();

        builder.OpenComponent<DetailsGrid<GrnDetail>>(209);
        // The grid is bound straight to Header.StockDetails, so row objects edited in the grid are
        // the objects held by the header.
        builder.AddAttribute(210, "DataSource", Header.StockDetails);
        builder.AddAttribute(211, "ScreenCode", ScreenCode);
        builder.AddAttribute(212, "DocumentTypeId", DocumentTypeId);
        builder.AddAttribute(213, "Actions", TranslateTxt("Actions"));
        // The grid's own delete and the Delete button in the actions tooltip both go to
        // DeleteSelectedRecords.
        builder.AddAttribute(214, "OnDelete", EventCallback.Factory.Create(this, DeleteSelectedRecords));
        builder.AddAttribute(215, "ChildContent", (RenderFragment)RenderGridContent);
        builder.AddComponentReferenceCapture(407, value => GridComp = (DetailsGrid<GrnDetail>)value);
        builder.CloseComponent();
    }

    private void RenderActionsContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(166, "div");

        builder.OpenElement(167, "div");
        builder.AddAttribute(168, "class", "d-flex flex-row-reverse");
        builder.OpenComponent<MdButton>(169);
        builder.AddAttribute(170, "CssClass", "e-small actionbtnclose");
        builder.AddAttribute(171, "IconClass", "fa-solid fa-times");
        builder.AddAttribute(172, "FontSize", 1.5);
        builder.AddAttribute(173, "OnClick", EventCallback.Factory.Create(this, CloseActionSplit));
        builder.AddAttribute(174, "ChildContent", (RenderFragment)(b => b.AddContent(175, TranslateTxt("Close"))));
        builder.CloseComponent();
        builder.CloseElement();

        // The selected count is taken once per render and used both for the heading and to disable
        // Delete. With zero rows selected the heading reads 0 and Delete is disabled. The
        // RowSelected and RowDeselected events call RefreshAfterRowSelection, which is where this
        // count gets a chance to update.
        int selectedCount = DetailsGrid.SelectedRecords.Count();
        builder.OpenElement(176, "h4");
        builder.AddAttribute(177, "class", "m-1 p-1");
        builder.AddAttribute(178, "style", "color:black");
        builder.AddContent(179, TranslateTxt("Selected lines:"));
        builder.AddContent(180, " ");
        builder.AddContent(181, selectedCount);
        builder.CloseElement();

        // Excel export is only offered for saved documents because its URL uses Header.Id.
        if (!isNew)
        {
            builder.AddMarkupContent(182, "<br>");
            builder.OpenElement(183, "div");
            builder.AddAttribute(184, "class", "m-2 row d-flex justify-content-center");
            builder.OpenComponent<ExcelExport<GrnDetail>>(185);
            builder.AddAttribute(186, "URL", $"api/Grn/V2/HeaderExport/{Header.Id}");
            builder.AddAttribute(187, "FileName", getExportFileName());
            // The grid is passed as a function, so the export component fetches the active grid
            // when it runs instead of holding a reference taken at render time.
            builder.AddAttribute(188, "GetGrid", new Func<SfGrid<GrnDetail>>(GetActiveGrid));
            builder.AddAttribute(189, "ObjectPatameter", productExcelParameters);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(190, "  <br>");
        }

        builder.OpenElement(191, "div");
        builder.AddAttribute(192, "class", "m-2 row d-flex justify-content-center");
        builder.OpenComponent<MdButton>(193);
        builder.AddAttribute(194, "IconClass", "fa-solid fa-trash");
        builder.AddAttribute(195, "Color", MdButton.Colors.Red);
        builder.AddAttribute(196, "IsDisabled", selectedCount <= 0);
        builder.AddAttribute(197, "FontSize", 1.85);
        builder.AddAttribute(198, "CssClass", "cstsize");
        builder.AddAttribute(199, "OnClick", EventCallback.Factory.Create(this, DeleteSelectedRecords));
        builder.AddAttribute(200, "Confirm", true);
        builder.AddAttribute(201, "ChildContent", (RenderFragment)(b => b.AddContent(202, TranslateTxt("Delete"))));
        builder.CloseComponent();
        builder.CloseElement();

        // Importing lines is offered for unsaved documents or documents with status 1, and even
        // then it is enabled only while EnableDetailsEdit is true.
        if (isNew || Header.DocumentStatusId == 1)
        {
            builder.OpenComponent<ImportSupplyReleaseOrder>(203);
            builder.AddAttribute(204, "Enabled", EnableDetailsEdit);
            builder.AddAttribute(205, "NewExcelStockDetail", EventCallback.Factory.Create<IEnumerable<GrnDetail>>(this, FillList));
            builder.AddAttribute(206, "PDictionary", PODictionary);
            builder.CloseComponent();
        }

        builder.CloseElement();
    }

    private void RenderGridContent(RenderTreeBuilder builder)
    {
        // Batch mode keeps cell edits on the client until they are saved. Editing, adding,
        // deleting and double-click editing all follow EnableDetailsEdit, new rows go to the
        // bottom, and no confirm dialog is shown.
        builder.OpenComponent<GridEditSettings>(216);
        builder.AddAttribute(217, "AllowEditing", EnableDetailsEdit);
        builder.AddAttribute(218, "AllowDeleting", EnableDetailsEdit);
        builder.AddAttribute(219, "AllowAdding", EnableDetailsEdit);
        builder.AddAttribute(220, "AllowEditOnDblClick", EnableDetailsEdit);
        builder.AddAttribute(221, "NewRowPosition", NewRowPosition.Bottom);
        builder.AddAttribute(222, "ShowConfirmDialog", false);
        builder.AddAttribute(223, "AllowNextRowEdit", true);
        builder.AddAttribute(224, "Mode", EditMode.Batch);
        builder.CloseComponent();

        builder.OpenComponent<GridEvents<GrnDetail>>(226);
        builder.AddAttribute(227, "CommandClicked", EventCallback.Factory.Create<CommandClickEventArgs<GrnDetail>>(this, CommandClicked));
        builder.AddAttribute(228, "OnBatchDelete", EventCallback.Factory.Create<BeforeBatchDeleteArgs<GrnDetail>>(this, RowDeleted));
        // When the grid is created, ClearFiltering runs.
        builder.AddAttribute(229, "Created", EventCallback.Factory.Create<object>(this, new Func<Task>(ClearFiltering)));
        builder.AddAttribute(230, "OnToolbarClick", EventCallback.Factory.Create<ClickEventArgs>(this, ToolbarClickHandler));
        // Context menu clicks are forwarded to the captured DetailsGrid component, so they depend
        // on GridComp having been assigned during an earlier render.
        builder.AddAttribute(231, "ContextMenuItemClicked", EventCallback.Factory.Create<ContextMenuClickEventArgs<GrnDetail>>(this, e => GridComp.OnContextMenuClick(e)));
        builder.AddAttribute(232, "RowSelected", EventCallback.Factory.Create<RowSelectEventArgs<GrnDetail>>(this, () => RefreshAfterRowSelection()));
        builder.AddAttribute(233, "RowDeselected", EventCallback.Factory.Create<RowDeselectEventArgs<GrnDetail>>(this, () => RefreshAfterRowSelection()));
        builder.CloseComponent();

        builder.OpenComponent<MdGridColumns>(235);
        builder.AddAttribute(236, "ChildContent", (RenderFragment)RenderColumns);
        builder.CloseComponent();
    }

    /// <summary>
    /// Each call builds a new callback that casts the cell context to GrnDetail and passes it,
    /// together with the key event, to OnKeyDown; every visible column uses it.
    /// </summary>
    private EventCallback<MdGridColumn.EventColumn> KeyDownCallback()
    {
        return EventCallback.Factory.Create<MdGridColumn.EventColumn>(this, e => OnKeyDown(e.KeyboardEventArgs, (GrnDetail)e.Context));
    }

    private void RenderColumns(RenderTreeBuilder builder)
    {
        // Rows are keyed by the hidden TempKey column rather than by Id; the Id column is also
        // hidden and cannot be edited.
        builder.OpenComponent<MdGridColumn>(237);
        builder.AddAttribute(238, "ShowInColumnChooser", false);
        builder.AddAttribute(239, "Field", "TempKey");
        builder.AddAttribute(240, "IsPrimaryKey", true);
        builder.AddAttribute(241, "Visible", false);
        builder.CloseComponent();

        builder.OpenComponent<MdGridColumn>(243);
        builder.AddAttribute(244, "ShowInColumnChooser", false);
        builder.AddAttribute(245, "Field", "Id");
        builder.AddAttribute(246, "AllowEditing", false);
        builder.AddAttribute(247, "Visible", false);
        builder.CloseComponent();

        // Line number
        builder.OpenComponent<MdGridColumn>(249);
        builder.AddAttribute(250, "HeaderText", "#");
        builder.AddAttribute(251, "TextAlign", TextAlign.Left);
        builder.AddAttribute(252, "Field", "LineNumber");
        builder.AddAttribute(253, "AutoFit", true);
        builder.AddAttribute(254, "AllowEditing", false);
        builder.AddAttribute(255, "Index", 1);
        builder.AddAttribute(256, "Width", "55");
        builder.AddAttribute(257, "MinWidth", "55");
        builder.AddAttribute(258, "Onkeydown", KeyDownCallback());
        builder.AddAttribute(259, "Template", (RenderFragment<object>)(context => b =>
        {
            // If the context is not a GrnDetail, an empty GrnDetail is used so the template still
            // renders.
            GrnDetail detail = context as GrnDetail ?? new GrnDetail();
            // The template waits synchronously on GetRowCounterPaging for this row's TempKey and
            // writes the result into LineNumber, so the displayed number is recomputed and stored
            // on the row each time the cell renders.
            detail.LineNumber = GetRowCounterPaging(detail.TempKey).Result;
            // The inactive-product warning shows only when the row's product exists and is
            // disabled; a row with no Products object counts as active.
            bool isInactive = detail.Products?.Disabled ?? false;
            b.OpenElement(260, "span");
            b.AddContent(261, detail.LineNumber);
            b.CloseElement();
            b.OpenComponent<WarningToolTip>(263);
            b.AddAttribute(264, "Visible", isInactive);
            b.AddAttribute(265, "ToolTip", TranslateTxt("This product is inactive"));
            b.CloseComponent();
        }));
        builder.CloseComponent();

        // Header tax type
        builder.OpenComponent<MdGridColumn>(267);
        builder.AddAttribute(268, "Visible", false);
        builder.AddAttribute(269, "ShowInColumnChooser", false);
        builder.AddAttribute(270, "Template", (RenderFragment<object>)(context => b =>
        {
            (context as GrnDetail).HeaderTaxType = Header.TaxType;
        }));
        builder.CloseComponent();

        // Product code
        builder.OpenComponent<MdGridColumn>(272);
        builder.AddAttribute(273, "HeaderText", TranslateTxt("Product Code"));
        builder.AddAttribute(274, "Field", "ProductCode");
        builder.AddAttribute(275, "AllowEditing", EnableDetailsEdit);
        builder.AddAttribute(276, "Index", 2);
        builder.AddAttribute(277, "MinWidth", ColumnWidth);
        builder.AddAttribute(278, "Width", ColumnWidth);
        builder.AddAttribute(279, "Onkeydown", KeyDownCallback());
        builder.AddAttribute(280, "Template", (RenderFragment<object>)(context => b =>
        {
            string productCode = (context as GrnDetail).ProductCode;
            b.OpenElement(281, "span");
            // The CSS class comes from ValidateProductCode, so the code's styling reflects
            // whatever that check returns for the current value.
            b.AddAttribute(282, "class", ValidateProductCode(productCode));
            b.AddContent(283, productCode);
            b.CloseElement();
        }));
        builder.AddAttribute(284, "EditTemplate", (RenderFragment<object>)(context => b =>
        {
            GrnDetail PODetail = context as GrnDetail ?? new GrnDetail();
            string elementId = PODetail.GetElementId("ProductCode");
            b.OpenComponent<SfTextBox>(285);
            b.AddAttribute(286, "ID", elementId);
            b.AddAttribute(287, "OnFocus", EventCallback.Factory.Create<FocusEventArgs>(this, () => FocusTextBox(elementId)));
            b.AddAttribute(288, "Enabled", true);
            b.AddAttribute(289, "OnChange", EventCallback.Factory.Create<ChangeEventArgs>(this, async () =>
            {
                // On commit the code is trimmed (a null code stays null), the page is marked
                // changed, and AutoFill then fills the row from that code.
                PODetail.ProductCode = PODetail.ProductCode?.Trim();
                IsChangesHappend = true;
                await AutoFill(PODetail);
            }));
            b.AddAttribute(290, "Value", PODetail.ProductCode);
            b.AddAttribute(291, "ValueChanged", EventCallback.Factory.Create<string>(this, value => PODetail.ProductCode = value));
            b.AddAttribute(292, "ValueExpression", (Expression<Func<string>>)(() => PODetail.ProductCode));
            b.CloseComponent();
        }));
        builder.CloseComponent();

        // Product name
        builder.OpenComponent<MdGridColumn>(294);
        builder.AddAttribute(295, "HeaderText", TranslateTxt("Product Name"));
        builder.AddAttribute(296, "Field", "ProductName");
        builder.AddAttribute(297, "AllowEditing", EnableDetailsEdit);
        builder.AddAttribute(298, "AutoFit", true);
        builder.AddAttribute(299, "MinWidth", "200");
        builder.AddAttribute(300, "Onkeydown", KeyDownCallback());
        builder.AddAttribute(301, "Template", (RenderFragment<object>)(context => b =>
        {
            GrnDetail detail = context as GrnDetail ?? new GrnDetail();
            b.OpenElement(302, "span");
            b.AddAttribute(303, "title", detail.ProductName);
            b.AddContent(304, detail.ProductName);
            b.CloseElement();
        }));
        builder.AddAttribute(305, "EditTemplate", (RenderFragment<object>)(context => b =>
        {
            GrnDetail PODetail = context as GrnDetail ?? new GrnDetail();
            b.OpenElement(306, "div");
            b.AddAttribute(307, "class", "disc_div");
            b.OpenComponent<ProductComboBox>(308);
            // The picked product's Sku and Id go to NameChosen; if the event carries no item, both
            // arrive as null.
            b.AddAttribute(309, "OnProductSelect", EventCallback.Factory.Create<ProductComboBox.ProductComboBoxList>(this, async e =>
            {
                await NameChosen(e?.Sku, e?.Id, PODetail);
            }));
            b.AddAttribute(310, "ProductId", PODetail.ProductId);
            b.AddAttribute(311, "ProductIdChanged", EventCallback.Factory.Create<int>(this, value => PODetail.ProductId = value));
            b.CloseComponent();
            b.OpenComponent<MdButton>(313);
            // A tab index of -1 keeps the search button out of keyboard tab order, so tabbing
            // moves between cells rather than stopping on it.
            b.AddAttribute(314, "TabIndex", -1);
            b.AddAttribute(315, "Width", "25px");
            b.AddAttribute(316, "Height", "25px");
            b.AddAttribute(317, "OnClick", EventCallback.Factory.Create(this, () => ShowProductSearchModel(PODetail)));
            b.AddAttribute(318, "IconClass", "fa-solid fa-magnifying-glass");
            b.CloseComponent();
            b.CloseElement();
        }));
        builder.CloseComponent();

        // Category
        builder.OpenComponent<MdGridColumn>(320);
        builder.AddAttribute(321, "HeaderText", TranslateTxt("Category"));
        builder.AddAttribute(322, "Field", "CategoryName");
        builder.AddAttribute(323, "AllowEditing", false);
        builder.AddAttribute(324, "ShowInColumnChooser", true);
        builder.AddAttribute(325, "AutoFit", true);
        // The category column is hidden at first but listed in the column chooser, and it cannot
        // be edited.
        builder.AddAttribute(326, "Visible", false);
        builder.AddAttribute(327, "MinWidth", "200");
        builder.AddAttribute(328, "Onkeydown", KeyDownCallback());
        builder.AddAttribute(329, "Template", (RenderFragment<object>)(context => b =>
        {
            GrnDetail detail = context as GrnDetail ?? new GrnDetail();
            b.OpenComponent<CategoryColumn>(330);
            b.AddAttribute(331, "Context", detail);
            b.CloseComponent();
        }));
        builder.CloseComponent();

        // Packing
        builder.OpenComponent<MdGridColumn>(333);
        builder.AddAttribute(334, "HeaderText", TranslateTxt("Packing"));
        builder.AddAttribute(335, "Field", "UnitOfMeasuresId");
        builder.AddAttribute(336, "AutoFit", true);
        builder.AddAttribute(337, "AllowEditing", EnableDetailsEdit);
        builder.AddAttribute(338, "Index", 4);
        builder.AddAttribute(339, "AllowSorting", false);
        builder.AddAttribute(340, "MinWidth", ColumnWidth);
        builder.AddAttribute(341, "Width", ColumnWidth);
        builder.AddAttribute(342, "Onkeydown", KeyDownCallback());
        builder.AddAttribute(343, "Template", (RenderFragment<object>)(context => b =>
        {
            // RenderUnitChooser uses eleven numbers, sequence to sequence + 10. Read mode starting
            // at 344 takes 344–354, so edit mode starts at 355 for its fragment and 356 for the
            // helper, which takes 356–366 before the Qty column at 368.
            RenderUnitChooser(b, 344, context as GrnDetail, false);
        }));
        builder.AddAttribute(355, "EditTemplate", (RenderFragment<object>)(context => b =>
        {
            RenderUnitChooser(b, 356, context as GrnDetail, true);
        }));
        builder.CloseComponent();

        // Quantity
        builder.OpenComponent<MdGridColumn>(368);
        builder.AddAttribute(369, "HeaderText", TranslateTxt("Qty"));
        builder.AddAttribute(370, "Field", "Qty");
        builder.AddAttribute(371, "AllowEditing", EnableDetailsEdit);
        builder.AddAttribute(372, "Index", 5);
        builder.AddAttribute(373, "MinWidth", ColumnWidth);
        builder.AddAttribute(374, "Width", ColumnWidth);
        builder.AddAttribute(375, "Onkeydown", KeyDownCallback());
        builder.AddAttribute(376, "EditTemplate", (RenderFragment<object>)(context => b =>
        {
            // The edit template casts to TransactionDetailParentView and uses only GetElementId,
            // HasProduct and Qty. The quantity box stays disabled until the row has a product, and
            // committing a value marks the page changed.
            TransactionDetailParentView PODetail = context as TransactionDetailParentView;
            string elementId = PODetail.GetElementId("Qty");
            b.OpenComponent<SfNumericTextBox<double>>(377);
            b.AddAttribute(378, "ID", elementId);
            b.AddAttribute(379, "Enabled", PODetail.HasProduct);
            b.AddAttribute(380, "ShowSpinButton", false);
            b.AddAttribute(381, "OnChange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => IsChangesHappend = true));
            b.AddAttribute(382, "Value", PODetail.Qty);
            b.AddAttribute(383, "ValueChanged", EventCallback.Factory.Create<double>(this, value => PODetail.Qty = value));
            b.AddAttribute(384, "ValueExpression", (Expression<Func<double>>)(() => PODetail.Qty));
            b.CloseComponent();
        }));
        builder.AddAttribute(385, "Template", (RenderFragment<object>)(context => b =>
        {
            GrnDetail detail = context as GrnDetail;
            b.OpenElement(386, "span");
            // The quantity's CSS class comes from comparing Qty with OrderedQty through
            // ValidateRetrievedQty.
            b.AddAttribute(387, "class", ValidateRetrievedQty(detail.Qty, detail.OrderedQty));
            b.AddContent(388, detail.Qty);
            b.CloseElement();
        }));
        builder.CloseComponent();

        // Book quantity
        builder.OpenComponent<MdGridColumn>(390);
        builder.AddAttribute(391, "HeaderText", TranslateTxt("Book Qty"));
        builder.AddAttribute(392, "Field", "StockQuantityConverted");
        builder.AddAttribute(393, "AllowEditing", false);
        builder.AddAttribute(394, "Index", 6);
        builder.AddAttribute(395, "MinWidth", ColumnWidth);
        builder.AddAttribute(396, "Width", ColumnWidth);
        builder.AddAttribute(397, "Onkeydown", KeyDownCallback());
        builder.AddAttribute(398, "Template", (RenderFragment<object>)(context => b =>
        {
            GrnDetail detail = context as GrnDetail;
            // The book quantity is formatted with NumberFormatString, and a null value is shown as
            // 0.
            string bookQty = string.Format(NumberFormatString, detail.StockQuantityConverted.GetValueOrDefault());
            b.OpenElement(399, "span");
            b.AddContent(400, bookQty);
            b.CloseElement();
        }));
        builder.CloseComponent();

        // The checkbox column drives row selection, which feeds the selected count in the actions
        // tooltip.
        builder.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(402);
        builder.AddAttribute(403, "Type", ColumnType.CheckBox);
        builder.AddAttribute(404, "Width", "50");
        builder.CloseComponent();

        builder.OpenComponent<GridCommandButtons>(406);
        builder.CloseComponent();
    }

    private void RenderUnitChooser(RenderTreeBuilder builder, int sequence, GrnDetail PODetail, bool editing)
    {
        // The unit chooser appears only when the row has a loaded product with a non-zero Id and
        // at least one unit; otherwise the cell stays empty in both read and edit mode.
        if (PODetail.Products != null && PODetail.Products.Id != 0 && PODetail.Products.ProductUnits.Any())
        {
            builder.OpenComponent<ProductUnitChooseComp>(sequence);
            builder.AddAttribute(sequence + 1, "ProductPO", PODetail.Products);
            if (editing)
            {
                // In edit mode, choosing a unit ends the grid edit and marks the page changed; the
                // bound ProductUnitId, UnitOfMeasuresId, PackageUnitTypeId and PackageUnitRatio
                // are written back to the row by their changed callbacks.
                builder.AddAttribute(sequence + 2, "OnChoseUnit", EventCallback.Factory.Create<ProductUnitPO>(this, () =>
                {
                    DetailsGrid.EndEditAsync();
                    IsChangesHappend = true;
                }));
            }
            else
            {
                // In read mode the same component is given OnlyText instead of a selection
                // callback.
                builder.AddAttribute(sequence + 2, "OnlyText", true);
            }
            builder.AddAttribute(sequence + 3, "ProductUnitId", PODetail.ProductUnitId);
            builder.AddAttribute(sequence + 4, "ProductUnitIdChanged", EventCallback.Factory.Create<int?>(this, value => PODetail.ProductUnitId = value));
            builder.AddAttribute(sequence + 5, "UoMId", PODetail.UnitOfMeasuresId);
            builder.AddAttribute(sequence + 6, "UoMIdChanged", EventCallback.Factory.Create<byte>(this, value => PODetail.UnitOfMeasuresId = value));
            builder.AddAttribute(sequence + 7, "TypeId", PODetail.PackageUnitTypeId);
            builder.AddAttribute(sequence + 8, "TypeIdChanged", EventCallback.Factory.Create<byte>(this, value => PODetail.PackageUnitTypeId = value));
            builder.AddAttribute(sequence + 9, "Ratio", PODetail.PackageUnitRatio);
            builder.AddAttribute(sequence + 10, "RatioChanged", EventCallback.Factory.Create<decimal>(this, value => PODetail.PackageUnitRatio = value));
            builder.CloseComponent();
        }
    }

    private void RenderFooterItems(RenderTreeBuilder builder)
    {
        // The footer shows the voucher link only after Header.VoucherRefId has a value, passing
        // that id and Header.VoucherRefCode to the voucher dialog.
        if (Header.VoucherRefId.HasValue)
        {
            builder.OpenElement(409, "div");
            builder.OpenComponent<GridItem>(410);
            builder.AddAttribute(411, "SpanAll", true);
            builder.AddAttribute(412, "Name", TranslateTxt("Voucher Reference Number"));
            builder.AddAttribute(413, "ChildContent", (RenderFragment)(b =>
            {
                b.OpenComponent<VoucherDialogComp>(414);
                b.AddAttribute(415, "SelectedId", Header.VoucherRefId.Value);
                b.AddAttribute(416, "VoucherRefCode", Header.VoucherRefCode);
                b.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }
    }

    private void RenderDialogs(RenderTreeBuilder builder)
    {
        // The search dialog reports either a chosen product, which goes to SaveSearchedProduct, or
        // a chosen reference, which goes to FillRow.
        builder.OpenComponent<SearchProductComponent>(418);
        builder.AddAttribute(419, "OnProductSelected", EventCallback.Factory.Create<ProductForSearch>(this, SaveSearchedProduct));
        builder.AddAttribute(420, "OnRefSelected", EventCallback.Factory.Create<ProductForSearch>(this, FillRow));
        builder.AddComponentReferenceCapture(421, value => SearchModal = (SearchProductComponent)value);
        builder.CloseComponent();

        builder.OpenComponent<ProductHistoryComponentV2<ProductForSearch>>(423);
        builder.AddComponentReferenceCapture(424, value => ProductHistoryModal = (ProductHistoryComponentV2<ProductForSearch>)value);
        builder.CloseComponent();

        builder.OpenComponent<AddProductReference>(426);
        // A reference added here and a product created in CreateProductDialog both arrive as a
        // string and go through NewProRefAdded.
        builder.AddAttribute(427, "ProductRef", EventCallback.Factory.Create<string>(this, NewProRefAdded));
        builder.AddAttribute(428, "PODictionary", PODictionary);
        builder.AddComponentReferenceCapture(429, value => AddProductReferenceComp = (AddProductReference)value);
        builder.CloseComponent();

        builder.OpenComponent<TransactionDetailsModal>(431);
        builder.AddComponentReferenceCapture(432, value => this.TransactionDetailsModal = (TransactionDetailsModal)value);
        builder.CloseComponent();

        builder.OpenComponent<ExpiryProductBarcodeSelect>(434);
        builder.AddAttribute(435, "BarcodeSelected", EventCallback.Factory.Create<string>(this, e => NewBarcodeAdded(e)));
        builder.AddComponentReferenceCapture(436, value => this.ExpiryProductBarcodeSelect = (ExpiryProductBarcodeSelect)value);
        builder.CloseComponent();

        builder.OpenComponent<CreateProductDialog>(438);
        builder.AddAttribute(439, "ProductAddedSku", EventCallback.Factory.Create<string>(this, NewProRefAdded));
        builder.AddComponentReferenceCapture(440, value => CreateProductDialogRef = (CreateProductDialog)value);
        builder.CloseComponent();

        builder.OpenComponent<AddMultipleProductReference>(442);
        builder.AddAttribute(443, "PODictionary", PODictionary);
        // After several references are added at once, ChangeSupplier is rerun with NewSupplierId
        // and the value 2.
        builder.AddAttribute(444, "OnRefsAdded", EventCallback.Factory.Create<string>(this, async () =>
        {
            await ChangeSupplier(NewSupplierId, 2);
        }));
        builder.AddComponentReferenceCapture(445, value => AddMultipleProductReferenceComp = (AddMultipleProductReference)value);
        builder.CloseComponent();
    }
}
