/*
 * Builds, in C#, the render tree of a page for editing an asset document: header fields, a
 * batch-edited grid of detail rows, totals and terms. The whole page body sits inside a Perm
 * component. Perm's permission dictionary is stored in Perms, and nothing of the body renders
 * unless RenderPage is true. The layout's areas are filled by separate fragment methods that read
 * POHeader and flags such as IsEditing, IsApproved, ShowSaveButton and isNew. Several grid cell
 * templates also recalculate or write row fields while they render, so drawing the grid keeps line
 * values in step with the header settings. Edits return through ValueChanged bindings into
 * POHeader or the row, and OnChange handlers then recompute discount and tax.
 */
using Blazored.LocalStorage;
using EldeLin.Application.Shared.Extensions;
using EldeLin.Application.Shared.Helpers;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Web;
using UiChangeEventArgs = Microsoft.AspNetCore.Components.ChangeEventArgs;
using EldeLin.Blazor.Shared.Components.CommonUI;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    public partial class AssetsPOBatch : AssetsPOBatchBase
    {
        /// <summary>
        /// Name of a valueless attribute stamped on each element built here in C#. It is the same
        /// marker written into the literal markup strings and the style block, so elements built in
        /// code and those written as markup carry the same attribute. Helpers such as RenderSpan
        /// and RenderLabelDiv add it as well.
        /// </summary>
        private const string CssScope = "b-f7k0qzoytj";

        /// <summary>
        /// Supplied by Blazor's dependency injection when the component is created; nothing in this
        /// class assigns it.
        /// </summary>
        [Inject] HttpClient Http { get; set; }

        /// <summary>
        /// Emits the permission-gated body first. The three modal components and the style block
        /// come after it and sit outside the gate, so they are emitted whatever Perm or RenderPage
        /// decide. Sequence numbers jump from 2 to 875 because 3 through 874 are the numbers used
        /// inside the body's fragment methods. Keeping them distinct means each number marks one
        /// spot in the page.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Perm>(0);
            builder.AddAttribute(1, "ScreenCode", ScreenCode);
            // Perm invokes this fragment with its permission dictionary. The nested lambda adapts
            // RenderPermittedContent into a RenderFragment<Dictionary<string,string>>, so every
            // render of Perm's content hands the current dictionary in.
            builder.AddAttribute(2, "ChildContent", (RenderFragment<Dictionary<string, string>>)(perm => content => RenderPermittedContent(content, perm)));
            builder.CloseComponent();
            builder.AddMarkupContent(875, "\n\n\n");
            builder.OpenComponent<SearchAssetsComponent>(876);
            // A product picked in the search modal comes back as an AssetMasterListView and is
            // passed to SaveSearchedProduct.
            builder.AddAttribute(877, "OnProductSelected", EventCallback.Factory.Create<AssetMasterListView>(this, SaveSearchedProduct));
            // Component reference captures run when the child instance is created. SearchModal,
            // ProductHistoryModal and AddProductReferenceComp therefore stay null until the first
            // render has completed.
            builder.AddComponentReferenceCapture(878, value => SearchModal = (SearchAssetsComponent)value);
            builder.CloseComponent();
            builder.AddMarkupContent(879, "\n\n");
            builder.OpenComponent<ProductHistoryComponentV2<ProductForSearch>>(880);
            builder.AddComponentReferenceCapture(881, value => ProductHistoryModal = (ProductHistoryComponentV2<ProductForSearch>)value);
            builder.CloseComponent();
            builder.AddMarkupContent(882, "\n\n");
            builder.OpenComponent<AddProductReference>(883);
            // AddProductReference reports each new reference string to NewProRefAdded.
            builder.AddAttribute(884, "ProductRef", EventCallback.Factory.Create<string>(this, NewProRefAdded));
            builder.AddComponentReferenceCapture(885, value => AddProductReferenceComp = (AddProductReference)value);
            builder.CloseComponent();
            builder.AddMarkupContent(886, "\n\n\n\n");
            // Literal style markup re-emitted on every render. Its e-attr rule gives the
            // not-allowed cursor to grid cells whose CustomAttributes carry that class in
            // RenderColumns.
            builder.AddMarkupContent(887, "<style b-f7k0qzoytj>\n\n    .card-style {\n        background-color: white;\n        box-shadow: 0px 3px 6px #00000029;\n        border: 1px solid #BCE0FD;\n        border-radius: 10px;\n        display: flex;\n        flex-direction: column;\n        gap: 1rem;\n        margin-top: 1rem;\n    }\n\n    .e-grid .e-gridcontent {\n    }\n\n    .terms-container {\n        display: grid;\n        grid-template-columns: 50% 50%;\n    }\n\n    .e-attr {\n        cursor: not-allowed;\n    }\n\n    .price-warning {\n        background-color: #FB8792;\n    }\n\n        .price-warning:hover {\n            background-color: #FB8792;\n        }\n\n    .price-ok {\n        background-color: rgba(40, 167, 69, 0.5);\n    }\n\n</style>");
        }

        /// <summary>
        /// Assigns Perms on every call, before the RenderPage check, so Perms holds the latest
        /// dictionary even while the body is suppressed. When RenderPage is false the layout is not
        /// emitted at all, but the modals from BuildRenderTree still are.
        /// </summary>
        private void RenderPermittedContent(RenderTreeBuilder builder, Dictionary<string, string> perm)
        {
            Perms = perm;
            if (!RenderPage)
                return;

            // TransactionDetailsLayout receives each page area as a separate RenderFragment. Each
            // attribute's sequence sits just below the first number its fragment uses. For
            // example, LeftButtons is at 7 and RenderLeftButtons starts at 8; GridDiv is at 284
            // and RenderDetailsGrid starts at 285.
            builder.OpenComponent<TransactionDetailsLayout>(3);
            builder.AddAttribute(4, "DocumentTypeId", DocumentTypeId);
            builder.AddAttribute(5, "BaseRoute", BaseRoute);
            builder.AddAttribute(6, "RefNo", POHeader.ReferenceNumber);
            builder.AddAttribute(7, "LeftButtons", (RenderFragment)RenderLeftButtons);
            builder.AddAttribute(18, "RightButtons", (RenderFragment)RenderRightButtons);
            builder.AddAttribute(38, "HeaderLeft", (RenderFragment)RenderHeaderLeft);
            builder.AddAttribute(45, "HeaderRight", (RenderFragment)RenderHeaderRight);
            builder.AddAttribute(85, "HeaderInfo", (RenderFragment)RenderHeaderInfo);
            builder.AddAttribute(284, "GridDiv", (RenderFragment)RenderDetailsGrid);
            builder.AddAttribute(794, "FooterTableItems", (RenderFragment)RenderFooterTotals);
            builder.AddAttribute(849, "FooterItems", (RenderFragment)RenderFooterTerms);
            builder.CloseComponent();
        }

        private void RenderLeftButtons(RenderTreeBuilder builder)
        {
            // Save and Discard exist only while ShowSaveButton is true. Controls such as the
            // representative search and the Exact Qty checkbox set that flag, so the first such
            // edit makes these two buttons appear.
            if (!ShowSaveButton)
                return;

            builder.OpenComponent<MdButton>(8);
            // Wrapped in a lambda so SaveBatchHandler is called with no arguments from the
            // button's click callback.
            builder.AddAttribute(9, "OnClick", EventCallback.Factory.Create(this, () => SaveBatchHandler()));
            builder.AddAttribute(10, "IconClass", "fas fa-save");
            builder.AddAttribute(11, "ChildContent", (RenderFragment)(content => content.AddContent(12, TranslateTxt("Save"))));
            builder.CloseComponent();
            builder.OpenComponent<MdButton>(13);
            // Discard is handed over directly as the click handler. It sits in the same block as
            // Save, so both appear and disappear together.
            builder.AddAttribute(14, "OnClick", EventCallback.Factory.Create(this, Discard));
            builder.AddAttribute(15, "IconClass", "fa-solid fa-arrow-rotate-left");
            builder.AddAttribute(16, "ChildContent", (RenderFragment)(content => content.AddContent(17, TranslateTxt("Discard Changes"))));
            builder.CloseComponent();
        }

        private void RenderRightButtons(RenderTreeBuilder builder)
        {
            // The right-side actions appear only for a saved document with no pending edits. While
            // ShowSaveButton is true or the document is new, this area stays empty. The user must
            // therefore save or discard before Approve, UnApprove, print or re-order become
            // available.
            if (ShowSaveButton || isNew)
                return;

            // isNew is already known to be false here, so Approve shows for every saved document
            // that is not yet approved. The full-screen loading type covers the page while the
            // approval runs.
            if (!IsApproved && !isNew)
            {
                builder.OpenComponent<MdButton>(19);
                builder.AddAttribute(20, "IconClass", "fa-solid fa-check");
                builder.AddAttribute(21, "LoadingType", MdButton.LoadingTypes.FullScreen);
                builder.AddAttribute(22, "OnClick", EventCallback.Factory.Create(this, Approve));
                builder.AddAttribute(23, "ChildContent", (RenderFragment)(content => content.AddContent(24, TranslateTxt("Approve"))));
                builder.CloseComponent();
            }
            // Un-approving needs both the AllowUnapprove flag and a header status id of 2; if
            // either one is missing, the button is not rendered.
            if (AllowUnapprove && POHeader.DocumentStatusId == 2)
            {
                builder.OpenComponent<MdButton>(25);
                builder.AddAttribute(26, "OnClick", EventCallback.Factory.Create(this, UnApprove));
                builder.AddAttribute(27, "LoadingType", MdButton.LoadingTypes.FullScreen);
                builder.AddAttribute(28, "ChildContent", (RenderFragment)(content => content.AddContent(29, TranslateTxt("UnApprove"))));
                builder.CloseComponent();
            }
            // The print component gets a route built from the current header Id. For example, Id
            // 57 gives api/AssetsDocument/Header/57. It renders for every saved document that has
            // no pending edits.
            builder.OpenComponent<PrintReport>(30);
            builder.AddAttribute(31, "URL", $"api/AssetsDocument/Header/{POHeader.Id}");
            builder.CloseComponent();
            // RE-ORDER needs all three conditions at once: the document is approved, its type id
            // is 21, and Defecit is true. It then runs NewPOFromSQ behind a full-screen loading
            // overlay.
            if (IsApproved && POHeader.DocumentTypeId == 21 && Defecit)
            {
                builder.OpenComponent<MdButton>(32);
                builder.AddAttribute(33, "IconClass", "fa-solid fa-check");
                builder.AddAttribute(34, "OnClick", EventCallback.Factory.Create(this, NewPOFromSQ));
                builder.AddAttribute(35, "LoadingType", MdButton.LoadingTypes.FullScreen);
                builder.AddAttribute(36, "ChildContent", (RenderFragment)(content => content.AddContent(37, TranslateTxt("RE-ORDER"))));
                builder.CloseComponent();
            }
        }

        private void RenderHeaderLeft(RenderTreeBuilder builder)
        {
            // A saved document shows its reference number and an audit history component queried
            // by header Id. A new one shows only the translated word Draft.
            if (!isNew)
            {
                builder.AddContent(39, POHeader.ReferenceNumber);
                builder.OpenComponent<EldeLin.Blazor.Shared.AccountingPages.Components.TransactionHistory>(40);
                builder.AddAttribute(41, "Route", $"api/AssetsDocument/getDocumentHeaderAudits?headerId={POHeader.Id}");
                builder.CloseComponent();
                return;
            }
            // The return above keeps the Draft label away from saved documents. Only new documents
            // reach this line.
            RenderSpan(builder, 42, TranslateTxt("Draft"));
        }

        private void RenderHeaderRight(RenderTreeBuilder builder)
        {
            // The retrieve-from-reference box needs four conditions together: a new document, edit
            // mode, an empty DocumentRefNumber, and ShowRetrieveBox() returning true. Because the
            // && chain short-circuits, ShowRetrieveBox() is evaluated only when the first three
            // conditions hold.
            if (isNew && IsEditing && SystemClassesExtensions.IsNullOrEmpty(POHeader.DocumentRefNumber) && ShowRetrieveBox())
            {
                builder.OpenElement(46, "div");
                builder.AddAttribute(47, "class", "retreive-div");
                builder.AddAttribute(48, CssScope);
                RenderSpan(builder, 49, TranslateTxt("Retrieve from reference"));
                builder.AddMarkupContent(52, "\n");
                builder.OpenElement(53, "span");
                builder.AddAttribute(54, CssScope);
                builder.OpenComponent<SfTextBox>(55);
                builder.AddAttribute(56, "Value", RetreiveReference);
                // Hand-written two-way binding. ValueChanged stores typed text in
                // RetreiveReference, and ValueExpression names that member for the text box. The
                // text therefore stays in the field until the download button calls RetreiveData.
                builder.AddAttribute(57, "ValueChanged", EventCallback.Factory.Create<string>(this, value => RetreiveReference = value));
                builder.AddAttribute(58, "ValueExpression", (Expression<Func<string>>)(() => RetreiveReference));
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(59, "\n");
                builder.OpenComponent<TransactionListBrowse>(60);
                // Picking a document in the browse list calls ReRetrieveData with its reference
                // number. The header's DocumentTypeId is passed to the list as well.
                builder.AddAttribute(61, "ReferenceNumberChoosen", EventCallback.Factory.Create<string>(this, ReRetrieveData));
                builder.AddAttribute(62, "DocumentTypeId", POHeader.DocumentTypeId);
                builder.CloseComponent();
                builder.AddMarkupContent(63, "\n");
                builder.OpenComponent<MdButton>(64);
                // The download button has only an icon and no text; it runs RetreiveData.
                builder.AddAttribute(65, "OnClick", EventCallback.Factory.Create(this, RetreiveData));
                builder.AddAttribute(66, "IconClass", "fa fa-download");
                builder.CloseComponent();
                builder.CloseElement();
            }
            else if (!SystemClassesExtensions.IsNullOrEmpty(POHeader.DocumentRefNumber))
            {
                builder.OpenElement(67, "div");
                builder.AddAttribute(68, "class", "retreive-div");
                builder.AddAttribute(69, CssScope);
                RenderSpan(builder, 70, TranslateTxt("Document Reference Number"));
                builder.AddMarkupContent(73, "\n");
                builder.OpenComponent<SfTextBox>(74);
                builder.AddAttribute(75, "Width", "fit-content");
                builder.AddAttribute(76, "Enabled", false);
                builder.AddAttribute(77, "Value", POHeader.DocumentRefNumber);
                builder.AddAttribute(78, "ValueChanged", EventCallback.Factory.Create<string>(this, value => POHeader.DocumentRefNumber = value));
                builder.AddAttribute(79, "ValueExpression", (Expression<Func<string>>)(() => POHeader.DocumentRefNumber));
                builder.CloseComponent();
                builder.CloseElement();
            }
            // The status badge appears only for saved documents. It shows
            // POHeader.DocumentStatusId, the same status the UnApprove check compares with 2.
            if (!isNew)
            {
                builder.OpenElement(80, "div");
                builder.AddAttribute(81, "class", "users-manage");
                builder.AddAttribute(82, CssScope);
                builder.OpenComponent<InventoryStatus>(83);
                builder.AddAttribute(84, "StatusId", POHeader.DocumentStatusId);
                builder.CloseComponent();
                builder.CloseElement();
            }
        }

        private void RenderHeaderInfo(RenderTreeBuilder builder)
        {
            // Document types 21 and 25 take a customer and a price group; every other type takes a
            // supplier. Both branches write the chosen partner id into POHeader.SupplierId. The
            // currency picker therefore reads one field whatever kind of partner was chosen.
            if (DocumentTypeId != 21 && DocumentTypeId != 25)
            {
                builder.OpenComponent<GridItem>(86);
                builder.AddAttribute(87, "NameTemplate", (RenderFragment)RenderSupplierLabel);
                builder.AddAttribute(94, "ChildContent", (RenderFragment)RenderSupplierSearch);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<GridItem>(103);
                builder.AddAttribute(104, "Name", TranslateTxt("Customer"));
                builder.AddAttribute(105, "ChildContent", (RenderFragment)RenderCustomerSearch);
                builder.CloseComponent();
                builder.OpenComponent<GridItem>(114);
                builder.AddAttribute(115, "Name", TranslateTxt("Price Group"));
                builder.AddAttribute(116, "ChildContent", (RenderFragment)RenderPriceGroup);
                builder.CloseComponent();
            }
            // Target location, date and currency are rendered for every document type, after the
            // partner rows.
            builder.OpenComponent<GridItem>(133);
            builder.AddAttribute(134, "Name", TranslateTxt("Target Location"));
            builder.AddAttribute(135, "ChildContent", (RenderFragment)RenderTargetLocation);
            builder.CloseComponent();
            builder.AddMarkupContent(149, "\n\n");
            builder.OpenComponent<GridItem>(150);
            builder.AddAttribute(151, "Name", TranslateTxt("Date"));
            builder.AddAttribute(152, "ChildContent", (RenderFragment)RenderDocumentDate);
            builder.CloseComponent();
            builder.AddMarkupContent(157, "\n\n");
            builder.OpenComponent<GridItem>(158);
            builder.AddAttribute(159, "Name", TranslateTxt("Currency"));
            builder.AddAttribute(160, "ChildContent", (RenderFragment)RenderCurrency);
            builder.CloseComponent();
            // Quotations have no tax type row. RenderColumns likewise leaves out the pricing,
            // discount and tax columns for them.
            if (!IsQoutation)
            {
                builder.OpenComponent<GridItem>(167);
                builder.AddAttribute(168, "Name", TranslateTxt("Tax"));
                builder.AddAttribute(169, "ChildContent", (RenderFragment)RenderTaxType);
                builder.CloseComponent();
            }
            // Only type 28 gets the retrieve date and the frequency rows.
            if (DocumentTypeId == 28)
            {
                builder.OpenComponent<GridItem>(202);
                builder.AddAttribute(203, "Name", TranslateTxt("Retrieve Date"));
                builder.AddAttribute(204, "ChildContent", (RenderFragment)RenderRetrieveDate);
                builder.CloseComponent();
                builder.AddMarkupContent(210, "\n");
                builder.OpenComponent<GridItem>(211);
                builder.AddAttribute(212, "Name", TranslateTxt("Frequency (In Days)"));
                builder.AddAttribute(213, "ChildContent", (RenderFragment)RenderFrequency);
                builder.CloseComponent();
            }
            // The discount type choice is shown unless the document is a quotation or a delivery
            // order. This is the same condition under which RenderColumns adds the discount
            // columns.
            if (!IsQoutation && !IsDeliveryOrder)
            {
                builder.OpenComponent<GridItem>(219);
                builder.AddAttribute(220, "Name", TranslateTxt("Discount Type"));
                builder.AddAttribute(221, "ChildContent", (RenderFragment)DiscountTypeContent);
                builder.CloseComponent();
            }
            // Both branches render the same representative search through RenderRepresentative;
            // only the translated label changes with IsItSQ.
            if (IsItSQ)
            {
                builder.OpenComponent<GridItem>(255);
                builder.AddAttribute(256, "Name", TranslateTxt("Sale Representative"));
                builder.AddAttribute(257, "ChildContent", (RenderFragment)RenderRepresentative);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<GridItem>(264);
                builder.AddAttribute(265, "Name", TranslateTxt("Purchase Representative"));
                builder.AddAttribute(266, "ChildContent", (RenderFragment)RenderRepresentative);
                builder.CloseComponent();
            }
            // SpanAll makes the description take the whole row of the header grid.
            builder.OpenComponent<GridItem>(273);
            builder.AddAttribute(274, "SpanAll", true);
            builder.AddAttribute(275, "Name", TranslateTxt("Description"));
            builder.AddAttribute(276, "ChildContent", (RenderFragment)RenderDescription);
            builder.CloseComponent();
        }

        private void RenderSupplierLabel(RenderTreeBuilder builder)
        {
            // Label for the supplier row. The red asterisk next to the translated text is literal
            // markup carrying the scope attribute.
            builder.OpenElement(88, "div");
            builder.AddAttribute(89, "class", "d-flex align-content-center gap-3");
            builder.AddAttribute(90, CssScope);
            builder.AddContent(91, TranslateTxt("Supplier"));
            builder.AddMarkupContent(92, "\n");
            builder.AddMarkupContent(93, "<div style=\"color: #f30000;\" b-f7k0qzoytj>\n                                    *\n                                </div>");
            builder.CloseElement();
        }

        private void RenderSupplierSearch(RenderTreeBuilder builder)
        {
            // SupplierChanged receives the selection flag and SupplierChosen receives the full
            // supplier DTO. IsEditing is bound both ways, so the search component can move the
            // page into or out of edit mode. SearchSupplierCompRef is captured for use by other
            // methods of the class.
            builder.OpenComponent<SearchSuppliers>(95);
            builder.AddAttribute(96, "OnSupplierSelected", EventCallback.Factory.Create<bool>(this, SupplierChanged));
            builder.AddAttribute(97, "SupplierChosen", EventCallback.Factory.Create<SearchSuppliers.SupplierDTO>(this, SupplierChosen));
            builder.AddAttribute(98, "IsEditing", IsEditing);
            builder.AddAttribute(99, "IsEditingChanged", EventCallback.Factory.Create<bool>(this, value => IsEditing = value));
            builder.AddAttribute(100, "SupplierIdValue", POHeader.SupplierId);
            builder.AddAttribute(101, "SupplierIdValueChanged", EventCallback.Factory.Create<int?>(this, value => POHeader.SupplierId = value));
            builder.AddComponentReferenceCapture(102, value => SearchSupplierCompRef = (SearchSuppliers)value);
            builder.CloseComponent();
        }

        private void RenderCustomerSearch(RenderTreeBuilder builder)
        {
            // Customer search for document types 21 and 25. It reuses SupplierChanged for its
            // selection event and stores the customer id in POHeader.SupplierId, the same field
            // the supplier search writes.
            builder.OpenComponent<SearchCustomers>(106);
            builder.AddAttribute(107, "OnCustomerSelected", EventCallback.Factory.Create<bool>(this, SupplierChanged));
            builder.AddAttribute(108, "CustomerChosen", EventCallback.Factory.Create<SearchCustomers.CustomerDTO>(this, CustomerChosen));
            builder.AddAttribute(109, "IsEditing", IsEditing);
            builder.AddAttribute(110, "IsEditingChanged", EventCallback.Factory.Create<bool>(this, value => IsEditing = value));
            builder.AddAttribute(111, "CustomerIdValue", POHeader.SupplierId);
            builder.AddAttribute(112, "CustomerIdValueChanged", EventCallback.Factory.Create<int?>(this, value => POHeader.SupplierId = value));
            builder.AddComponentReferenceCapture(113, value => SearchCustomerCompRef = (SearchCustomers)value);
            builder.CloseComponent();
        }

        private void RenderPriceGroup(RenderTreeBuilder builder)
        {
            // Price groups are listed from priceGroups and filtered as the user types. The combo
            // box is enabled only in edit mode, and the chosen Id is stored in
            // POHeader.PriceGroupId.
            builder.OpenComponent<SfComboBox<int?, PriceGroups>>(117);
            builder.AddAttribute(118, "DataSource", priceGroups);
            builder.AddAttribute(119, "Autofill", true);
            builder.AddAttribute(120, "Enabled", IsEditing);
            builder.AddAttribute(121, "AllowFiltering", true);
            builder.AddAttribute(122, "FloatLabelType", FloatLabelType.Never);
            builder.AddAttribute(123, "IsEditing", IsEditing);
            // Unlike the other IsEditingChanged bindings, this one is a plain Action<bool> boxed
            // to object and not an EventCallback. Calling it sets IsEditing but does not get the
            // automatic parent re-render that EventCallback.Factory callbacks bring.
            builder.AddAttribute(124, "IsEditingChanged", (object)(Action<bool>)(value => IsEditing = value));
            builder.AddAttribute(125, "Value", POHeader.PriceGroupId);
            builder.AddAttribute(126, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => POHeader.PriceGroupId = value));
            builder.AddAttribute(127, "ValueExpression", (Expression<Func<int?>>)(() => POHeader.PriceGroupId));
            builder.AddAttribute(128, "ChildContent", (RenderFragment)(content =>
            {
                // Maps the display text to PriceGroupName and the bound value to Id on each
                // PriceGroups item.
                content.OpenComponent<ComboBoxFieldSettings>(129);
                content.AddAttribute(130, "Text", "PriceGroupName");
                content.AddAttribute(131, "Value", "Id");
                content.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(132, value => PriceGroupCB = (SfComboBox<int?, PriceGroups>)value);
            builder.CloseComponent();
        }

        private void RenderTargetLocation(RenderTreeBuilder builder)
        {
            // The target location can be chosen only while a new document is being edited; after
            // the first save the drop-down stays disabled. Besides the ValueChanged write into
            // TargetLocationId, each selection is also reported to changesInLocation through
            // OnValueSelect.
            builder.OpenComponent<SfDropDownList<short, UserLocationAccessView>>(136);
            builder.AddAttribute(137, "Enabled", isNew && IsEditing);
            builder.AddAttribute(138, "DataSource", UserLocations);
            builder.AddAttribute(139, "Value", POHeader.TargetLocationId);
            builder.AddAttribute(140, "ValueChanged", EventCallback.Factory.Create<short>(this, value => POHeader.TargetLocationId = value));
            builder.AddAttribute(141, "ValueExpression", (Expression<Func<short>>)(() => POHeader.TargetLocationId));
            builder.AddAttribute(142, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListEvents<short, UserLocationAccessView>>(143);
                content.AddAttribute(144, "OnValueSelect", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<UserLocationAccessView>>(this, changesInLocation));
                content.CloseComponent();
                content.AddMarkupContent(145, "\n");
                content.OpenComponent<DropDownListFieldSettings>(146);
                // Items show LocationName and bind LocationId, which is a short like
                // POHeader.TargetLocationId.
                content.AddAttribute(147, "Text", "LocationName");
                content.AddAttribute(148, "Value", "LocationId");
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void RenderDocumentDate(RenderTreeBuilder builder)
        {
            // The document date can be edited only in edit mode. Its nullable value is written
            // straight back into POHeader.DocumentDate.
            builder.OpenComponent<InvDatePicker<DateTime?>>(153);
            builder.AddAttribute(154, "Enabled", IsEditing);
            builder.AddAttribute(155, "Value", POHeader.DocumentDate);
            builder.AddAttribute(156, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => POHeader.DocumentDate = value));
            builder.CloseComponent();
        }

        private void RenderCurrency(RenderTreeBuilder builder)
        {
            // The currency choices depend on POHeader.SupplierId, so the partner picked above
            // decides which currencies are offered. The chosen currency is passed to
            // ChangeInCurrency.
            builder.OpenComponent<PartnerCurrencies>(161);
            builder.AddAttribute(162, "PartnerId", POHeader.SupplierId);
            builder.AddAttribute(163, "CurrencyId", POHeader.CurrencyId);
            builder.AddAttribute(164, "CurrencySelected", EventCallback.Factory.Create<Currencies>(this, ChangeInCurrency));
            builder.AddAttribute(165, "IsEditing", IsEditing);
            builder.AddAttribute(166, "IsEditingChanged", EventCallback.Factory.Create<bool>(this, value => IsEditing = value));
            builder.CloseComponent();
        }

        private void RenderTaxType(RenderTreeBuilder builder)
        {
            // The three radios need nine sequence numbers each and are spaced ten apart: Inclusive
            // uses 173 to 181, the markup is at 182, Exclusive uses 183 to 191, the markup is at
            // 192, and None uses 193 to 201. The next header row starts at 202, so no numbers
            // overlap.
            builder.OpenElement(170, "div");
            builder.AddAttribute(171, "class", "d-flex align-items-center gap-4");
            builder.AddAttribute(172, CssScope);
            RenderTaxTypeRadio(builder, 173, "1", TranslateTxt("Inclusive"));
            builder.AddMarkupContent(182, "\n");
            RenderTaxTypeRadio(builder, 183, "2", TranslateTxt("Exclusive"));
            builder.AddMarkupContent(192, "\n");
            RenderTaxTypeRadio(builder, 193, "3", TranslateTxt("None"));
            builder.CloseElement();
        }

        /// <summary>
        /// All three radios share the group name TaxTypeId and bind Checked to POHeader.TaxType.
        /// Besides the binding, TaxTypeChoose receives every change. The radios are disabled
        /// outside edit mode. The helper uses sequence through sequence+8, so callers must leave at
        /// least nine numbers between starts.
        /// </summary>
        private void RenderTaxTypeRadio(RenderTreeBuilder builder, int sequence, string value, string label)
        {
            builder.OpenComponent<SfRadioButton<byte?>>(sequence);
            builder.AddAttribute(sequence + 1, "Disabled", !IsEditing);
            builder.AddAttribute(sequence + 2, "Name", "TaxTypeId");
            builder.AddAttribute(sequence + 3, "Value", value);
            builder.AddAttribute(sequence + 4, "ValueChange", EventCallback.Factory.Create<ChangeArgs<byte?>>(this, TaxTypeChoose));
            builder.AddAttribute(sequence + 5, "Label", label);
            builder.AddAttribute(sequence + 6, "Checked", POHeader.TaxType);
            builder.AddAttribute(sequence + 7, "CheckedChanged", EventCallback.Factory.Create<byte?>(this, checkedValue => POHeader.TaxType = checkedValue));
            builder.AddAttribute(sequence + 8, "CheckedExpression", (Expression<Func<byte?>>)(() => POHeader.TaxType));
            builder.CloseComponent();
        }

        /// <summary>
        /// The discount type of the header: by item or by invoice, bound to
        /// POHeader.IsDiscountByInvoice, in the way the tax type radios are drawn.
        /// </summary>
        private void DiscountTypeContent(RenderTreeBuilder builder)
        {
            // GridItem receives this method as its own RenderFragment, so its sequence numbers
            // start again at 0. The By Item radio uses 2 to 10 and the By Invoice radio uses 11 to
            // 19.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex gap-3");
            RenderDiscountTypeRadio(builder, 2, "false", TranslateTxt("By Item"));
            RenderDiscountTypeRadio(builder, 11, "true", TranslateTxt("By Invoice"));
            builder.CloseElement();
        }

        /// <summary>
        /// Same layout and nine-number span as RenderTaxTypeRadio, but bound to the nullable
        /// IsDiscountByInvoice under the group name DiscountType. DiscountTypeChanged receives each
        /// change in addition to the binding write. RenderColumns tests this flag for == false, so
        /// while it is null the per-item discount columns stay hidden.
        /// </summary>
        private void RenderDiscountTypeRadio(RenderTreeBuilder builder, int sequence, string value, string label)
        {
            builder.OpenComponent<SfRadioButton<bool?>>(sequence);
            builder.AddAttribute(sequence + 1, "Disabled", !IsEditing);
            builder.AddAttribute(sequence + 2, "Name", "DiscountType");
            builder.AddAttribute(sequence + 3, "Value", value);
            builder.AddAttribute(sequence + 4, "ValueChange", EventCallback.Factory.Create<ChangeArgs<bool?>>(this, DiscountTypeChanged));
            builder.AddAttribute(sequence + 5, "Label", label);
            builder.AddAttribute(sequence + 6, "Checked", POHeader.IsDiscountByInvoice);
            builder.AddAttribute(sequence + 7, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, byInvoice => POHeader.IsDiscountByInvoice = byInvoice));
            builder.AddAttribute(sequence + 8, "CheckedExpression", (Expression<Func<bool?>>)(() => POHeader.IsDiscountByInvoice));
            builder.CloseComponent();
        }

        private void RenderRetrieveDate(RenderTreeBuilder builder)
        {
            // Always disabled: the retrieve date only displays POHeader.RetrieveDate and never
            // accepts input here.
            builder.OpenComponent<SfDatePicker<DateTime?>>(205);
            builder.AddAttribute(206, "Enabled", false);
            builder.AddAttribute(207, "Value", POHeader.RetrieveDate);
            builder.AddAttribute(208, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => POHeader.RetrieveDate = value));
            builder.AddAttribute(209, "ValueExpression", (Expression<Func<DateTime?>>)(() => POHeader.RetrieveDate));
            builder.CloseComponent();
        }

        private void RenderFrequency(RenderTreeBuilder builder)
        {
            // Frequency can be edited until the document is approved. As a byte? it holds 0 to 255
            // days, or no value at all.
            builder.OpenComponent<SfNumericTextBox<byte?>>(214);
            builder.AddAttribute(215, "Enabled", !IsApproved);
            builder.AddAttribute(216, "Value", POHeader.Frequency);
            builder.AddAttribute(217, "ValueChanged", EventCallback.Factory.Create<byte?>(this, value => POHeader.Frequency = value));
            builder.AddAttribute(218, "ValueExpression", (Expression<Func<byte?>>)(() => POHeader.Frequency));
            builder.CloseComponent();
        }

        /// <summary>
        /// CallerId is fixed at 1. The picker stays editable until approval. Choosing an employee
        /// sets ShowSaveButton, which brings up Save and Discard and empties the right-side actions
        /// until the user saves or discards.
        /// </summary>
        private void RenderRepresentative(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SearchPurchaseRep>(258);
            builder.AddAttribute(259, "IsEditing", !IsApproved);
            builder.AddAttribute(260, "CallerId", (int?)1);
            builder.AddAttribute(261, "OnEmployeeSelected", EventCallback.Factory.Create<bool>(this, () => ShowSaveButton = true));
            builder.AddAttribute(262, "EmployeeIdValue", POHeader.RepresentiveId);
            builder.AddAttribute(263, "EmployeeIdValueChanged", EventCallback.Factory.Create<int?>(this, value => POHeader.RepresentiveId = value));
            builder.CloseComponent();
        }

        private void RenderDescription(RenderTreeBuilder builder)
        {
            // Remarks are capped at 200 characters. OnChange runs ChangeInPOTerms through an
            // Action wrapper that ignores the change arguments; this is the same handler the
            // Additional Terms box uses.
            builder.OpenComponent<MdTextBox>(277);
            builder.AddAttribute(278, "Enabled", !IsApproved);
            builder.AddAttribute(279, "MaxLength", 200);
            builder.AddAttribute(280, "Multiline", true);
            builder.AddAttribute(281, "OnChange", EventCallback.Factory.Create<UiChangeEventArgs>(this, new System.Action(ChangeInPOTerms)));
            builder.AddAttribute(282, "Value", POHeader.Remarks);
            builder.AddAttribute(283, "ValueChanged", EventCallback.Factory.Create<string>(this, value => POHeader.Remarks = value));
            builder.CloseComponent();
        }

        private void RenderDetailsGrid(RenderTreeBuilder builder)
        {
            // The grid works on POHeader.DocumentDetails directly, so edits land in the header's
            // own list. OnAdd goes to AddNewDetail. GridComp is captured so the context menu
            // callback below can call OnContextMenuClick on it.
            builder.OpenComponent<DetailsGrid<AssetsDocumentDetailView>>(285);
            builder.AddAttribute(286, "DataSource", POHeader.DocumentDetails);
            builder.AddAttribute(287, "Actions", TranslateTxt("Actions"));
            builder.AddAttribute(288, "OnAdd", EventCallback.Factory.Create(this, AddNewDetail));
            builder.AddAttribute(289, "ScreenCode", ScreenCode);
            builder.AddAttribute(290, "DocumentTypeId", DocumentTypeId);
            builder.AddAttribute(291, "ChildContent", (RenderFragment)RenderGridContent);
            builder.AddComponentReferenceCapture(793, value => GridComp = (DetailsGrid<AssetsDocumentDetailView>)value);
            builder.CloseComponent();
        }

        private void RenderGridContent(RenderTreeBuilder builder)
        {
            // Selection mode Both allows both rows and cells to be selected.
            builder.OpenComponent<GridSelectionSettings>(292);
            builder.AddAttribute(293, "Mode", Syncfusion.Blazor.Grids.SelectionMode.Both);
            builder.CloseComponent();
            builder.AddMarkupContent(294, "\n\n");
            builder.OpenComponent<GridKeySettings>(295);
            // The down, left and up cell moves get empty key strings, and the right move is bound
            // to Tab.
            builder.AddAttribute(296, "MoveDownCell", "");
            builder.AddAttribute(297, "MoveLeftCell", "");
            builder.AddAttribute(298, "MoveRightCell", "Tab");
            builder.AddAttribute(299, "MoveUpCell", "");
            builder.CloseComponent();
            builder.AddMarkupContent(300, "\n\n");
            builder.OpenComponent<GridEditSettings>(301);
            // Cells can be edited when EnableDetailsEdit is on or the document is not approved,
            // but adding, deleting and double-click editing need EnableDetailsEdit itself. For
            // example, an unapproved document with EnableDetailsEdit false allows cell edits but
            // no added or removed rows. Batch mode holds changes in the grid until they are saved
            // together. New rows go to the bottom, and no confirmation dialog is shown.
            builder.AddAttribute(302, "AllowEditing", EnableDetailsEdit || !IsApproved);
            builder.AddAttribute(303, "AllowDeleting", EnableDetailsEdit);
            builder.AddAttribute(304, "AllowAdding", EnableDetailsEdit);
            builder.AddAttribute(305, "AllowEditOnDblClick", EnableDetailsEdit);
            builder.AddAttribute(306, "NewRowPosition", Syncfusion.Blazor.Grids.NewRowPosition.Bottom);
            builder.AddAttribute(307, "ShowConfirmDialog", false);
            builder.AddAttribute(308, "AllowNextRowEdit", true);
            builder.AddAttribute(309, "Mode", Syncfusion.Blazor.Grids.EditMode.Batch);
            builder.CloseComponent();
            builder.AddMarkupContent(310, "\n\n");
            builder.OpenComponent<GridEvents<AssetsDocumentDetailView>>(311);
            builder.AddAttribute(312, "CommandClicked", EventCallback.Factory.Create<CommandClickEventArgs<AssetsDocumentDetailView>>(this, CommandClicked));
            builder.AddAttribute(313, "OnBatchDelete", EventCallback.Factory.Create<BeforeBatchDeleteArgs<AssetsDocumentDetailView>>(this, RowDeleted));
            // CheckHeaderFields receives the event raised before a row is added in batch mode, and
            // RowDeleted receives batch deletes. CustomizeCell gets QueryCellInfo for each cell as
            // it is drawn. ClearFiltering runs once the grid has been created.
            builder.AddAttribute(314, "OnBatchAdd", EventCallback.Factory.Create<BeforeBatchAddArgs<AssetsDocumentDetailView>>(this, CheckHeaderFields));
            builder.AddAttribute(315, "QueryCellInfo", EventCallback.Factory.Create<QueryCellInfoEventArgs<AssetsDocumentDetailView>>(this, CustomizeCell));
            builder.AddAttribute(316, "Created", EventCallback.Factory.Create<object>(this, ClearFiltering));
            // Context menu clicks go to the captured GridComp. When the menu opens,
            // EnableDetailsEdit is passed for both boolean arguments, so those two options are
            // switched on or off together.
            builder.AddAttribute(317, "ContextMenuItemClicked", EventCallback.Factory.Create<ContextMenuClickEventArgs<AssetsDocumentDetailView>>(this, e => GridComp.OnContextMenuClick(e)));
            builder.AddAttribute(318, "ContextMenuOpen", EventCallback.Factory.Create<ContextMenuOpenEventArgs<AssetsDocumentDetailView>>(this, e => this.ContextMenuOpen(e, EnableDetailsEdit, EnableDetailsEdit)));
            builder.CloseComponent();
            builder.AddMarkupContent(319, "\n\n");
            builder.OpenComponent<GridAggregates>(320);
            builder.AddAttribute(321, "ChildContent", (RenderFragment)RenderAggregates);
            builder.CloseComponent();
            builder.AddMarkupContent(385, "\n\n");
            builder.OpenComponent<GridColumns>(386);
            builder.AddAttribute(387, "ChildContent", (RenderFragment)RenderColumns);
            builder.CloseComponent();
        }

        private void RenderAggregates(RenderTreeBuilder builder)
        {
            // Footer sums for six fields, each rendered by RenderSumColumn with a start number ten
            // above the last: 326, 336, 346, 356, 366 and 376.
            builder.OpenComponent<GridAggregate>(322);
            builder.AddAttribute(323, "ChildContent", (RenderFragment)(aggregate =>
            {
                aggregate.OpenComponent<GridAggregateColumns>(324);
                aggregate.AddAttribute(325, "ChildContent", (RenderFragment)(columns =>
                {
                    // Net is summed with UserCurrencyFormat, the same format as the Net cell
                    // template; every other total uses NumberFormatString. The format is passed as
                    // a Func so it is read when the footer draws, not when the column is declared.
                    RenderSumColumn(columns, 326, "TaxAmount", () => NumberFormatString);
                    columns.AddMarkupContent(335, "\n");
                    RenderSumColumn(columns, 336, "Amount", () => NumberFormatString);
                    columns.AddMarkupContent(345, "\n");
                    RenderSumColumn(columns, 346, "DiscountAmount", () => NumberFormatString);
                    columns.AddMarkupContent(355, "\n");
                    RenderSumColumn(columns, 356, "Net", () => UserCurrencyFormat);
                    columns.AddMarkupContent(365, "\n");
                    RenderSumColumn(columns, 366, "FxNet", () => NumberFormatString);
                    columns.AddMarkupContent(375, "\n");
                    RenderSumColumn(columns, 376, "FxNetAfterDiscount", () => NumberFormatString);
                }));
                aggregate.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Uses sequence through sequence+3 for the column itself. The footer template is a
        /// separate fragment and numbers its elements from 0. The sum is converted to decimal and
        /// formatted with string.Format, so the format string must contain a {0} placeholder. For
        /// example, a sum of 1234.5 with "{0:N2}" in an en-US culture shows 1,234.50.
        /// </summary>
        private void RenderSumColumn(RenderTreeBuilder builder, int sequence, string field, Func<string> format)
        {
            builder.OpenComponent<GridAggregateColumn>(sequence);
            builder.AddAttribute(sequence + 1, "Field", field);
            builder.AddAttribute(sequence + 2, "Type", Syncfusion.Blazor.Grids.AggregateType.Sum);
            builder.AddAttribute(sequence + 3, "FooterTemplate", (RenderFragment<object>)(context => footer =>
            {
                // Convert.ToDecimal returns 0 for a null Sum, so an empty grid shows a formatted
                // zero rather than a blank.
                decimal sum = Convert.ToDecimal((context as AggregateTemplateContext).Sum);
                string text = string.Format(format(), sum);
                footer.OpenElement(0, "div");
                footer.AddAttribute(1, CssScope);
                RenderSpan(footer, 2, text);
                footer.CloseElement();
            }));
            builder.CloseComponent();
        }

        private void RenderColumns(RenderTreeBuilder builder)
        {
            // readOnlyCell puts the e-attr class on a column's cells, and the style block gives
            // that class a not-allowed cursor. discountPerItem is true only when
            // IsDiscountByInvoice is exactly false. A null value therefore hides and locks the
            // per-item discount columns, just as true does.
            var readOnlyCell = new Dictionary<string, object> { { "class", "e-attr" } };
            bool discountPerItem = POHeader.IsDiscountByInvoice == false;

            // TempKey is the hidden primary key the grid uses to identify rows. RowNumberTemplate
            // also looks rows up by it. It stays out of the column chooser so users cannot show
            // it.
            builder.OpenComponent<GridColumn>(388);
            builder.AddAttribute(389, "Field", "TempKey");
            builder.AddAttribute(390, "IsPrimaryKey", true);
            builder.AddAttribute(391, "Visible", false);
            builder.AddAttribute(392, "ShowInColumnChooser", false);
            builder.CloseComponent();
            // The Id column is hidden, never editable and kept out of the column chooser, so it
            // takes no part in editing.
            builder.OpenComponent<GridColumn>(393);
            builder.AddAttribute(394, "Field", "Id");
            builder.AddAttribute(395, "AllowEditing", false);
            builder.AddAttribute(396, "Visible", false);
            builder.AddAttribute(397, "ShowInColumnChooser", false);
            builder.AddAttribute(398, "MinWidth", "20");
            builder.CloseComponent();
            // Row number column. Its template computes and stores each row's LineNumber while it
            // renders.
            builder.OpenComponent<GridColumn>(399);
            builder.AddAttribute(400, "HeaderText", "#");
            builder.AddAttribute(401, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Left);
            builder.AddAttribute(402, "AutoFit", true);
            builder.AddAttribute(403, "AllowEditing", false);
            builder.AddAttribute(404, "Width", "55");
            builder.AddAttribute(405, "MinWidth", "55");
            builder.AddAttribute(406, "Template", (RenderFragment<object>)RowNumberTemplate);
            builder.CloseComponent();
            builder.AddMarkupContent(410, "\n");
            // A hidden column whose template draws nothing. The template's only effect is to copy
            // the header tax type onto the row.
            builder.OpenComponent<GridColumn>(411);
            builder.AddAttribute(412, "Visible", false);
            builder.AddAttribute(413, "ShowInColumnChooser", false);
            builder.AddAttribute(414, "Template", (RenderFragment<object>)HeaderTaxTypeTemplate);
            builder.CloseComponent();
            builder.AddMarkupContent(415, "\n");
            // Product code is editable only when EnableDetailsEdit is on. In edit mode it uses a
            // plain text box and sorting is turned off.
            builder.OpenComponent<GridColumn>(416);
            builder.AddAttribute(417, "HeaderText", TranslateTxt("Product Code"));
            builder.AddAttribute(418, "Field", "ProductCode");
            builder.AddAttribute(419, "AllowEditing", EnableDetailsEdit);
            builder.AddAttribute(420, "AutoFit", true);
            builder.AddAttribute(421, "MinWidth", "150");
            builder.AddAttribute(422, "AllowSorting", false);
            builder.AddAttribute(423, "EditTemplate", (RenderFragment<object>)ProductCodeEditTemplate);
            builder.CloseComponent();
            builder.AddMarkupContent(434, "\n");
            // Product name is never typed in. Its edit template shows the name read-only next to a
            // search button.
            builder.OpenComponent<GridColumn>(435);
            builder.AddAttribute(436, "HeaderText", TranslateTxt("Product Name"));
            builder.AddAttribute(437, "Field", "ProductName");
            builder.AddAttribute(438, "AllowEditing", EnableDetailsEdit);
            builder.AddAttribute(439, "AutoFit", true);
            builder.AddAttribute(440, "MinWidth", "200");
            builder.AddAttribute(441, "EditTemplate", (RenderFragment<object>)ProductNameEditTemplate);
            builder.CloseComponent();
            builder.AddMarkupContent(454, "\n");
            // Qty is editable only with EnableDetailsEdit; its editor also stays disabled until
            // the row has a product.
            builder.OpenComponent<GridColumn>(455);
            builder.AddAttribute(456, "HeaderText", TranslateTxt("Qty"));
            builder.AddAttribute(457, "Field", "Qty");
            builder.AddAttribute(458, "AllowEditing", EnableDetailsEdit);
            builder.AddAttribute(459, "MinWidth", "90");
            builder.AddAttribute(460, "Width", "90");
            builder.AddAttribute(461, "EditTemplate", (RenderFragment<object>)QtyEditTemplate);
            builder.CloseComponent();
            builder.AddMarkupContent(471, "\n");
            // Hidden stock column with read-only styling. Its template shows PrevStock through
            // PrevStockConverted.
            builder.OpenComponent<GridColumn>(472);
            builder.AddAttribute(473, "HeaderText", TranslateTxt("Stock Qty"));
            builder.AddAttribute(474, "Field", "PrevStockConverted");
            builder.AddAttribute(475, "AllowEditing", false);
            builder.AddAttribute(476, "CustomAttributes", readOnlyCell);
            builder.AddAttribute(477, "Visible", false);
            builder.AddAttribute(478, "MinWidth", "91");
            builder.AddAttribute(479, "Width", "91");
            builder.AddAttribute(480, "HeaderTemplate", (RenderFragment<object>)StockQtyHeaderTemplate);
            builder.AddAttribute(487, "Template", (RenderFragment<object>)StockQtyTemplate);
            builder.CloseComponent();

            // Pricing, discount, tax, net and free-of-cost columns exist only for documents that
            // are neither quotations nor delivery orders.
            if (!IsQoutation && !IsDeliveryOrder)
            {
                // For SQ documents, UnitCost is shown read-only under Cost, and the editable price
                // is the separate Price field. For all other documents, the column titled Price
                // edits UnitCost. So "Price" on screen maps to a different field depending on
                // IsItSQ.
                if (IsItSQ)
                {
                    builder.OpenComponent<GridColumn>(497);
                    builder.AddAttribute(498, "HeaderText", TranslateTxt("Cost"));
                    builder.AddAttribute(499, "Field", "UnitCost");
                    builder.AddAttribute(500, "AllowEditing", false);
                    builder.AddAttribute(501, "Visible", !IsQoutation);
                    builder.AddAttribute(502, "MinWidth", "90");
                    builder.AddAttribute(503, "Width", "90");
                    builder.AddAttribute(504, "Template", (RenderFragment<object>)(context => cell =>
                        RenderSpan(cell, 505, string.Format(NumberFormatString, (context as AssetsDocumentDetailView).UnitCost))));
                    builder.CloseComponent();
                    builder.OpenComponent<GridColumn>(508);
                    builder.AddAttribute(509, "HeaderText", TranslateTxt("Price"));
                    builder.AddAttribute(510, "Field", "Price");
                    builder.AddAttribute(511, "AllowEditing", EnableDetailsEdit);
                    builder.AddAttribute(512, "Visible", !IsQoutation);
                    builder.AddAttribute(513, "MinWidth", "90");
                    builder.AddAttribute(514, "Width", "90");
                    builder.AddAttribute(515, "EditTemplate", (RenderFragment<object>)PriceEditTemplate);
                    builder.CloseComponent();
                }
                else
                {
                    builder.OpenComponent<GridColumn>(523);
                    builder.AddAttribute(524, "HeaderText", TranslateTxt("Price"));
                    builder.AddAttribute(525, "Field", "UnitCost");
                    builder.AddAttribute(526, "AllowEditing", EnableDetailsEdit);
                    builder.AddAttribute(527, "Visible", !IsQoutation);
                    builder.AddAttribute(528, "MinWidth", "90");
                    builder.AddAttribute(529, "Width", "90");
                    // The header tooltip targets "#Price", the ID of the label div built inside
                    // it, so hovering the header label shows "Unit Price". Price is marked with an
                    // asterisk.
                    builder.AddAttribute(530, "HeaderTemplate", (RenderFragment<object>)(context => header =>
                        RenderTooltip(header, "#Price", "Unit Price", true, label =>
                        {
                            label.OpenElement(0, "div");
                            label.AddAttribute(1, "ID", "Price");
                            label.AddAttribute(2, CssScope);
                            label.AddContent(3, TranslateTxt("Price"));
                            label.AddContent(4, "*");
                            label.CloseElement();
                        })));
                    builder.AddAttribute(541, "EditTemplate", (RenderFragment<object>)UnitCostEditTemplate);
                    builder.CloseComponent();
                }
                // Hidden read-only column for the previous price. Its tooltip targets the
                // PrevPrice div written in the markup string.
                builder.OpenComponent<GridColumn>(550);
                builder.AddAttribute(551, "HeaderText", TranslateTxt("Prev Price"));
                builder.AddAttribute(552, "Field", "PrevPrice");
                builder.AddAttribute(553, "AllowEditing", false);
                builder.AddAttribute(554, "CustomAttributes", readOnlyCell);
                builder.AddAttribute(555, "Visible", false);
                builder.AddAttribute(556, "MinWidth", "92");
                builder.AddAttribute(557, "Width", "92");
                builder.AddAttribute(558, "HeaderTemplate", (RenderFragment<object>)(context => header =>
                    RenderTooltip(header, "#PrevPrice", "Latest price in base unit", true, label =>
                        label.AddMarkupContent(0, "<div ID=\"PrevPrice\" b-f7k0qzoytj>Prev Price</div>"))));
                builder.CloseComponent();
                // Amount is the figure before discount; it is never edited and is only formatted
                // with NumberFormatString.
                builder.OpenComponent<GridColumn>(565);
                builder.AddAttribute(566, "HeaderText", TranslateTxt("Amount"));
                builder.AddAttribute(567, "Field", "Amount");
                builder.AddAttribute(568, "AllowEditing", false);
                builder.AddAttribute(569, "MinWidth", "100");
                builder.AddAttribute(570, "Width", "100");
                builder.AddAttribute(571, "HeaderTemplate", (RenderFragment<object>)(context => header =>
                    RenderTooltip(header, "#Amount", "Amount before discount", true, label => RenderLabelDiv(label, "Amount", TranslateTxt("Amount")))));
                builder.AddAttribute(581, "Template", (RenderFragment<object>)(context => cell =>
                    RenderSpan(cell, 582, string.Format(NumberFormatString, (context as AssetsDocumentDetailView).Amount))));
                builder.CloseComponent();
                // Discount percentage and amount columns are visible and editable only when
                // discounting is per item. Both header texts come from PODictionary, not from
                // TranslateTxt.
                builder.OpenComponent<GridColumn>(585);
                builder.AddAttribute(586, "HeaderText", PODictionary["Discount"] + " %");
                builder.AddAttribute(587, "Field", "DiscountPercentage");
                builder.AddAttribute(588, "HeaderTextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
                builder.AddAttribute(589, "AllowEditing", discountPerItem);
                builder.AddAttribute(590, "Visible", discountPerItem);
                builder.AddAttribute(591, "MinWidth", "90");
                builder.AddAttribute(592, "Width", "90");
                builder.AddAttribute(593, "EditTemplate", (RenderFragment<object>)DiscountPercentageEditTemplate);
                builder.AddAttribute(602, "Template", (RenderFragment<object>)DiscountPercentageTemplate);
                builder.CloseComponent();
                builder.AddMarkupContent(606, "\n");
                builder.OpenComponent<GridColumn>(607);
                builder.AddAttribute(608, "HeaderText", PODictionary["Discount"]);
                builder.AddAttribute(609, "Field", "DiscountAmount");
                builder.AddAttribute(610, "Visible", discountPerItem);
                builder.AddAttribute(611, "AllowEditing", discountPerItem);
                builder.AddAttribute(612, "MinWidth", "90");
                builder.AddAttribute(613, "Width", "90");
                // Each render of a discount amount cell first runs CalculateValues on the row, so
                // the amount shown comes from that recalculation and not from a stale value.
                builder.AddAttribute(614, "Template", (RenderFragment<object>)(context => cell =>
                {
                    var detail = context as AssetsDocumentDetailView;
                    CalculateValues(detail);
                    RenderSpan(cell, 615, string.Format(NumberFormatString, detail.DiscountAmount));
                }));
                builder.AddAttribute(618, "EditTemplate", (RenderFragment<object>)DiscountAmountEditTemplate);
                builder.CloseComponent();
                // Sub Net shows FxNetAfterDiscount and, like the discount columns, appears only
                // with per-item discounts.
                builder.OpenComponent<GridColumn>(627);
                builder.AddAttribute(628, "Field", "FxNetAfterDiscount");
                builder.AddAttribute(629, "AllowEditing", false);
                builder.AddAttribute(630, "HeaderText", "Sub Net");
                builder.AddAttribute(631, "Visible", discountPerItem);
                builder.AddAttribute(632, "MinWidth", "100");
                builder.AddAttribute(633, "Width", "100");
                builder.AddAttribute(634, "HeaderTemplate", (RenderFragment<object>)(context => header =>
                    RenderTooltip(header, "#FxNetAfterDiscount", "Sub Net after discount calculated", false, label => RenderLabelDiv(label, "FxNetAfterDiscount", TranslateTxt("Sub Net")))));
                builder.AddAttribute(643, "Template", (RenderFragment<object>)(context => cell =>
                    RenderSpan(cell, 644, string.Format(NumberFormatString, (context as AssetsDocumentDetailView).FxNetAfterDiscount))));
                builder.CloseComponent();
                // Hidden tax percentage column. Each render of its display template also runs
                // CalculateValues on the row.
                builder.OpenComponent<GridColumn>(647);
                builder.AddAttribute(648, "HeaderText", PODictionary["Tax"] + " %");
                builder.AddAttribute(649, "Field", "TaxPercentage");
                builder.AddAttribute(650, "Visible", false);
                builder.AddAttribute(651, "MinWidth", "90");
                builder.AddAttribute(652, "Width", "90");
                builder.AddAttribute(653, "EditTemplate", (RenderFragment<object>)TaxPercentageEditTemplate);
                builder.AddAttribute(662, "Template", (RenderFragment<object>)(context => cell =>
                {
                    var detail = context as AssetsDocumentDetailView;
                    string text = string.Format(NumberFormatString, detail.TaxPercentage);
                    CalculateValues(detail);
                    RenderSpan(cell, 663, text);
                }));
                builder.CloseComponent();
                builder.AddMarkupContent(666, "\n");
                // Hidden tax amount column. Like the discount amount, it recalculates the row
                // before formatting TaxAmount.
                builder.OpenComponent<GridColumn>(667);
                builder.AddAttribute(668, "HeaderText", PODictionary["Tax"]);
                builder.AddAttribute(669, "Field", "TaxAmount");
                builder.AddAttribute(670, "AllowEditing", false);
                builder.AddAttribute(671, "Visible", false);
                builder.AddAttribute(672, "MinWidth", "90");
                builder.AddAttribute(673, "Width", "90");
                builder.AddAttribute(674, "Template", (RenderFragment<object>)(context => cell =>
                {
                    var detail = context as AssetsDocumentDetailView;
                    CalculateValues(detail);
                    RenderSpan(cell, 675, string.Format(NumberFormatString, detail.TaxAmount));
                }));
                builder.CloseComponent();
                builder.OpenComponent<GridColumn>(678);
                builder.AddAttribute(679, "HeaderText", TranslateTxt("FxNet"));
                builder.AddAttribute(680, "Field", "FxNet");
                builder.AddAttribute(681, "AllowEditing", false);
                builder.AddAttribute(682, "CustomAttributes", readOnlyCell);
                builder.AddAttribute(683, "MinWidth", "90");
                builder.AddAttribute(684, "Width", "90");
                // FxNet is visible whenever ChoosenCurrency.Id is not 1. The footer's FxNet row
                // uses a different test: it compares ChoosenCurrency.Id with UserCurrency.Id.
                builder.AddAttribute(685, "Visible", ChoosenCurrency.Id != 1);
                builder.AddAttribute(686, "HeaderTemplate", (RenderFragment<object>)(context => header =>
                    RenderTooltip(header, "#FxNet", "Net Amount in foreign currency", false, label =>
                    {
                        label.OpenElement(0, "div");
                        label.AddAttribute(1, "ID", "FxNet");
                        label.AddAttribute(2, CssScope);
                        label.AddContent(3, "\"");
                        label.AddContent(4, TranslateTxt("FxNet"));
                        label.AddContent(5, "\"");
                        label.CloseElement();
                    })));
                builder.AddAttribute(697, "Template", (RenderFragment<object>)(context => cell =>
                    RenderSpan(cell, 698, string.Format(NumberFormatString, (context as AssetsDocumentDetailView).FxNet))));
                builder.CloseComponent();
                // Net is formatted with UserCurrencyFormat, the same format as its footer sum,
                // while the other money columns use NumberFormatString.
                builder.OpenComponent<GridColumn>(701);
                builder.AddAttribute(702, "HeaderText", TranslateTxt("Net"));
                builder.AddAttribute(703, "Field", "Net");
                builder.AddAttribute(704, "AllowEditing", false);
                builder.AddAttribute(705, "CustomAttributes", readOnlyCell);
                builder.AddAttribute(706, "MinWidth", "94");
                builder.AddAttribute(707, "Width", "94");
                builder.AddAttribute(708, "HeaderTemplate", (RenderFragment<object>)(context => header =>
                    RenderTooltip(header, "#Net", "Net Amount in local currency", false, label => RenderLabelDiv(label, "Net", TranslateTxt("Net")))));
                builder.AddAttribute(717, "Template", (RenderFragment<object>)(context => cell =>
                    RenderSpan(cell, 718, string.Format(UserCurrencyFormat, (context as AssetsDocumentDetailView).Net))));
                builder.CloseComponent();
                // Hidden free-of-cost column. Its editor writes FreeOfCost without triggering any
                // recalculation.
                builder.OpenComponent<GridColumn>(721);
                builder.AddAttribute(722, "HeaderText", TranslateTxt("FOC"));
                builder.AddAttribute(723, "Field", "FreeOfCost");
                builder.AddAttribute(724, "AllowEditing", EnableDetailsEdit);
                builder.AddAttribute(725, "Visible", false);
                builder.AddAttribute(726, "MinWidth", "90");
                builder.AddAttribute(727, "Width", "90");
                builder.AddAttribute(728, "EditTemplate", (RenderFragment<object>)FreeOfCostEditTemplate);
                builder.CloseComponent();
                builder.OpenComponent<GridColumn>(736);
                builder.AddAttribute(737, "AllowEditing", EnableDetailsEdit);
                builder.AddAttribute(738, "HeaderText", TranslateTxt("Exact Qty?"));
                builder.AddAttribute(739, "DisplayAsCheckBox", true);
                builder.AddAttribute(740, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
                builder.AddAttribute(741, "Visible", false);
                builder.AddAttribute(742, "AllowSorting", true);
                builder.AddAttribute(743, "MinWidth", "121");
                builder.AddAttribute(744, "Width", "121");
                // The same ExactQtyTemplate serves as both the display template and the edit
                // template, so the checkbox looks and behaves the same in and out of edit mode.
                builder.AddAttribute(745, "Template", (RenderFragment<object>)ExactQtyTemplate);
                builder.AddAttribute(752, "EditTemplate", (RenderFragment<object>)ExactQtyTemplate);
                builder.CloseComponent();
                builder.OpenComponent<GridColumn>(759);
                builder.AddAttribute(760, "AllowEditing", EnableDetailsEdit);
                builder.AddAttribute(761, "HeaderText", TranslateTxt("Exact Qty?"));
                builder.AddAttribute(762, "DisplayAsCheckBox", true);
                builder.AddAttribute(763, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
                builder.AddAttribute(764, "AllowSorting", true);
                builder.AddAttribute(765, "Visible", false);
                builder.AddAttribute(766, "MinWidth", "121");
                builder.AddAttribute(767, "Width", "121");
                builder.AddAttribute(768, "Template", (RenderFragment<object>)ExactQtyTemplate);
                builder.AddAttribute(775, "EditTemplate", (RenderFragment<object>)ExactQtyTemplate);
                builder.CloseComponent();
            }

            // The history button column is outside the pricing block, so it appears for every
            // document type, including quotations and delivery orders.
            builder.OpenComponent<GridColumn>(782);
            builder.AddAttribute(783, "AllowEditing", false);
            builder.AddAttribute(784, "MinWidth", "40");
            builder.AddAttribute(785, "Width", "40");
            builder.AddAttribute(786, "ShowInColumnChooser", false);
            builder.AddAttribute(787, "Template", (RenderFragment<object>)ProductHistoryTemplate);
            builder.CloseComponent();
        }

        /// <summary>
        /// Stores LineNumber on the row during render, computed by GetRowCounterPaging from the
        /// row's TempKey. A render fragment cannot await, so .Result waits for the task
        /// synchronously before the number is written and shown.
        /// </summary>
        private RenderFragment RowNumberTemplate(object context) => builder =>
        {
            var detail = context as AssetsDocumentDetailView;
            detail.LineNumber = GetRowCounterPaging(detail.TempKey).Result;
            builder.OpenElement(407, "span");
            builder.AddAttribute(408, CssScope);
            builder.AddContent(409, detail.LineNumber);
            builder.CloseElement();
        };

        /// <summary>
        /// Emits no markup. Each time the template runs, it copies POHeader.TaxType onto the row's
        /// HeaderTaxType, which keeps rows in step with the tax radios above.
        /// </summary>
        private RenderFragment HeaderTaxTypeTemplate(object context) => builder =>
        {
            (context as AssetsDocumentDetailView).HeaderTaxType = POHeader.TaxType;
        };

        private RenderFragment ProductCodeEditTemplate(object context) => builder =>
        {
            // Free-text code editor bound to ProductCode; the placeholder lists the kinds of codes
            // it accepts. It is always enabled while the cell is in edit mode.
            var detail = context as AssetsDocumentDetailView;
            builder.OpenElement(424, "div");
            builder.AddAttribute(425, "class", "d-inline-flex");
            builder.AddAttribute(426, CssScope);
            builder.OpenComponent<SfTextBox>(427);
            builder.AddAttribute(428, "ID", "ProductCode");
            builder.AddAttribute(429, "Placeholder", "SKU, Barcode, Ref");
            builder.AddAttribute(430, "Enabled", true);
            builder.AddAttribute(431, "Value", detail.ProductCode);
            builder.AddAttribute(432, "ValueChanged", EventCallback.Factory.Create<string>(this, value => detail.ProductCode = value));
            builder.AddAttribute(433, "ValueExpression", (Expression<Func<string>>)(() => detail.ProductCode));
            builder.CloseComponent();
            builder.CloseElement();
        };

        private RenderFragment ProductNameEditTemplate(object context) => builder =>
        {
            // The product name box is disabled. Changing the product goes through the magnifier
            // button, which passes this row to ShowProductSearchModel.
            var detail = context as AssetsDocumentDetailView;
            builder.OpenElement(442, "div");
            builder.AddAttribute(443, "class", "d-inline-flex");
            builder.AddAttribute(444, CssScope);
            builder.OpenComponent<SfTextBox>(445);
            builder.AddAttribute(446, "Value", detail.ProductName);
            builder.AddAttribute(447, "Enabled", false);
            builder.CloseComponent();
            builder.AddMarkupContent(448, "\n");
            builder.OpenElement(449, "button");
            builder.AddAttribute(450, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => ShowProductSearchModel(detail)));
            builder.AddAttribute(451, "class", "blue-button");
            builder.AddAttribute(452, CssScope);
            builder.AddMarkupContent(453, "<i class=\"fa-solid fa-magnifying-glass\" b-f7k0qzoytj></i>");
            builder.CloseElement();
            builder.CloseElement();
        };

        private RenderFragment QtyEditTemplate(object context) => builder =>
        {
            // Disabled until the row has a product. OnChange runs RecalculateLine, which updates
            // the discount first and then the tax. QtyRef is captured from this editor; when
            // several editors are created, the field holds the last one created.
            var detail = context as AssetsDocumentDetailView;
            builder.OpenComponent<SfNumericTextBox<double>>(462);
            builder.AddAttribute(463, "ID", "Qty");
            builder.AddAttribute(464, "Enabled", detail.HasProduct);
            builder.AddAttribute(465, "ShowSpinButton", false);
            builder.AddAttribute(466, "OnChange", EventCallback.Factory.Create<UiChangeEventArgs>(this, () => RecalculateLine(detail)));
            builder.AddAttribute(467, "Value", detail.Qty);
            builder.AddAttribute(468, "ValueChanged", EventCallback.Factory.Create<double>(this, value => detail.Qty = value));
            builder.AddAttribute(469, "ValueExpression", (Expression<Func<double>>)(() => detail.Qty));
            builder.AddComponentReferenceCapture(470, value => QtyRef = (SfNumericTextBox<double>)value);
            builder.CloseComponent();
        };

        private RenderFragment PriceEditTemplate(object context) => builder =>
        {
            // Bound to the nullable Price field for SQ documents. Unlike Qty and UnitCost, it has
            // no OnChange, so editing Price does not run RecalculateLine here.
            var detail = context as AssetsDocumentDetailView;
            builder.OpenComponent<SfNumericTextBox<double?>>(516);
            builder.AddAttribute(517, "ID", "Price");
            builder.AddAttribute(518, "Enabled", detail.HasProduct);
            builder.AddAttribute(519, "ShowSpinButton", false);
            builder.AddAttribute(520, "Value", detail.Price);
            builder.AddAttribute(521, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => detail.Price = value));
            builder.AddAttribute(522, "ValueExpression", (Expression<Func<double?>>)(() => detail.Price));
            builder.CloseComponent();
        };

        private RenderFragment UnitCostEditTemplate(object context) => builder =>
        {
            // The editable price for non-SQ documents. It writes UnitCost and then runs
            // RecalculateLine when the value changes.
            var detail = context as AssetsDocumentDetailView;
            builder.OpenComponent<SfNumericTextBox<double>>(542);
            builder.AddAttribute(543, "ID", "UnitCost");
            builder.AddAttribute(544, "Enabled", detail.HasProduct);
            builder.AddAttribute(545, "ShowSpinButton", false);
            builder.AddAttribute(546, "OnChange", EventCallback.Factory.Create<UiChangeEventArgs>(this, () => RecalculateLine(detail)));
            builder.AddAttribute(547, "Value", detail.UnitCost);
            builder.AddAttribute(548, "ValueChanged", EventCallback.Factory.Create<double>(this, value => detail.UnitCost = value));
            builder.AddAttribute(549, "ValueExpression", (Expression<Func<double>>)(() => detail.UnitCost));
            builder.CloseComponent();
        };

        private RenderFragment DiscountPercentageEditTemplate(object context) => builder =>
        {
            // ApplyInvoiceDiscount runs on every render of the editor. Under invoice-level
            // discount, the header percentage overwrites the row's value before the editor shows
            // it. For example, a header DiscountPercent of 10 on a row with Amount 500 sets
            // DiscountPercentage to 10 and DiscountAmount to 50.
            var detail = context as AssetsDocumentDetailView;
            ApplyInvoiceDiscount(detail);
            builder.OpenComponent<SfNumericTextBox<double?>>(594);
            builder.AddAttribute(595, "ID", "DiscountPercentage");
            builder.AddAttribute(596, "ShowSpinButton", false);
            builder.AddAttribute(597, "Enabled", detail.HasProduct);
            // The discount amount is derived from the new percentage first, and then
            // CalculateTaxAmount runs with DiscountAmount already updated.
            builder.AddAttribute(598, "OnChange", EventCallback.Factory.Create<UiChangeEventArgs>(this, () =>
            {
                SetDiscountAmountFromPercentage(detail);
                CalculateTaxAmount(detail);
            }));
            builder.AddAttribute(599, "Value", detail.DiscountPercentage);
            builder.AddAttribute(600, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => detail.DiscountPercentage = value));
            builder.AddAttribute(601, "ValueExpression", (Expression<Func<double?>>)(() => detail.DiscountPercentage));
            builder.CloseComponent();
        };

        private RenderFragment DiscountPercentageTemplate(object context) => builder =>
        {
            // The display template applies the invoice discount too, so a plain redraw of the cell
            // updates the row even without editing.
            var detail = context as AssetsDocumentDetailView;
            ApplyInvoiceDiscount(detail);
            RenderSpan(builder, 603, string.Format(NumberFormatString, detail.DiscountPercentage));
        };

        private RenderFragment DiscountAmountEditTemplate(object context) => builder =>
        {
            // Recalculates the row before showing it. OnChange only re-runs the tax, so a typed
            // amount is not turned back into a percentage here.
            var detail = context as AssetsDocumentDetailView;
            CalculateValues(detail);
            builder.OpenComponent<SfNumericTextBox<double?>>(619);
            builder.AddAttribute(620, "ID", "DiscountAmount");
            builder.AddAttribute(621, "ShowSpinButton", false);
            builder.AddAttribute(622, "Enabled", detail.HasProduct);
            builder.AddAttribute(623, "OnChange", EventCallback.Factory.Create<UiChangeEventArgs>(this, () => CalculateTaxAmount(detail)));
            builder.AddAttribute(624, "Value", detail.DiscountAmount);
            builder.AddAttribute(625, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => detail.DiscountAmount = value));
            builder.AddAttribute(626, "ValueExpression", (Expression<Func<double?>>)(() => detail.DiscountAmount));
            builder.CloseComponent();
        };

        private RenderFragment TaxPercentageEditTemplate(object context) => builder =>
        {
            // Same pattern as the discount amount editor: CalculateValues runs on render, and
            // CalculateTaxAmount runs on change.
            var detail = context as AssetsDocumentDetailView;
            CalculateValues(detail);
            builder.OpenComponent<SfNumericTextBox<double?>>(654);
            builder.AddAttribute(655, "ID", "TaxPercentage");
            builder.AddAttribute(656, "ShowSpinButton", false);
            builder.AddAttribute(657, "Enabled", detail.HasProduct);
            builder.AddAttribute(658, "OnChange", EventCallback.Factory.Create<UiChangeEventArgs>(this, () => CalculateTaxAmount(detail)));
            builder.AddAttribute(659, "Value", detail.TaxPercentage);
            builder.AddAttribute(660, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => detail.TaxPercentage = value));
            builder.AddAttribute(661, "ValueExpression", (Expression<Func<double?>>)(() => detail.TaxPercentage));
            builder.CloseComponent();
        };

        private RenderFragment FreeOfCostEditTemplate(object context) => builder =>
        {
            // Enabled only for rows with a product; no recalculation follows a change.
            var detail = context as AssetsDocumentDetailView;
            builder.OpenComponent<SfNumericTextBox<double?>>(729);
            builder.AddAttribute(730, "ID", "FreeOfCost");
            builder.AddAttribute(731, "ShowSpinButton", false);
            builder.AddAttribute(732, "Enabled", detail.HasProduct);
            builder.AddAttribute(733, "Value", detail.FreeOfCost);
            builder.AddAttribute(734, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => detail.FreeOfCost = value));
            builder.AddAttribute(735, "ValueExpression", (Expression<Func<double?>>)(() => detail.FreeOfCost));
            builder.CloseComponent();
        };

        private RenderFragment ExactQtyTemplate(object context) => builder =>
        {
            // The checkbox is disabled once the document is approved. Any change sets
            // ShowSaveButton, so Save and Discard appear. The lowercase onchange attribute is
            // passed as a boxed object alongside the CheckedChanged binding.
            var detail = context as AssetsDocumentDetailView;
            builder.OpenComponent<SfCheckBox<bool?>>(746);
            builder.AddAttribute(747, "Disabled", IsApproved);
            builder.AddAttribute(748, "onchange", (object)EventCallback.Factory.Create<UiChangeEventArgs>(this, () => ShowSaveButton = true));
            builder.AddAttribute(749, "Checked", detail.ExactQty);
            builder.AddAttribute(750, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, value => detail.ExactQty = value));
            builder.AddAttribute(751, "CheckedExpression", (Expression<Func<bool?>>)(() => detail.ExactQty));
            builder.CloseComponent();
        };

        /// <summary>
        /// The header tooltip targets the StockQtyHeader div written in the markup string and opens
        /// at the top left.
        /// </summary>
        private RenderFragment StockQtyHeaderTemplate(object context) => builder =>
            RenderTooltip(builder, "#StockQtyHeader", "Stock Qty when PO created", true, label =>
                label.AddMarkupContent(0, "<div ID=\"StockQtyHeader\" b-f7k0qzoytj>  Stock Qty</div>"));

        private RenderFragment StockQtyTemplate(object context) => builder =>
        {
            // A context that is not a detail view is replaced by a new instance, so the Products
            // check runs on an object and does not throw. Rows whose Products is null show nothing
            // in this cell.
            var detail = context as AssetsDocumentDetailView ?? new AssetsDocumentDetailView();
            if (detail.Products == null)
                return;

            // PrevStock is copied into PrevStockConverted on each render, so the value shown is
            // always the raw previous stock.
            detail.PrevStockConverted = detail.PrevStock;
            RenderTooltip(builder, "#StockQty", "Stock Qty when PO created", false, label =>
            {
                label.OpenElement(0, "div");
                label.AddAttribute(1, "ID", "StockQty");
                label.AddAttribute(2, CssScope);
                label.AddContent(3, detail.PrevStockConverted);
                label.AddMarkupContent(4, " >");
                label.CloseElement();
            });
        };

        private RenderFragment ProductHistoryTemplate(object context) => builder =>
        {
            // Opens the history modal for the row's ProductId. The button's look comes entirely
            // from the icon class and the inline borderless style.
            var detail = context as AssetsDocumentDetailView;
            builder.OpenElement(788, "button");
            builder.AddAttribute(789, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => ShowProductHistory(detail.ProductId)));
            builder.AddAttribute(790, "class", "fa-solid fa-clock-rotate-left");
            builder.AddAttribute(791, "style", "border: none;");
            builder.AddAttribute(792, CssScope);
            builder.CloseElement();
        };

        private void RenderFooterTotals(RenderTreeBuilder builder)
        {
            // Six footer rows. Sub Net, TaxAmount and Total always show; the discount and FxNet
            // rows depend on the flags below.
            builder.OpenComponent<TableItem>(795);
            builder.AddAttribute(796, "Label", TranslateTxt("Sub Net"));
            builder.AddAttribute(797, "ChildContent", (RenderFragment)(content => RenderSpan(content, 798, string.Format(NumberFormatString, POHeader.SubTotal))));
            builder.CloseComponent();
            builder.AddMarkupContent(801, "\n\n");
            builder.OpenComponent<TableItem>(802);
            builder.AddAttribute(803, "Label", TranslateTxt("Discount"));
            // The items discount row shows unless IsDiscountByInvoice is true. A null value
            // therefore counts as per item here, although the grid hides the discount columns for
            // null.
            builder.AddAttribute(804, "Visible", POHeader.IsDiscountByInvoice != true);
            builder.AddAttribute(805, "ChildContent", (RenderFragment)(content => RenderSpan(content, 806, string.Format(NumberFormatString, POHeader.ItemsDiscount))));
            builder.CloseComponent();
            builder.AddMarkupContent(809, "\n\n");
            builder.OpenComponent<TableItem>(810);
            builder.AddAttribute(811, "Label", TranslateTxt("TaxAmount"));
            builder.AddAttribute(812, "ChildContent", (RenderFragment)(content => RenderSpan(content, 813, string.Format(NumberFormatString, POHeader.TaxAmount))));
            builder.CloseComponent();
            builder.AddMarkupContent(816, "\n\n");
            builder.OpenComponent<TableItem>(817);
            builder.AddAttribute(818, "Label", TranslateTxt("Discount") + " " + TranslateTxt("Amount"));
            // The invoice discount amount shows when IsDiscountByInvoice is not false and the
            // amount is nonzero. With a null flag and DiscountAmount 25, both discount rows
            // appear. With a true flag and an amount of 0, neither appears.
            builder.AddAttribute(819, "Visible", POHeader.IsDiscountByInvoice != false && POHeader.DiscountAmount != 0d);
            builder.AddAttribute(820, "ChildContent", (RenderFragment)(content => RenderSpan(content, 821, string.Format(NumberFormatString, POHeader.DiscountAmount))));
            builder.CloseComponent();
            builder.AddMarkupContent(824, "\n\n");
            builder.OpenComponent<TableItem>(825);
            builder.AddAttribute(826, "Label", TranslateTxt("FxNet"));
            // FxNet appears only when the chosen currency differs from the user's currency. It is
            // labelled with the chosen currency's full name, while Total is labelled with the user
            // currency's name.
            builder.AddAttribute(827, "Visible", ChoosenCurrency.Id != UserCurrency.Id);
            builder.AddAttribute(828, "ChildContent", (RenderFragment)(content =>
            {
                RenderSpan(content, 829, string.Format(NumberFormatString, POHeader.FxTotalAmount));
                content.AddMarkupContent(832, "\n");
                RenderCurrencyName(content, 833, ChoosenCurrency.CurrencyFullName);
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(837, "\n\n");
            builder.OpenComponent<TableItem>(838);
            builder.AddAttribute(839, "Label", TranslateTxt("Total"));
            builder.AddAttribute(840, "ChildContent", (RenderFragment)(content =>
            {
                RenderSpan(content, 841, string.Format(NumberFormatString, POHeader.TotalAmount));
                content.AddMarkupContent(844, "\n");
                RenderCurrencyName(content, 845, UserCurrency.CurrencyFullName);
            }));
            builder.CloseComponent();
        }

        private void RenderFooterTerms(RenderTreeBuilder builder)
        {
            builder.OpenElement(850, "div");
            builder.AddAttribute(851, CssScope);
            // Payment terms are shown only when the list exists. The wrapper div is emitted either
            // way, so it is empty when there are no terms.
            if (POHeader.PaymentTerms != null)
            {
                builder.OpenComponent<GridItem>(852);
                builder.AddAttribute(853, "SpanAll", true);
                builder.AddAttribute(854, "Name", TranslateTxt("Payment Terms"));
                builder.AddAttribute(855, "ChildContent", (RenderFragment)(content =>
                {
                    // Descriptions are joined with a bare comma, with no space. For example,
                    // descriptions A and B give "A,B", and an empty list gives an empty string.
                    string terms = string.Join(',', POHeader.PaymentTerms.Select(x => x.PaymentTermDescription));
                    content.OpenElement(856, "div");
                    content.AddAttribute(857, CssScope);
                    RenderSpan(content, 858, terms);
                    content.CloseElement();
                }));
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.AddMarkupContent(861, "\n");
            builder.OpenElement(862, "div");
            builder.AddAttribute(863, CssScope);
            builder.OpenComponent<GridItem>(864);
            builder.AddAttribute(865, "SpanAll", true);
            builder.AddAttribute(866, "Name", TranslateTxt("Additional Terms"));
            builder.AddAttribute(867, "ChildContent", (RenderFragment)(content =>
            {
                // Additional terms are editable until approval, capped at MaxTermsLength, and
                // share ChangeInPOTerms with the description box.
                content.OpenComponent<MdTextBox>(868);
                content.AddAttribute(869, "Enabled", !IsApproved);
                content.AddAttribute(870, "Multiline", true);
                content.AddAttribute(871, "MaxLength", MaxTermsLength);
                content.AddAttribute(872, "OnChange", EventCallback.Factory.Create<UiChangeEventArgs>(this, new System.Action(ChangeInPOTerms)));
                content.AddAttribute(873, "Value", POHeader.DocumentTerms);
                content.AddAttribute(874, "ValueChanged", EventCallback.Factory.Create<string>(this, value => POHeader.DocumentTerms = value));
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Under invoice-level discount, the row takes the header's DiscountPercent and has its
        /// discount amount, discount and tax recomputed in that order. CalculateValues runs in
        /// every case, so a per-item row is still recalculated. Every template that calls this
        /// method changes row data as it renders.
        /// </summary>
        private void ApplyInvoiceDiscount(AssetsDocumentDetailView detail)
        {
            if (POHeader.IsDiscountByInvoice == true)
            {
                detail.DiscountPercentage = POHeader.DiscountPercent;
                SetDiscountAmountFromPercentage(detail);
                CalculateDiscountAmount(detail);
                CalculateTaxAmount(detail);
            }
            CalculateValues(detail);
        }

        /// <summary>
        /// The discount is Amount times the percentage divided by 100. For example, Amount 200 at
        /// 15 percent gives 30. A missing percentage gives 0, not null.
        /// </summary>
        private static void SetDiscountAmountFromPercentage(AssetsDocumentDetailView detail)
        {
            detail.DiscountAmount = detail.DiscountPercentage.HasValue
                ? detail.Amount * detail.DiscountPercentage / 100
                : 0d;
        }

        /// <summary>
        /// The line update used by the Qty and UnitCost editors: the discount amount first, then
        /// the tax, the same order the discount percentage editor uses.
        /// </summary>
        private void RecalculateLine(AssetsDocumentDetailView detail)
        {
            CalculateDiscountAmount(detail);
            CalculateTaxAmount(detail);
        }

        /// <summary>
        /// Uses three sequence numbers: the span, its scope attribute and its text. For example, a
        /// start of 798 takes 798 to 800, and the next footer markup is at 801.
        /// </summary>
        private static void RenderSpan(RenderTreeBuilder builder, int sequence, string text)
        {
            builder.OpenElement(sequence, "span");
            builder.AddAttribute(sequence + 1, CssScope);
            builder.AddContent(sequence + 2, text);
            builder.CloseElement();
        }

        /// <summary>
        /// Uses four sequence numbers because of the extra margin style. For example, a start of
        /// 833 takes 833 to 836, and the next markup is at 837.
        /// </summary>
        private static void RenderCurrencyName(RenderTreeBuilder builder, int sequence, string currencyName)
        {
            builder.OpenElement(sequence, "span");
            builder.AddAttribute(sequence + 1, "style", "margin-left: 5px;");
            builder.AddAttribute(sequence + 2, CssScope);
            builder.AddContent(sequence + 3, currencyName);
            builder.CloseElement();
        }

        /// <summary>
        /// Uses the fixed sequence numbers 0 to 3, so it is called only as the whole body of its
        /// own label fragment. The ID it sets is the element that RenderTooltip's "#" target
        /// selects.
        /// </summary>
        private static void RenderLabelDiv(RenderTreeBuilder builder, string id, string text)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "ID", id);
            builder.AddAttribute(2, CssScope);
            builder.AddContent(3, text);
            builder.CloseElement();
        }

        /// <summary>
        /// Uses the fixed sequence numbers 0 to 4, so it is the only content of the header fragment
        /// that calls it. The target is a CSS id selector matching the label div in childContent.
        /// When topLeft is false, Position is left out and the tooltip keeps its default placement.
        /// Skipping sequence 2 in that case is allowed, because sequence numbers only need to stay
        /// in ascending order.
        /// </summary>
        private static void RenderTooltip(RenderTreeBuilder builder, string target, string content, bool topLeft, RenderFragment childContent)
        {
            builder.OpenComponent<SfTooltip>(0);
            builder.AddAttribute(1, "Target", target);
            if (topLeft)
                builder.AddAttribute(2, "Position", Syncfusion.Blazor.Popups.Position.TopLeft);
            builder.AddAttribute(3, "Content", content);
            builder.AddAttribute(4, "ChildContent", childContent);
            builder.CloseComponent();
        }
    }
}
