/*
 * Renders the detail page of an inventory adjustment document, including a bill-settlement
 * variant, as a hand-built Blazor render tree on top of AdjustmentsDetailsBaseV2, which supplies
 * the state (Header, edit flags, permission map) and the event handlers. BuildRenderTree wraps
 * everything in a Perm component, and the permission dictionary it passes back decides which
 * buttons appear. RenderPage then fills the slots of TransactionDetailsLayout with header, button,
 * grid and footer fragments and adds the search, history, barcode and create-product dialogs.
 * Saved documents list their lines in AdjustmentDetailsGrid, while new ones use a batch-edit
 * DetailsGrid<GrnDetail> whose column templates bind straight to GrnDetail rows. The line-number
 * and quantity-difference templates also write values back onto the row while they render.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using EldeLin.Blazor.Shared.AccountingPages.Components;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Http;
using EldeLin.Application.Shared.Helpers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.ImportExcel;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory;

/// <summary>
/// The page uses InventoryLayout. Because all markup is emitted from code, each builder call
/// carries a sequence number tied to its position in the source, and Blazor's diffing relies on
/// those numbers staying fixed. When adding or moving calls, keep the existing numbers attached to
/// their calls rather than renumbering.
/// </summary>
[Layout(typeof(InventoryLayout))]
public class AdjustmentsDetailsComp : AdjustmentsDetailsBaseV2
{
    /// <summary>
    /// The whole page sits inside Perm with screen code "IIA". Nothing below Perm renders until
    /// Perm invokes its ChildContent with a permission dictionary.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Perm>(0);
        builder.AddAttribute(1, "ScreenCode", "IIA");
        // Each time Perm renders its content, the dictionary is copied into Perms so the inherited
        // handlers can consult it. The page body is emitted only when the inherited render flag is
        // true. Otherwise Perm's content stays empty, which keeps the layout from reading Header
        // before it is ready.
        builder.AddAttribute(2, "ChildContent", (RenderFragment<Dictionary<string, string>>)(perm => content =>
        {
            Perms = perm;

            if (render)
            {
                RenderPage(content, perm);
            }
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Wraps a translated string in a RenderFragment so it can be passed as a button's
    /// ChildContent. TranslateTxt runs when the fragment renders, not when the fragment is created.
    /// </summary>
    private RenderFragment TranslatedContent(string text) => builder => builder.AddContent(0, TranslateTxt(text));

    /// <summary>
    /// Builds a fresh callback on every read. It unwraps the column event into the keyboard
    /// arguments and the row, casts the row context to GrnDetail and hands both to the inherited
    /// OnKeyDown. Every detail column below shares it.
    /// </summary>
    private EventCallback<MdGridColumn.EventColumn> DetailKeyDown =>
        EventCallback.Factory.Create<MdGridColumn.EventColumn>(this, e => OnKeyDown(e.KeyboardEventArgs, (GrnDetail)e.Context));

    /// <summary>
    /// Assembles the page from two parts: the layout, whose named slots receive the fragments
    /// defined below, and four dialog components that sit outside the layout and are opened from
    /// handlers.
    /// </summary>
    private void RenderPage(RenderTreeBuilder builder, Dictionary<string, string> perm)
    {
        builder.OpenComponent<TransactionDetailsLayout>(0);
        builder.AddAttribute(1, "DocumentTypeId", DocumentTypeId);
        builder.AddAttribute(2, "BaseRoute", BaseRoute);
        builder.AddAttribute(3, "RefNo", Header.ReferenceNumber);
        // LeftButtons takes the permission map as an argument, unlike the other slots, because its
        // Edit button depends on the "EDIT" key.
        builder.AddAttribute(4, "LeftButtons", LeftButtons(perm));
        builder.AddAttribute(5, "RightButtons", (RenderFragment)RenderRightButtons);
        builder.AddAttribute(6, "HeaderLeft", (RenderFragment)RenderHeaderLeft);
        builder.AddAttribute(7, "HeaderRight", (RenderFragment)RenderHeaderRight);
        builder.AddAttribute(8, "HeaderInfo", (RenderFragment)RenderHeaderInfo);
        builder.AddAttribute(9, "GridDiv", (RenderFragment)RenderGridDiv);
        builder.AddAttribute(10, "FooterItems", (RenderFragment)RenderFooterItems);
        builder.CloseComponent();

        // The dialogs render on every pass so their references are available to handlers.
        // SearchModal, ProductHistoryModal, ExpiryProductBarcodeSelect and CreateProductDialogRef
        // are assigned by reference capture only after the first render. Until then they are null.
        builder.OpenComponent<SearchProductComponent>(11);
        // A product chosen in the search dialog is routed to SaveSearchedProduct.
        // ShowProductSearchModel, called from the product-name edit template, is what opens the
        // dialog for a particular row.
        builder.AddAttribute(12, "OnProductSelected", EventCallback.Factory.Create<ProductForSearch>(this, SaveSearchedProduct));
        builder.AddComponentReferenceCapture(13, value => SearchModal = (SearchProductComponent)value);
        builder.CloseComponent();

        builder.OpenComponent<ProductHistoryComponentV2<ProductForSearch>>(14);
        builder.AddComponentReferenceCapture(15, value => ProductHistoryModal = (ProductHistoryComponentV2<ProductForSearch>)value);
        builder.CloseComponent();

        builder.OpenComponent<ExpiryProductBarcodeSelect>(16);
        // A barcode chosen in the expiry barcode picker is passed on to NewBarcodeAdded, and the
        // SKU of a product created in the dialog goes to NewProRefAdded.
        builder.AddAttribute(17, "BarcodeSelected", EventCallback.Factory.Create<string>(this, e => NewBarcodeAdded(e)));
        builder.AddComponentReferenceCapture(18, value => this.ExpiryProductBarcodeSelect = (ExpiryProductBarcodeSelect)value);
        builder.CloseComponent();

        builder.OpenComponent<CreateProductDialog>(19);
        builder.AddAttribute(20, "ProductAddedSku", EventCallback.Factory.Create<string>(this, NewProRefAdded));
        builder.AddComponentReferenceCapture(21, value => CreateProductDialogRef = (CreateProductDialog)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Edit and the Save/Discard pair are mutually exclusive, because the first needs
    /// EnableDetailsEdit false and the second needs it true.
    /// </summary>
    private RenderFragment LeftButtons(Dictionary<string, string> perm) => builder =>
    {
        // Edit appears only when the page is not already editing, the document status is neither
        // 21 nor 8, and the permission map has an "EDIT" key. Clicking it just sets
        // EnableDetailsEdit, and the next render unlocks the inputs that check that flag.
        if (!EnableDetailsEdit && Header.DocumentStatusId != 21 && Header.DocumentStatusId != 8 && perm.ContainsKey("EDIT"))
        {
            builder.OpenComponent<MdButton>(0);
            builder.AddAttribute(1, "OnClick", EventCallback.Factory.Create(this, () => { EnableDetailsEdit = true; }));
            builder.AddAttribute(2, "IconClass", "fa-solid fa-pen");
            builder.AddAttribute(3, "ChildContent", TranslatedContent("Edit"));
            builder.CloseComponent();
        }
        // Save goes through the inherited SaveBatchHandler, and Discard goes through the inherited
        // Discard. Neither button checks permissions here, because reaching edit mode already
        // required the Edit button's checks.
        if (EnableDetailsEdit)
        {
            builder.OpenComponent<MdButton>(4);
            builder.AddAttribute(5, "OnClick", EventCallback.Factory.Create(this, () => SaveBatchHandler()));
            builder.AddAttribute(6, "IconClass", "fa-solid fa-save");
            builder.AddAttribute(7, "ChildContent", TranslatedContent("Save"));
            builder.CloseComponent();

            builder.OpenComponent<MdButton>(8);
            builder.AddAttribute(9, "OnClick", EventCallback.Factory.Create(this, Discard));
            builder.AddAttribute(10, "IconClass", "fa-solid fa-times");
            builder.AddAttribute(11, "ChildContent", TranslatedContent("Discard Changes"));
            builder.CloseComponent();
        }
    };

    /// <summary>
    /// Each right-hand control has its own independent condition, so any mix of Post, Delete,
    /// Create Voucher, UnPost and Print can appear together. All of the conditions except isNew and
    /// the reason category are inherited predicates.
    /// </summary>
    private void RenderRightButtons(RenderTreeBuilder builder)
    {
        if (ShowPostButton())
        {
            builder.OpenComponent<MdButton>(0);
            // Post opens a confirmation handler rather than posting directly, and FullScreen
            // loading covers the page while it runs.
            builder.AddAttribute(1, "OnClick", EventCallback.Factory.Create(this, PostConfirmation));
            builder.AddAttribute(2, "LoadingType", MdButton.LoadingTypes.FullScreen);
            builder.AddAttribute(3, "ChildContent", TranslatedContent("POST"));
            builder.CloseComponent();
        }
        // A reason category other than 1 marks the document as system generated. The same test in
        // RenderReasonInput swaps the reason dropdown for a read-only text box.
        if (ChosenReasonType.ReasonTypeCategoryId != 1)
        {
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "system-generated-text");
            builder.AddContent(6, TranslateTxt("System generated - Cannot Be modified"));
            builder.CloseElement();
        }
        if (CheckShowDelete())
        {
            builder.OpenComponent<MdButton>(7);
            builder.AddAttribute(8, "Color", MdButton.Colors.Red);
            // Confirm is set on Delete, so the button asks for confirmation before calling the
            // inherited Delete handler.
            builder.AddAttribute(9, "Confirm", true);
            builder.AddAttribute(10, "OnClick", EventCallback.Factory.Create(this, Delete));
            builder.AddAttribute(11, "ChildContent", TranslatedContent("Delete"));
            builder.CloseComponent();
        }
        if (CheckShowCreateVoucher())
        {
            builder.OpenComponent<MdButton>(12);
            builder.AddAttribute(13, "OnClick", EventCallback.Factory.Create(this, CreateBill));
            builder.AddAttribute(14, "LoadingType", MdButton.LoadingTypes.FullScreen);
            builder.AddAttribute(15, "ChildContent", TranslatedContent("Create Voucher"));
            builder.CloseComponent();
        }
        if (CheckShowUnPost())
        {
            builder.OpenComponent<MdButton>(16);
            builder.AddAttribute(17, "OnClick", EventCallback.Factory.Create(this, UnPost));
            builder.AddAttribute(18, "IconClass", "fa-solid fa-arrow-rotate-left");
            builder.AddAttribute(19, "LoadingType", MdButton.LoadingTypes.FullScreen);
            builder.AddAttribute(20, "ChildContent", TranslatedContent("UnPost"));
            builder.CloseComponent();
        }
        // Printing is offered only for saved documents. The report URL is keyed by POId, while the
        // audit history link below uses Header.Id.
        if (!isNew)
        {
            builder.OpenComponent<PrintReport>(21);
            builder.AddAttribute(22, "URL", $"api/Grn/Header/{POId}");
            builder.AddAttribute(23, "ReportId", DocumentTypeId);
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// A saved document shows its reference number followed by an audit-history control. That
    /// control queries the stock header audit route with Header.Id. An unsaved document shows the
    /// translated "Draft" label instead.
    /// </summary>
    private void RenderHeaderLeft(RenderTreeBuilder builder)
    {
        if (!isNew)
        {
            builder.AddContent(0, Header.ReferenceNumber);
            builder.OpenComponent<TransactionHistory>(1);
            builder.AddAttribute(2, "Route", $"api/Grn/getStockHeaderAudits?stockHeaderId={Header.Id}");
            builder.CloseComponent();
        }
        else
        {
            builder.OpenElement(3, "span");
            builder.AddContent(4, TranslateTxt("Draft"));
            builder.CloseElement();
        }
    }

    /// <summary>
    /// The status badge appears only for saved documents, inside a users-manage wrapper. Nothing is
    /// rendered for a new one.
    /// </summary>
    private void RenderHeaderRight(RenderTreeBuilder builder)
    {
        if (!isNew)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "users-manage");
            builder.OpenComponent<InventoryStatus>(2);
            builder.AddAttribute(3, "StatusId", Header.DocumentStatusId);
            builder.CloseComponent();
            builder.CloseElement();
        }
    }

    /// <summary>
    /// Field order depends on the mode. A normal adjustment shows Reason, Target Location, Posting
    /// Date, Entry Date and Description. A bill settlement drops Reason and adds Supplier and GRN
    /// Reference after Target Location.
    /// </summary>
    private void RenderHeaderInfo(RenderTreeBuilder builder)
    {
        if (!IsBillSettelment)
        {
            builder.OpenComponent<GridItem>(0);
            builder.AddAttribute(1, "Name", TranslateTxt("Reason"));
            builder.AddAttribute(2, "ChildContent", (RenderFragment)RenderReasonInput);
            builder.CloseComponent();
        }

        builder.OpenComponent<GridItem>(3);
        builder.AddAttribute(4, "Name", TranslateTxt("Target Location"));
        builder.AddAttribute(5, "ChildContent", (RenderFragment)RenderTargetLocationInput);
        builder.CloseComponent();

        if (IsBillSettelment)
        {
            builder.OpenComponent<GridItem>(6);
            builder.AddAttribute(7, "Name", TranslateTxt("Supplier"));
            builder.AddAttribute(8, "NameTemplate", (RenderFragment)RenderSupplierName);
            builder.AddAttribute(9, "ChildContent", (RenderFragment)RenderSupplierInput);
            builder.CloseComponent();

            // While the document is new, the GRN reference is an editable field with browse and
            // download controls. Once saved, it is the read-only DocumentRefNumber.
            if (isNew)
            {
                builder.OpenComponent<GridItem>(10);
                builder.AddAttribute(11, "Name", TranslateTxt("GRN Reference"));
                builder.AddAttribute(12, "ChildContent", (RenderFragment)RenderNewGrnReference);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<GridItem>(13);
                builder.AddAttribute(14, "Name", TranslateTxt("GRN Reference"));
                builder.AddAttribute(15, "ChildContent", (RenderFragment)RenderGrnReference);
                builder.CloseComponent();
            }
        }

        // Both date pickers are editable only when the document is not approved and edit mode is
        // on. They write straight into Header.DocumentDate and Header.DateCreated, with no further
        // handler.
        builder.OpenComponent<GridItem>(16);
        builder.AddAttribute(17, "Name", TranslateTxt("Posting Date"));
        builder.AddAttribute(18, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<InvDatePicker<DateTime?>>(0);
            content.AddAttribute(1, "Enabled", !IsApproved && EnableDetailsEdit);
            content.AddAttribute(2, "Value", Header.DocumentDate);
            content.AddAttribute(3, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => Header.DocumentDate = value));
            content.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<GridItem>(19);
        builder.AddAttribute(20, "Name", TranslateTxt("Entry Date"));
        builder.AddAttribute(21, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<InvDatePicker<DateTime?>>(0);
            content.AddAttribute(1, "Enabled", !IsApproved && EnableDetailsEdit);
            content.AddAttribute(2, "Value", Header.DateCreated);
            content.AddAttribute(3, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => Header.DateCreated = value));
            content.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<GridItem>(22);
        builder.AddAttribute(23, "SpanAll", true);
        builder.AddAttribute(24, "Name", TranslateTxt("Description"));
        builder.AddAttribute(25, "NameTemplate", (RenderFragment)RenderDescriptionName);
        builder.AddAttribute(26, "ChildContent", (RenderFragment)RenderDescriptionInput);
        builder.CloseComponent();
    }

    /// <summary>
    /// Three cases. A non-manual reason category (anything other than 1) shows the chosen reason's
    /// text, read-only. A manual category on an unapproved document shows a dropdown. A manual
    /// category on an approved document shows Header.Reason as read-only text.
    /// </summary>
    private void RenderReasonInput(RenderTreeBuilder builder)
    {
        if (ChosenReasonType.ReasonTypeCategoryId != 1)
        {
            builder.OpenComponent<SfTextBox>(0);
            builder.AddAttribute(1, "Enabled", false);
            builder.AddAttribute(2, "Value", ChosenReasonType.Reason);
            builder.CloseComponent();
        }
        else if (!IsApproved)
        {
            builder.OpenComponent<SfDropDownList<byte?, ReasonTypes>>(3);
            builder.AddAttribute(4, "Enabled", !IsApproved && EnableDetailsEdit);
            builder.AddAttribute(5, "DataSource", ReasonsToChoose);
            builder.AddAttribute(6, "Value", Header.ReasonTypeId);
            // ValueChanged stores the selected id on the header, and the separate ValueChange
            // event below also calls changesInReason, so reason-dependent logic runs on top of the
            // plain binding.
            builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<byte?>(this, value => Header.ReasonTypeId = value));
            builder.AddAttribute(8, "ValueExpression", (Expression<Func<byte?>>)(() => Header.ReasonTypeId));
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListEvents<byte?, ReasonTypes>>(0);
                content.AddAttribute(1, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<byte?, ReasonTypes>>(this, changesInReason));
                content.CloseComponent();
                content.OpenComponent<DropDownListFieldSettings>(2);
                // The dropdown displays ReasonTypes.Reason and stores ReasonTypes.Id. The id must
                // be nullable because Header.ReasonTypeId is byte?.
                content.AddAttribute(3, "Text", nameof(ReasonTypes.Reason));
                content.AddAttribute(4, "Value", nameof(ReasonTypes.Id));
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<SfTextBox>(10);
            builder.AddAttribute(11, "Enabled", false);
            builder.AddAttribute(12, "Value", Header.Reason);
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// The location list comes from UserLocations. Selection writes Header.TargetLocationId through
    /// ValueChanged and also calls changesInLocation through the ValueChange event, mirroring the
    /// reason dropdown.
    /// </summary>
    private void RenderTargetLocationInput(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SfDropDownList<short, UserLocationAccessView>>(0);
        builder.AddAttribute(1, "Enabled", !IsApproved && EnableDetailsEdit);
        builder.AddAttribute(2, "DataSource", UserLocations);
        builder.AddAttribute(3, "Value", Header.TargetLocationId);
        builder.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<short>(this, value => Header.TargetLocationId = value));
        builder.AddAttribute(5, "ValueExpression", (Expression<Func<short>>)(() => Header.TargetLocationId));
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<DropDownListEvents<short, UserLocationAccessView>>(0);
            content.AddAttribute(1, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<short, UserLocationAccessView>>(this, changesInLocation));
            content.CloseComponent();
            content.OpenComponent<DropDownListFieldSettings>(2);
            content.AddAttribute(3, "Text", nameof(UserLocationAccessView.LocationName));
            content.AddAttribute(4, "Value", nameof(UserLocationAccessView.LocationId));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Custom label for the supplier field: the translated name followed by a red asterisk, marking
    /// supplier as required in bill settlement.
    /// </summary>
    private void RenderSupplierName(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex align-content-center gap-3");
        builder.AddContent(2, TranslateTxt("Supplier"));
        builder.AddMarkupContent(3, "<div style=\"color: #f30000;\">\n\t*\n</div>");
        builder.CloseElement();
    }

    /// <summary>
    /// The supplier search is editable only when the document is unapproved and in edit mode. It
    /// writes Header.SupplierId through two-way binding and signals SupplierChanged when a supplier
    /// is picked.
    /// </summary>
    private void RenderSupplierInput(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SearchSuppliers>(0);
        builder.AddAttribute(1, "IsEditing", !IsApproved && EnableDetailsEdit);
        builder.AddAttribute(2, "OnSupplierSelected", EventCallback.Factory.Create<bool>(this, SupplierChanged));
        builder.AddAttribute(3, "SupplierIdValue", Header.SupplierId);
        builder.AddAttribute(4, "SupplierIdValueChanged", EventCallback.Factory.Create<int?>(this, value => Header.SupplierId = value));
        builder.CloseComponent();
    }

    /// <summary>
    /// The reference text box is bound to RetrieveReferenceNumber, not to the header, and it is
    /// enabled by IsEditing rather than EnableDetailsEdit. Header.DocumentRefNumber is therefore
    /// not changed by typing here.
    /// </summary>
    private void RenderNewGrnReference(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SfTextBox>(0);
        builder.AddAttribute(1, "Enabled", IsEditing);
        builder.AddAttribute(2, "Value", RetrieveReferenceNumber);
        builder.AddAttribute(3, "ValueChanged", EventCallback.Factory.Create<string>(this, value => RetrieveReferenceNumber = value));
        builder.AddAttribute(4, "ValueExpression", (Expression<Func<string>>)(() => RetrieveReferenceNumber));
        builder.CloseComponent();

        if (isNew && IsEditing)
        {
            builder.OpenComponent<TransactionListBrowse>(5);
            // Picking a document in the browse list first stores its reference number, then awaits
            // RetrieveData. The order matters, because RetrieveData is the same handler the
            // download button calls with whatever reference is currently typed.
            builder.AddAttribute(6, "ReferenceNumberChoosen", EventCallback.Factory.Create<string>(this, async (string e) =>
            {
                RetrieveReferenceNumber = e;
                await RetrieveData();
            }));
            // The browse list is filtered by the header's document type and the current supplier,
            // so it follows any supplier change made above it.
            builder.AddAttribute(7, "DocumentTypeId", Header.DocumentTypeId);
            builder.AddAttribute(8, "PartnerId", Header.SupplierId);
            builder.CloseComponent();

            // The download button has no text, only an icon. It reloads from whatever
            // RetrieveReferenceNumber currently holds.
            builder.OpenComponent<MdButton>(9);
            builder.AddAttribute(10, "OnClick", EventCallback.Factory.Create(this, RetrieveData));
            builder.AddAttribute(11, "IconClass", "fa fa-download");
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// On saved bill settlements the GRN reference is shown disabled. The binding attributes are
    /// present, but the box cannot change the value while it is disabled.
    /// </summary>
    private void RenderGrnReference(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SfTextBox>(0);
        builder.AddAttribute(1, "Enabled", false);
        builder.AddAttribute(2, "Value", Header.DocumentRefNumber);
        builder.AddAttribute(3, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Header.DocumentRefNumber = value));
        builder.AddAttribute(4, "ValueExpression", (Expression<Func<string>>)(() => Header.DocumentRefNumber));
        builder.CloseComponent();
    }

    /// <summary>
    /// When the remarks text is non-empty, a length counter is appended to the label. For example,
    /// remarks "abc" give Count() = 3, which renders as "3 / " followed by MaxRemarksLength. Null
    /// and empty remarks both skip the counter.
    /// </summary>
    private void RenderDescriptionName(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "span");
        builder.AddContent(1, TranslateTxt("Description"));
        if (Header != null && Header.Remarks != null && Header.Remarks.Count() > 0)
        {
            builder.OpenElement(2, "span");
            builder.AddContent(3, Header.Remarks.Count());
            builder.AddContent(4, " / ");
            builder.AddContent(5, MaxRemarksLength);
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    /// <summary>
    /// The description box is multiline and editable whenever edit mode is on, without the approval
    /// check the date pickers use. Its maxlength attribute caps input at MaxRemarksLength.
    /// </summary>
    private void RenderDescriptionInput(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SfTextBox>(0);
        builder.AddAttribute(1, "Enabled", EnableDetailsEdit);
        builder.AddAttribute(2, "Multiline", true);
        // OnInput fires on each keystroke, so ChangeInPOTerms receives the live text. A null event
        // value is turned into an empty string before the cast, so the handler never receives
        // null.
        builder.AddAttribute(3, "OnInput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (Microsoft.AspNetCore.Components.ChangeEventArgs e) =>
        {
            ChangeInPOTerms((string)(e.Value ?? String.Empty));
        }));
        builder.AddAttribute(4, "ID", "Remarks");
        builder.AddAttribute(5, "maxlength", MaxRemarksLength);
        builder.AddAttribute(6, "Value", Header.Remarks);
        // ValueChanged writes Header.Remarks separately from OnInput, and RenderDescriptionName's
        // counter reads that property.
        builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Header.Remarks = value));
        builder.AddAttribute(8, "ValueExpression", (Expression<Func<string>>)(() => Header.Remarks));
        builder.CloseComponent();
    }

    /// <summary>
    /// The actions tooltip is rendered above whichever detail grid is active. It opens on click of
    /// the element matched by the "#" selector built from the translated "Actions" text, the same
    /// string passed to DetailsGrid as its Actions parameter.
    /// </summary>
    private void RenderGridDiv(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SfTooltip>(0);
        builder.AddAttribute(1, "ID", "Tooltip");
        builder.AddAttribute(2, "Target", "#" + TranslateTxt("Actions"));
        builder.AddAttribute(3, "OpensOn", "Click");
        builder.AddAttribute(4, "Position", Syncfusion.Blazor.Popups.Position.TopLeft);
        builder.AddAttribute(5, "ContentTemplate", (RenderFragment)RenderActionsContent);
        builder.AddComponentReferenceCapture(6, value => ActionTooltip = (SfTooltip)value);
        builder.CloseComponent();

        // Saved documents use AdjustmentDetailsGrid, which receives the header and page flags and
        // manages its own rows. New documents use the generic DetailsGrid bound to
        // Header.StockDetails, with the columns and events defined in this class.
        if (!isNew)
        {
            builder.OpenComponent<AdjustmentDetailsGrid>(7);
            builder.AddAttribute(8, "Header", Header);
            // This parameter is driven by the posted flag and this page's edit mode.
            builder.AddAttribute(9, "EnableDetailsEdit", !Header.IsPosted && EnableDetailsEdit);
            // AllowCostChange, IsBillSettelment, CurrencyRate, QtyDiffChange, StockQuantityChange
            // and UserCurrencyFormat are passed straight through, so the saved-document grid
            // follows the same mode flags as the new-document columns below.
            builder.AddAttribute(10, "AllowCostChange", AllowCostChange);
            builder.AddAttribute(11, "IsBillSettelment", IsBillSettelment);
            builder.AddAttribute(12, "CurrencyRate", CurrencyRate);
            builder.AddAttribute(13, "langDict", PODictionary);
            builder.AddAttribute(14, "QtyDiffChange", QtyDiffChange);
            builder.AddAttribute(15, "UserCurrencyFormat", UserCurrencyFormat);
            builder.AddAttribute(16, "StockQuantityChange", StockQuantityChange);
            builder.AddComponentReferenceCapture(17, value => this.AdjustmentDetailsGrid = (AdjustmentDetailsGrid)value);
            builder.CloseComponent();
        }
        else
        {
            // The reference capture stores this grid in GridComp, which the context-menu handler
            // calls into. AddNewDetail handles the grid's add action.
            builder.OpenComponent<DetailsGrid<GrnDetail>>(18);
            builder.AddAttribute(19, "DataSource", Header.StockDetails);
            builder.AddAttribute(20, "ScreenCode", ScreenCode);
            builder.AddAttribute(21, "DocumentTypeId", DocumentTypeId);
            builder.AddAttribute(22, "Actions", TranslateTxt("Actions"));
            builder.AddAttribute(23, "OnAdd", EventCallback.Factory.Create(this, AddNewDetail));
            builder.AddAttribute(24, "ChildContent", (RenderFragment)RenderDetailsGridContent);
            builder.AddComponentReferenceCapture(25, value => GridComp = (DetailsGrid<GrnDetail>)value);
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Contents of the actions tooltip: a close button, the selected-line count, Excel export,
    /// delete of selected rows, and, for new adjustments only, Excel import.
    /// </summary>
    private void RenderActionsContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");

        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "class", "d-flex flex-row-reverse");
        builder.OpenComponent<MdButton>(3);
        builder.AddAttribute(4, "CssClass", "e-small actionbtnclose");
        builder.AddAttribute(5, "IconClass", "fa-solid fa-times");
        builder.AddAttribute(6, "FontSize", 1.5);
        builder.AddAttribute(7, "OnClick", EventCallback.Factory.Create(this, CloseActionSplit));
        builder.AddAttribute(8, "ChildContent", TranslatedContent("Close"));
        builder.CloseComponent();
        builder.CloseElement();

        // GetActiveGrid may return null, and SelectedRecords may be null. Both cases collapse to a
        // count of 0 instead of throwing.
        var countLinesSelected = GetActiveGrid()?.SelectedRecords?.Count() ?? 0;

        builder.OpenElement(9, "h4");
        builder.AddAttribute(10, "class", "m-1 p-1");
        builder.AddAttribute(11, "style", "color:black");
        builder.AddContent(12, TranslateTxt("Selected lines:"));
        builder.AddContent(13, " ");
        builder.AddContent(14, countLinesSelected);
        builder.CloseElement();

        // Export is offered for any saved document, but for a new one only when at least one line
        // is selected. For example, a new document with 0 selected lines shows no export control.
        if (!isNew || countLinesSelected != 0)
        {
            builder.AddMarkupContent(15, "<br>");
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "m-2 row d-flex justify-content-center");
            builder.OpenComponent<ExcelExport<GrnDetail>>(18);
            builder.AddAttribute(19, "URL", $"api/Grn/V2/HeaderExport/{Header.Id}");
            // Before exporting, GetselectedProductsExport runs. The export component receives the
            // grid accessor itself rather than a grid instance, so it reads whichever grid is
            // active at export time, together with productExcelParameters and the name from
            // GetFileExportName.
            builder.AddAttribute(20, "OnActionBegin", EventCallback.Factory.Create(this, GetselectedProductsExport));
            builder.AddAttribute(21, "FileName", GetFileExportName());
            builder.AddAttribute(22, "GetGrid", GetActiveGrid);
            builder.AddAttribute(23, "ObjectPatameter", productExcelParameters);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(24, "<br>");
        }

        builder.OpenElement(25, "div");
        builder.AddAttribute(26, "class", "m-2 row d-flex justify-content-center");
        builder.OpenComponent<MdButton>(27);
        builder.AddAttribute(28, "IconClass", "fa-solid fa-trash");
        builder.AddAttribute(29, "Color", MdButton.Colors.Red);
        // Delete stays visible but is disabled whenever AllowDeleteSelectedRows returns false.
        // Confirm makes it ask before calling DeleteSelectedRecords.
        builder.AddAttribute(30, "IsDisabled", !AllowDeleteSelectedRows());
        builder.AddAttribute(31, "FontSize", 1.85);
        builder.AddAttribute(32, "CssClass", "cstsize");
        builder.AddAttribute(33, "OnClick", EventCallback.Factory.Create(this, DeleteSelectedRecords));
        builder.AddAttribute(34, "Confirm", true);
        builder.AddAttribute(35, "ChildContent", TranslatedContent("Delete"));
        builder.CloseComponent();
        builder.CloseElement();

        // Import appears only for unsaved documents of the adjustment category, and the import
        // only adds rows while edit mode is on. Imported rows arrive as GrnDetail items and are
        // handed to FillList.
        if (isNew && Header.DocumentTypeId == (byte)InventoryDocumentCategory.Adjustment)
        {
            builder.OpenComponent<ImportAdjustment>(36);
            // The chosen reason is looked up by Header.ReasonTypeId. If no reason is selected or
            // the id is not in ReasonsToChoose, FirstOrDefault passes null.
            builder.AddAttribute(37, "ChosenReasonType", ReasonsToChoose.FirstOrDefault(e => e.Id == Header.ReasonTypeId));
            builder.AddAttribute(38, "Enabled", EnableDetailsEdit);
            builder.AddAttribute(39, "NewExcelStockDetail", EventCallback.Factory.Create<IEnumerable<GrnDetail>>(this, FillList));
            builder.AddAttribute(40, "PDictionary", PODictionary);
            builder.CloseComponent();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// The footer wrapper div is always emitted. The voucher reference item appears only once the
    /// header has a VoucherRefId, and the dialog receives that id's value with the voucher code.
    /// </summary>
    private void RenderFooterItems(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        if (Header.VoucherRefId != null)
        {
            builder.OpenComponent<GridItem>(1);
            builder.AddAttribute(2, "SpanAll", true);
            builder.AddAttribute(3, "Name", TranslateTxt("Voucher Reference Number"));
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<VoucherDialogComp>(0);
                content.AddAttribute(1, "SelectedId", Header.VoucherRefId.Value);
                content.AddAttribute(2, "VoucherRefCode", Header.VoucherRefCode);
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }
        builder.CloseElement();
    }

    /// <summary>
    /// Configures the new-document grid in batch mode. Edits are held in the grid until saved, new
    /// rows go at the bottom, deletes skip the confirm dialog, and editing can move on to the next
    /// row.
    /// </summary>
    private void RenderDetailsGridContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<GridEditSettings>(0);
        builder.AddAttribute(1, "AllowEditing", EnableDetailsEdit && !IsApproved);
        builder.AddAttribute(2, "AllowDeleting", EnableDetailsEdit && !IsApproved);
        // Editing, deleting and double-click editing require edit mode and an unapproved document.
        // Adding additionally requires that the document is not a bill settlement, whose lines
        // come from a referenced GRN instead.
        builder.AddAttribute(3, "AllowAdding", !IsBillSettelment && EnableDetailsEdit && !IsApproved);
        builder.AddAttribute(4, "AllowEditOnDblClick", EnableDetailsEdit && !IsApproved);
        builder.AddAttribute(5, "NewRowPosition", Syncfusion.Blazor.Grids.NewRowPosition.Bottom);
        builder.AddAttribute(6, "ShowConfirmDialog", false);
        builder.AddAttribute(7, "AllowNextRowEdit", true);
        builder.AddAttribute(8, "Mode", Syncfusion.Blazor.Grids.EditMode.Batch);
        builder.CloseComponent();

        builder.OpenComponent<GridEvents<GrnDetail>>(9);
        // Grid events go to inherited handlers. A batch add first calls CheckHeaderFields, a batch
        // delete goes to RowDeleted, and Created clears filtering once the grid exists.
        builder.AddAttribute(10, "CommandClicked", EventCallback.Factory.Create<CommandClickEventArgs<GrnDetail>>(this, CommandClicked));
        builder.AddAttribute(11, "OnBatchDelete", EventCallback.Factory.Create<BeforeBatchDeleteArgs<GrnDetail>>(this, RowDeleted));
        builder.AddAttribute(12, "OnBatchAdd", EventCallback.Factory.Create<BeforeBatchAddArgs<GrnDetail>>(this, CheckHeaderFields));
        builder.AddAttribute(13, "OnToolbarClick", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, ToolbarClickHandler));
        builder.AddAttribute(14, "Created", EventCallback.Factory.Create<object>(this, ClearFiltering));
        // The context menu gets the same edit and approval test for both of its flags. Its item
        // clicks go back to GridComp, so that reference must already be captured when a menu item
        // is chosen.
        builder.AddAttribute(15, "ContextMenuOpen", EventCallback.Factory.Create<ContextMenuOpenEventArgs<GrnDetail>>(this, (ContextMenuOpenEventArgs<GrnDetail> e) =>
        {
            this.ContextMenuOpen<GrnDetail>(e, EnableDetailsEdit && !IsApproved, EnableDetailsEdit && !IsApproved);
        }));
        builder.AddAttribute(16, "ContextMenuItemClicked", EventCallback.Factory.Create<ContextMenuClickEventArgs<GrnDetail>>(this, e => GridComp.OnContextMenuClick(e)));
        // Row select and deselect events keep the inherited selection handlers informed. The
        // actions tooltip's selected-line count is read from the active grid's SelectedRecords.
        builder.AddAttribute(17, "RowSelected", EventCallback.Factory.Create<RowSelectEventArgs<GrnDetail>>(this, RowSelectHandler));
        builder.AddAttribute(18, "RowDeselected", EventCallback.Factory.Create<RowDeselectEventArgs<GrnDetail>>(this, RowDeselectingHandler));
        builder.CloseComponent();

        builder.OpenComponent<GridAggregates>(19);
        builder.AddAttribute(20, "ChildContent", (RenderFragment)RenderTotalCostAggregate);
        builder.CloseComponent();

        builder.OpenComponent<MdGridColumns>(21);
        builder.AddAttribute(22, "ChildContent", (RenderFragment)RenderDetailColumns);
        builder.CloseComponent();
    }

    /// <summary>
    /// Adds a custom aggregate on the TotalCost field. The footer ignores the grid's aggregate
    /// context and prints GetTotalCostSum, so the total comes from the inherited calculation rather
    /// than the grid.
    /// </summary>
    private void RenderTotalCostAggregate(RenderTreeBuilder builder)
    {
        builder.OpenComponent<GridAggregate>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(aggregate =>
        {
            aggregate.OpenComponent<GridAggregateColumns>(0);
            aggregate.AddAttribute(1, "ChildContent", (RenderFragment)(columns =>
            {
                columns.OpenComponent<GridAggregateColumn>(0);
                columns.AddAttribute(1, "Field", nameof(GrnDetail.TotalCost));
                columns.AddAttribute(2, "Type", Syncfusion.Blazor.Grids.AggregateType.Custom);
                columns.AddAttribute(3, "FooterTemplate", (RenderFragment<object>)(context => footer =>
                {
                    footer.OpenElement(0, "span");
                    footer.OpenElement(1, "p");
                    footer.AddContent(2, GetTotalCostSum());
                    footer.CloseElement();
                    footer.CloseElement();
                }));
                columns.CloseComponent();
            }));
            aggregate.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Defines the new-document grid's columns. Visibility and editability are recomputed from the
    /// page flags on every render, so toggling edit mode or switching the settlement mode reshapes
    /// the grid on the next pass.
    /// </summary>
    private void RenderDetailColumns(RenderTreeBuilder builder)
    {
        // TempKey, not Id, is the hidden primary key. Batch edits, the line counter and the
        // element ids built by GetElementId all key rows by it.
        builder.OpenComponent<MdGridColumn>(0);
        builder.AddAttribute(1, "Field", nameof(GrnDetail.TempKey));
        builder.AddAttribute(2, "IsPrimaryKey", true);
        builder.AddAttribute(3, "Visible", false);
        builder.AddAttribute(4, "ShowInColumnChooser", false);
        builder.CloseComponent();

        // Id is carried as a hidden, read-only column and is kept out of the column chooser.
        builder.OpenComponent<MdGridColumn>(5);
        builder.AddAttribute(6, "Field", nameof(GrnDetail.Id));
        builder.AddAttribute(7, "AllowEditing", false);
        builder.AddAttribute(8, "Visible", false);
        builder.AddAttribute(9, "MinWidth", "20");
        builder.AddAttribute(10, "ShowInColumnChooser", false);
        builder.CloseComponent();

        // The "#" column is not editable. Its template computes and stores each row's line number
        // and flags inactive products.
        builder.OpenComponent<MdGridColumn>(11);
        builder.AddAttribute(12, "HeaderText", "#");
        builder.AddAttribute(13, "Field", nameof(GrnDetail.LineNumber));
        builder.AddAttribute(14, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Left);
        builder.AddAttribute(15, "AutoFit", true);
        builder.AddAttribute(16, "AllowEditing", false);
        builder.AddAttribute(17, "Width", "55");
        builder.AddAttribute(18, "MinWidth", "55");
        builder.AddAttribute(19, "Onkeydown", DetailKeyDown);
        builder.AddAttribute(20, "Template", (RenderFragment<object>)LineNumberTemplate);
        builder.CloseComponent();

        // Product code and product name are editable only in edit mode and never in bill
        // settlement, where the product set is fixed by the referenced document.
        builder.OpenComponent<MdGridColumn>(21);
        builder.AddAttribute(22, "HeaderText", TranslateTxt("Product Code"));
        builder.AddAttribute(23, "Field", nameof(GrnDetail.ProductCode));
        builder.AddAttribute(24, "AllowEditing", EnableDetailsEdit && !IsBillSettelment);
        builder.AddAttribute(25, "AutoFit", true);
        builder.AddAttribute(26, "MinWidth", "150");
        builder.AddAttribute(27, "AllowSorting", false);
        builder.AddAttribute(28, "Onkeydown", DetailKeyDown);
        builder.AddAttribute(29, "Template", (RenderFragment<object>)ProductCodeTemplate);
        builder.AddAttribute(30, "EditTemplate", (RenderFragment<object>)ProductCodeEditTemplate);
        builder.CloseComponent();

        builder.OpenComponent<MdGridColumn>(31);
        builder.AddAttribute(32, "HeaderText", TranslateTxt("Product Name"));
        builder.AddAttribute(33, "Field", nameof(GrnDetail.ProductName));
        builder.AddAttribute(34, "AllowEditing", EnableDetailsEdit && !IsBillSettelment);
        builder.AddAttribute(35, "MinWidth", "280");
        builder.AddAttribute(36, "Width", "280");
        builder.AddAttribute(37, "MaxWidth", "280");
        builder.AddAttribute(38, "Onkeydown", DetailKeyDown);
        builder.AddAttribute(39, "Template", (RenderFragment<object>)ProductNameTemplate);
        builder.AddAttribute(40, "EditTemplate", (RenderFragment<object>)ProductNameEditTemplate);
        builder.CloseComponent();

        // Category is hidden by default but listed in the column chooser. Its template falls back
        // to an empty GrnDetail when the context is not a row.
        builder.OpenComponent<MdGridColumn>(41);
        builder.AddAttribute(42, "HeaderText", TranslateTxt("Category"));
        builder.AddAttribute(43, "Field", nameof(GrnDetail.CategoryName));
        builder.AddAttribute(44, "AllowEditing", false);
        builder.AddAttribute(45, "ShowInColumnChooser", true);
        builder.AddAttribute(46, "AutoFit", true);
        builder.AddAttribute(47, "Visible", false);
        builder.AddAttribute(48, "MinWidth", "200");
        builder.AddAttribute(49, "Onkeydown", DetailKeyDown);
        builder.AddAttribute(50, "Template", (RenderFragment<object>)(context => template =>
        {
            var detail = context as GrnDetail ?? new GrnDetail();
            template.OpenComponent<CategoryColumn>(0);
            template.AddAttribute(1, "Context", detail);
            template.CloseComponent();
        }));
        builder.CloseComponent();

        // The packing column is bound to UnitOfMeasuresId and placed at index 4. ColumnWidth sets
        // both its width and minimum width.
        builder.OpenComponent<MdGridColumn>(51);
        builder.AddAttribute(52, "HeaderText", TranslateTxt("Packing"));
        builder.AddAttribute(53, "Field", nameof(GrnDetail.UnitOfMeasuresId));
        builder.AddAttribute(54, "AutoFit", true);
        builder.AddAttribute(55, "Index", 4);
        builder.AddAttribute(56, "AllowEditing", EnableDetailsEdit && !IsBillSettelment);
        builder.AddAttribute(57, "AllowSorting", false);
        builder.AddAttribute(58, "MinWidth", ColumnWidth);
        builder.AddAttribute(59, "Width", ColumnWidth);
        builder.AddAttribute(60, "Onkeydown", DetailKeyDown);
        builder.AddAttribute(61, "Template", (RenderFragment<object>)PackingTemplate);
        builder.AddAttribute(62, "EditTemplate", (RenderFragment<object>)PackingEditTemplate);
        builder.CloseComponent();

        // In a normal adjustment the quantity column's header comes from GetColumnQtyName. The
        // column is shown, and offered in the chooser, only when QtyDiffChange or
        // StockQuantityChange is set.
        if (!IsBillSettelment)
        {
            builder.OpenComponent<MdGridColumn>(63);
            builder.AddAttribute(64, "HeaderText", GetColumnQtyName());
            builder.AddAttribute(65, "Field", nameof(GrnDetail.Qty));
            builder.AddAttribute(66, "AllowEditing", EnableDetailsEdit);
            builder.AddAttribute(67, "Visible", QtyDiffChange || StockQuantityChange);
            builder.AddAttribute(68, "ShowInColumnChooser", QtyDiffChange || StockQuantityChange);
            builder.AddAttribute(69, "MinWidth", "140");
            builder.AddAttribute(70, "Width", "140");
            builder.AddAttribute(71, "Onkeydown", DetailKeyDown);
            builder.AddAttribute(72, "EditTemplate", (RenderFragment<object>)QtyEditTemplate);
            builder.AddAttribute(73, "Template", (RenderFragment<object>)QtyTemplate);
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<MdGridColumn>(74);
            builder.AddAttribute(75, "HeaderText", TranslateTxt("Qty"));
            builder.AddAttribute(76, "Field", nameof(GrnDetail.Qty));
            builder.AddAttribute(77, "AllowEditing", EnableDetailsEdit);
            builder.AddAttribute(78, "Visible", true);
            builder.AddAttribute(79, "MinWidth", "140");
            builder.AddAttribute(80, "Width", "140");
            builder.AddAttribute(81, "Onkeydown", DetailKeyDown);
            builder.AddAttribute(82, "EditTemplate", (RenderFragment<object>)BillQtyEditTemplate);
            builder.AddAttribute(83, "Template", (RenderFragment<object>)(context => template =>
            {
                var d = context as GrnDetail ?? new GrnDetail();
                var countString = string.Format(UserCurrencyFormat, d.Qty);
                template.OpenElement(0, "span");
                template.AddContent(1, countString);
                template.CloseElement();
            }));
            builder.CloseComponent();
        }

        // Book Qty is read-only. Its template converts StockQuantity into the row's unit and,
        // after posting, can subtract the entered quantity.
        builder.OpenComponent<MdGridColumn>(84);
        builder.AddAttribute(85, "HeaderText", TranslateTxt("Book Qty"));
        builder.AddAttribute(86, "Field", nameof(GrnDetail.StockQuantity));
        builder.AddAttribute(87, "AllowEditing", false);
        builder.AddAttribute(88, "MinWidth", "140");
        builder.AddAttribute(89, "Width", "140");
        builder.AddAttribute(90, "Onkeydown", DetailKeyDown);
        builder.AddAttribute(91, "Template", (RenderFragment<object>)BookQtyTemplate);
        builder.CloseComponent();

        // The next column is also bound to StockQuantity, but its template shows a computed
        // difference. The header reads "Qty Difference" when StockQuantityChange is set and
        // "Physical Qty" otherwise.
        var qtyDifferenceText = StockQuantityChange ? TranslateTxt("Qty Difference") : TranslateTxt("Physical Qty");

        builder.OpenComponent<MdGridColumn>(92);
        builder.AddAttribute(93, "HeaderText", qtyDifferenceText);
        builder.AddAttribute(94, "Field", nameof(GrnDetail.StockQuantity));
        builder.AddAttribute(95, "AllowEditing", false);
        builder.AddAttribute(96, "Visible", QtyDiffChange || StockQuantityChange);
        builder.AddAttribute(97, "ShowInColumnChooser", QtyDiffChange || StockQuantityChange);
        builder.AddAttribute(98, "MinWidth", "140");
        builder.AddAttribute(99, "Width", "140");
        builder.AddAttribute(100, "Onkeydown", DetailKeyDown);
        builder.AddAttribute(101, "Template", (RenderFragment<object>)QtyDifferenceTemplate);
        builder.CloseComponent();

        // Old Cost exists only in bill settlement. It shows the row's Price, and the column is not
        // editable in the grid.
        if (IsBillSettelment)
        {
            builder.OpenComponent<MdGridColumn>(102);
            builder.AddAttribute(103, "HeaderText", TranslateTxt("Old Cost"));
            builder.AddAttribute(104, "Field", nameof(GrnDetail.Price));
            builder.AddAttribute(105, "AllowEditing", false);
            builder.AddAttribute(106, "Visible", IsBillSettelment);
            builder.AddAttribute(107, "MinWidth", "140");
            builder.AddAttribute(108, "Width", "140");
            builder.AddAttribute(109, "Onkeydown", DetailKeyDown);
            builder.AddAttribute(110, "EditTemplate", (RenderFragment<object>)(context => template =>
            {
                var PODetail = context as GrnDetail ?? new GrnDetail();
                var elementId = PODetail.GetElementId(nameof(GrnDetail.Price));
                template.OpenComponent<MdNumericTextBox<double?>>(0);
                template.AddAttribute(1, "ID", elementId);
                // The price box is read-only once the row has a product. Its change handler passes
                // the row to ChangesHappend rather than just setting the flag.
                template.AddAttribute(2, "ReadOnly", PODetail.HasProduct);
                template.AddAttribute(3, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => ChangesHappend(PODetail)));
                template.AddAttribute(4, "Value", PODetail.Price);
                template.AddAttribute(5, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => PODetail.Price = value));
                template.CloseComponent();
            }));
            builder.CloseComponent();
        }

        // Cost is editable only in edit mode with AllowCostChange. Even then, the numeric box is
        // read-only for rows that already have a product.
        builder.OpenComponent<MdGridColumn>(111);
        builder.AddAttribute(112, "HeaderText", TranslateTxt("Cost"));
        builder.AddAttribute(113, "Field", nameof(GrnDetail.UnitCost));
        builder.AddAttribute(114, "AllowEditing", EnableDetailsEdit && AllowCostChange);
        builder.AddAttribute(115, "Visible", true);
        builder.AddAttribute(116, "MinWidth", "140");
        builder.AddAttribute(117, "Width", "140");
        builder.AddAttribute(118, "Onkeydown", DetailKeyDown);
        builder.AddAttribute(119, "EditTemplate", (RenderFragment<object>)(context => template =>
        {
            var PODetail = context as GrnDetail ?? new GrnDetail();
            var elementId = PODetail.GetElementId(nameof(GrnDetail.UnitCost));
            template.OpenComponent<MdNumericTextBox<double>>(0);
            template.AddAttribute(1, "ID", elementId);
            template.AddAttribute(2, "ReadOnly", PODetail.HasProduct);
            // A cost edit only raises IsChangesHappend. TotalCost is recomputed when the
            // quantity-difference template next renders.
            template.AddAttribute(3, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => { IsChangesHappend = true; }));
            template.AddAttribute(4, "Value", PODetail.UnitCost);
            template.AddAttribute(5, "ValueChanged", EventCallback.Factory.Create<double>(this, value => PODetail.UnitCost = value));
            template.CloseComponent();
        }));
        builder.AddAttribute(120, "Template", (RenderFragment<object>)(context => template =>
        {
            var detail = context as GrnDetail;
            var UnitCost = string.Format(UserCurrencyFormat, detail.UnitCost);
            template.OpenElement(0, "span");
            template.AddContent(1, UnitCost);
            template.CloseElement();
        }));
        builder.CloseComponent();

        // Total Cost is display-only, formatted with UserCurrencyFormat. The value it shows is
        // written by QtyDifferenceTemplate through GetTotalCost.
        builder.OpenComponent<MdGridColumn>(121);
        builder.AddAttribute(122, "HeaderText", TranslateTxt("Total Cost"));
        builder.AddAttribute(123, "Field", nameof(GrnDetail.TotalCost));
        builder.AddAttribute(124, "AllowEditing", false);
        builder.AddAttribute(125, "Visible", true);
        builder.AddAttribute(126, "MinWidth", "140");
        builder.AddAttribute(127, "Width", "140");
        builder.AddAttribute(128, "Onkeydown", DetailKeyDown);
        builder.AddAttribute(129, "Template", (RenderFragment<object>)(context => template =>
        {
            var detail = context as GrnDetail;
            var UnitCost = string.Format(UserCurrencyFormat, detail.TotalCost);
            template.OpenElement(0, "span");
            template.AddContent(1, UnitCost);
            template.CloseElement();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Rendering this cell also assigns detail.LineNumber, so the stored line number follows the
    /// row's position as computed by GetRowCounterPaging for its TempKey.
    /// </summary>
    private RenderFragment LineNumberTemplate(object context) => builder =>
    {
        var detail = context as GrnDetail ?? new GrnDetail();
        detail.LineNumber = GetRowCounterPaging(detail.TempKey).Result;
        // A row whose product is missing counts as active. The warning tooltip appears only when
        // Products.Disabled is true.
        var isInactiveProduct = detail.Products?.Disabled ?? false;

        builder.OpenElement(0, "span");
        builder.AddContent(1, detail.LineNumber);
        builder.CloseElement();

        builder.OpenComponent<WarningToolTip>(2);
        builder.AddAttribute(3, "Visible", isInactiveProduct);
        builder.AddAttribute(4, "ToolTip", TranslateTxt("This product is inactive"));
        builder.CloseComponent();
    };

    /// <summary>
    /// The cell's CSS class comes from ValidateProductCode, so a code that fails validation is
    /// styled differently without blocking the edit.
    /// </summary>
    private RenderFragment ProductCodeTemplate(object context) => builder =>
    {
        var productCode = (context as GrnDetail).ProductCode;
        builder.OpenElement(0, "span");
        builder.AddAttribute(1, "class", ValidateProductCode(productCode));
        builder.AddContent(2, productCode);
        builder.CloseElement();
    };

    /// <summary>
    /// The edit box's element id is derived from the row and field, and focusing it calls
    /// FocusTextBox with that same id.
    /// </summary>
    private RenderFragment ProductCodeEditTemplate(object context) => builder =>
    {
        var PODetail = context as GrnDetail ?? new GrnDetail();
        var elementId = PODetail.GetElementId(nameof(GrnDetail.ProductCode));

        builder.OpenComponent<SfTextBox>(0);
        builder.AddAttribute(1, "ID", elementId);
        builder.AddAttribute(2, "OnFocus", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.FocusEventArgs>(this, () => FocusTextBox(elementId)));
        builder.AddAttribute(3, "Enabled", true);
        // On change the code is trimmed first, so surrounding spaces never reach the lookup. Then
        // the change flag is raised, and AutoFill fills the row from the product found.
        builder.AddAttribute(4, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, async () =>
        {
            PODetail.ProductCode = PODetail.ProductCode?.Trim();
            IsChangesHappend = true;
            await AutoFill(PODetail);
        }));
        builder.AddAttribute(5, "Value", PODetail.ProductCode);
        builder.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create<string>(this, value => PODetail.ProductCode = value));
        builder.AddAttribute(7, "ValueExpression", (Expression<Func<string>>)(() => PODetail.ProductCode));
        builder.CloseComponent();
    };

    private RenderFragment ProductNameTemplate(object context) => builder =>
    {
        var detailI = context as GrnDetail ?? new GrnDetail();
        builder.OpenElement(0, "span");
        builder.AddAttribute(1, "title", detailI.ProductName);
        builder.AddContent(2, detailI.ProductName);
        builder.CloseElement();
    };

    /// <summary>
    /// Name editing combines a product combo box with a search button in one div. Choosing from the
    /// combo sends the product's SKU and id to NameChosen for this row.
    /// </summary>
    private RenderFragment ProductNameEditTemplate(object context) => builder =>
    {
        var PODetail = context as GrnDetail ?? new GrnDetail();

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "disc_div");

        builder.OpenComponent<ProductComboBox>(2);
        // If the combo clears its selection, e is null and NameChosen receives null for both SKU
        // and id.
        builder.AddAttribute(3, "OnProductSelect", EventCallback.Factory.Create<ProductComboBox.ProductComboBoxList>(this, async (ProductComboBox.ProductComboBoxList e) => await NameChosen(e?.Sku, e?.Id, PODetail)));
        builder.AddAttribute(4, "ProductId", PODetail.ProductId);
        builder.AddAttribute(5, "ProductIdChanged", EventCallback.Factory.Create<int>(this, value => PODetail.ProductId = value));
        builder.CloseComponent();

        builder.OpenComponent<MdButton>(6);
        // TabIndex -1 keeps the search button out of keyboard tab order, so tabbing moves between
        // cells. The button opens the product search dialog for this row.
        builder.AddAttribute(7, "TabIndex", -1);
        builder.AddAttribute(8, "Width", "25px");
        builder.AddAttribute(9, "Height", "25px");
        builder.AddAttribute(10, "OnClick", EventCallback.Factory.Create(this, () => ShowProductSearchModel(PODetail)));
        builder.AddAttribute(11, "IconClass", "fa-solid fa-magnifying-glass");
        builder.CloseComponent();

        builder.CloseElement();
    };

    /// <summary>
    /// Rows without loaded Products render an empty packing cell. Otherwise the unit chooser is
    /// shown in text-only mode with the same unit bindings as the edit template.
    /// </summary>
    private RenderFragment PackingTemplate(object context) => builder =>
    {
        var PODetail = context as GrnDetail;
        if (PODetail.Products != null)
        {
            builder.OpenComponent<ProductUnitChooseComp>(0);
            builder.AddAttribute(1, "ProductPO", PODetail.Products);
            builder.AddAttribute(2, "OnlyText", true);
            AddProductUnitBindings(builder, PODetail);
            builder.CloseComponent();
        }
    };

    /// <summary>
    /// When a unit is chosen, the grid's pending edit is ended before the change flag is set. The
    /// argument-carrying event also recalculates price for the new unit through
    /// ChangeUOMCalculatePrice.
    /// </summary>
    private RenderFragment PackingEditTemplate(object context) => builder =>
    {
        var PODetail = context as GrnDetail;
        if (PODetail.Products != null)
        {
            builder.OpenComponent<ProductUnitChooseComp>(0);
            builder.AddAttribute(1, "ProductPO", PODetail.Products);
            builder.AddAttribute(2, "OnChoseUnit", EventCallback.Factory.Create<ProductUnitPO>(this, async () =>
            {
                await DetailsGrid.EndEditAsync();
                IsChangesHappend = true;
            }));
            builder.AddAttribute(3, "OnChoseUnitWithArgs", EventCallback.Factory.Create<ProductUnitChooseComp.UOMChooseArgs>(this, (ProductUnitChooseComp.UOMChooseArgs e) =>
            {
                ChangeUOMCalculatePrice(e, PODetail);
            }));
            AddProductUnitBindings(builder, PODetail);
            builder.CloseComponent();
        }
    };

    /// <summary>
    /// Binds the row's unit id, unit-of-measure id, package type and ratio both ways. It uses
    /// sequence numbers 10 to 17 so they stay distinct from the 0 to 3 used by both callers.
    /// </summary>
    private void AddProductUnitBindings(RenderTreeBuilder builder, GrnDetail detail)
    {
        builder.AddAttribute(10, "ProductUnitId", detail.ProductUnitId);
        builder.AddAttribute(11, "ProductUnitIdChanged", EventCallback.Factory.Create<int?>(this, value => detail.ProductUnitId = value));
        builder.AddAttribute(12, "UoMId", detail.UnitOfMeasuresId);
        builder.AddAttribute(13, "UoMIdChanged", EventCallback.Factory.Create<byte>(this, value => detail.UnitOfMeasuresId = value));
        builder.AddAttribute(14, "TypeId", detail.PackageUnitTypeId);
        builder.AddAttribute(15, "TypeIdChanged", EventCallback.Factory.Create<byte>(this, value => detail.PackageUnitTypeId = value));
        builder.AddAttribute(16, "Ratio", detail.PackageUnitRatio);
        builder.AddAttribute(17, "RatioChanged", EventCallback.Factory.Create<decimal>(this, value => detail.PackageUnitRatio = value));
    }

    /// <summary>
    /// Quantity editing writes Qty through ValueChanged. On change, the grid is refreshed, Qty is
    /// copied into EnteredQty, and IsChangesHappend is set.
    /// </summary>
    private RenderFragment QtyEditTemplate(object context) => builder =>
    {
        var PODetail = context as GrnDetail ?? new GrnDetail();
        var elementId = PODetail.GetElementId(nameof(GrnDetail.Qty));

        builder.OpenComponent<MdNumericTextBox<double>>(0);
        builder.AddAttribute(1, "ID", elementId);
        builder.AddAttribute(2, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () =>
        {
            DetailsGrid.Refresh();
            PODetail.EnteredQty = PODetail.Qty;
            IsChangesHappend = true;
        }));
        builder.AddAttribute(3, "Value", PODetail.Qty);
        builder.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<double>(this, value => PODetail.Qty = value));
        builder.CloseComponent();
    };

    /// <summary>
    /// Once the document is posted and StockQuantityChange is set, the cell shows StockQuantity
    /// converted into the row's unit instead of Qty. Either value is formatted and followed by " x
    /// " and the unit name.
    /// </summary>
    private RenderFragment QtyTemplate(object context) => builder =>
    {
        var detail = context as GrnDetail;
        // For example, with a posted status, StockQuantityChange on, converted stock 10 and Qty 3,
        // the cell shows 10. If the status is not posted, it shows 3.
        var qty = InventoryDocumentStatuses.PostedStatusIds.Contains(Header.DocumentStatusId) && StockQuantityChange ? ConvertFromBaseToUnit(detail.StockQuantity, detail.PackageUnitTypeId, detail.PackageUnitRatio) : detail.Qty;
        var qtyText = string.Format(UserCurrencyFormat, qty);
        var UnitName = detail.ChosenProductUnit?.UnitOfMeasure.UnitName;

        builder.OpenElement(0, "span");
        builder.AddContent(1, qtyText);
        builder.AddContent(2, " x ");
        builder.AddContent(3, UnitName);
        builder.CloseElement();
    };

    /// <summary>
    /// In bill settlement, quantity is editable only when StockQuantityChange is set, and its
    /// change handler is ChangesHappend for the row. Otherwise the raw Qty is written as plain
    /// text.
    /// </summary>
    private RenderFragment BillQtyEditTemplate(object context) => builder =>
    {
        var PODetail = context as GrnDetail ?? new GrnDetail();
        var elementId = PODetail.GetElementId(nameof(GrnDetail.Qty));

        if (StockQuantityChange)
        {
            builder.OpenComponent<MdNumericTextBox<double>>(0);
            builder.AddAttribute(1, "ID", elementId);
            builder.AddAttribute(2, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => ChangesHappend(PODetail)));
            builder.AddAttribute(3, "Value", PODetail.Qty);
            builder.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<double>(this, value => PODetail.Qty = value));
            builder.CloseComponent();
        }
        else
        {
            builder.AddContent(5, PODetail.Qty);
        }
    };

    /// <summary>
    /// The book quantity is StockQuantity converted into the row's unit. After posting with
    /// StockQuantityChange, the entered quantity is taken off again.
    /// </summary>
    private RenderFragment BookQtyTemplate(object context) => builder =>
    {
        var detail = context as GrnDetail;
        var stockQtyTotal = ConvertFromBaseToUnit(detail.StockQuantity, detail.PackageUnitTypeId, detail.PackageUnitRatio);

        // For example, converted stock 10 and Qty 3 on a posted document with StockQuantityChange
        // give 10 - 3 = 7. In any other case the cell shows 10.
        var stockQty = InventoryDocumentStatuses.PostedStatusIds.Contains(Header.DocumentStatusId) && StockQuantityChange ? stockQtyTotal - detail.Qty : stockQtyTotal;
        var stockQtyText = string.Format(UserCurrencyFormat, stockQty);
        var UnitName = detail.ChosenProductUnit?.UnitOfMeasure.UnitName;

        builder.OpenElement(0, "span");
        builder.AddContent(1, stockQtyText);
        builder.AddContent(2, " x ");
        builder.AddContent(3, UnitName);
        builder.CloseElement();
    };

    /// <summary>
    /// Computes the displayed difference and stores it on the row, then recomputes TotalCost from
    /// it. As a result, the footer total and the Total Cost column depend on this cell having
    /// rendered.
    /// </summary>
    private RenderFragment QtyDifferenceTemplate(object context) => builder =>
    {
        var detail = context as GrnDetail;
        var stockQtyTotal = ConvertFromBaseToUnit(detail.StockQuantity, detail.PackageUnitTypeId, detail.PackageUnitRatio);

        // Before posting, or without StockQuantityChange, the difference is Qty minus converted
        // stock: Qty 12 and stock 10 give 12 + (10 * -1) = 2. Posted with StockQuantityChange, it
        // is Qty alone.
        var stockQty = !InventoryDocumentStatuses.PostedStatusIds.Contains(Header.DocumentStatusId) || !StockQuantityChange ? detail.Qty + (stockQtyTotal * -1) : detail.Qty;

        // QtyDiffChange reverses the sign: stock 10 and Qty 12 give 10 - 12 = -2. After posting
        // under QtyDiffChange the cell shows the converted stock itself, 10.
        var qty = QtyDiffChange ? stockQtyTotal - detail.Qty : stockQty;
        if (QtyDiffChange && InventoryDocumentStatuses.PostedStatusIds.Contains(Header.DocumentStatusId))
            qty = stockQtyTotal;
        var qtyText = string.Format(UserCurrencyFormat, qty);
        // QtyDifference is written on every render, so any later change to Qty or StockQuantity
        // appears here on the next grid redraw.
        detail.QtyDifference = qty;
        detail.TotalCost = GetTotalCost(detail);
        var UnitName = detail.ChosenProductUnit?.UnitOfMeasure.UnitName;

        builder.OpenElement(0, "span");
        builder.AddContent(1, qtyText);
        builder.AddContent(2, " x ");
        builder.AddContent(3, UnitName);
        builder.CloseElement();
    };
}
