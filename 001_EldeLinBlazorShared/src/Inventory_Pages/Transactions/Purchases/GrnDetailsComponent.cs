/*
 * Renders the page for one stock document, which this code's routes call a GRN: the header, its
 * lines and the actions on it, with most state and handlers coming from GrnDetailsBase. The main
 * body is passed as a fragment to a Perm component, which hands it a permissions dictionary.
 * Beside it the page renders a style block, a modal returns dialog and six helper dialogs. Each
 * helper's instance is captured into the base class, and each reports its result back through a
 * base-class callback. The private Render methods each emit one region of the form, and each
 * decides what to show from header state and the base class's Check methods.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Application.Shared;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.AccountingPages.Components;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Security.Cryptography.X509Certificates;
using EldeLin.Blazor.Shared.Components.Utilities;
using Microsoft.AspNetCore.Http;
using System.Net.Http;
using Syncfusion.Blazor.Inputs;
using Blazored.LocalStorage;
using Syncfusion.Blazor.SplitButtons;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{

    public partial class GrnDetailsComponent:GrnDetailsBase
    {
        /// <summary>
        /// Builds the top level of the page. The numeric sequence arguments must stay fixed for
        /// each call site, because the renderer matches frames between renders by them. They only
        /// need to be unique within one method, so the jump from 2 to 1142 does no harm. Everything
        /// from the style block down is rendered no matter what permissions Perm supplies.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Perm receives the screen code and a fragment that takes a string dictionary, so the
            // page's main content is produced only when Perm invokes that fragment with its
            // dictionary.
            builder.OpenComponent<Perm>(0);
            builder.AddAttribute(1, "ScreenCode", ScreenCode);
            builder.AddAttribute(2, "ChildContent", new RenderFragment<Dictionary<string, string>>(RenderPermContent));
            builder.CloseComponent();
            builder.AddMarkupContent(1142, "\n\n");
            // The three classes turn grid row cells green, blue or red. They only take effect on
            // cells that grid code gives these class names; nothing here assigns them.
            builder.AddMarkupContent(1143, "<style>\n    .e-grid .e-gridcontent .e-rowcell.above-40 {\n        color: green;\n    }\n\n    .e-grid .e-gridcontent .e-rowcell.above-20 {\n        color: blue;\n    }\n\n    .e-grid .e-gridcontent .e-rowcell.below-20 {\n        color: red;\n    }\n</style>\n\n\n");

            builder.OpenComponent<SfDialog>(1144);
            builder.AddAttribute(1145, "ShowCloseIcon", true);
            builder.AddAttribute(1146, "IsModal", true);
            builder.AddAttribute(1147, "Width", "auto");
            builder.AddAttribute(1148, "Height", "auto");
            builder.AddAttribute(1149, "AllowDragging", true);
            // Visible follows ShowReturns, and VisibleChanged sends the dialog's own changes, such
            // as a click on the close icon, to ShowReturnsChanged so the flag can track the
            // dialog's real state.
            builder.AddAttribute(1150, "Visible", ShowReturns);
            builder.AddAttribute(1151, "VisibleChanged", EventCallback.Factory.Create<bool>(this, ShowReturnsChanged));
            builder.AddAttribute(1152, "ChildContent", new RenderFragment(RenderReturnsDialogContent));
            builder.CloseComponent();
            builder.AddMarkupContent(1171, "\n\n\n\n\n");

            builder.OpenComponent<SearchProductComponent>(1172);
            builder.AddAttribute(1173, "OnProductSelected", EventCallback.Factory.Create<ProductForSearch>(this, SaveSearchedProduct));
            // The supplier filter is passed only when IsSupplierReferenceMandatory returns true.
            // Otherwise an explicit null int? is sent, and the ternary needs that cast so both
            // branches have the same type.
            builder.AddAttribute(1174, "SupplierId", IsSupplierReferenceMandatory() ? Header.SupplierId : (int?)null);
            // The captured reference is set after the first render, so base-class code can open
            // the search dialog from event handlers but not while the first render is still
            // running.
            builder.AddComponentReferenceCapture(1175, CaptureSearchModal);
            builder.CloseComponent();
            builder.AddMarkupContent(1176, "\n\n");

            builder.OpenComponent<AddProductReference>(1177);
            // Both AddProductReference and CreateProductDialog report a product code string to the
            // same NewProductCode handler, so a reference added by hand and a newly created
            // product's SKU follow one path.
            builder.AddAttribute(1178, "ProductRef", EventCallback.Factory.Create<string>(this, NewProductCode));
            builder.AddAttribute(1179, "PODictionary", PODictionary);
            builder.AddComponentReferenceCapture(1180, CaptureAddProductReferenceComp);
            builder.CloseComponent();
            builder.AddMarkupContent(1181, "\n");

            builder.OpenComponent<TransactionDetailsModal>(1182);
            builder.AddComponentReferenceCapture(1183, CaptureTransactionDetailsModal);
            builder.CloseComponent();
            builder.AddMarkupContent(1184, "\n");

            builder.OpenComponent<ExpiryProductBarcodeSelect>(1185);
            builder.AddAttribute(1186, "BarcodeSelected", EventCallback.Factory.Create<string>(this, ExpiryBarcodeSelected));
            builder.AddAttribute(1187, "PODictionary", PODictionary);
            builder.AddComponentReferenceCapture(1188, CaptureExpiryProductBarcodeSelect);
            builder.CloseComponent();
            builder.AddMarkupContent(1189, "\n");

            builder.OpenComponent<CreateProductDialog>(1190);
            builder.AddAttribute(1191, "ProductAddedSku", EventCallback.Factory.Create<string>(this, NewProductCode));
            builder.AddComponentReferenceCapture(1192, CaptureCreateProductDialogRef);
            builder.CloseComponent();
            builder.AddMarkupContent(1193, "\n");

            builder.OpenComponent<AddMultipleProductReference>(1194);
            builder.AddAttribute(1195, "PODictionary", PODictionary);
            builder.AddAttribute(1196, "OnRefsAdded", EventCallback.Factory.Create<string>(this, ProductRefsAdded));
            builder.AddComponentReferenceCapture(1197, CaptureAddMultipleProductReferenceComp);
            builder.CloseComponent();
        }

        /// <summary>
        /// Packs this component and the dictionary that Perm passes into a closure object and
        /// returns its Content fragment. Each call builds a new closure, so the fragment always
        /// reads the permissions from that invocation.
        /// </summary>
        private RenderFragment RenderPermContent(Dictionary<string, string> Perm)
        {
            var closure = new PermContentClosure();
            closure.Component = this;
            closure.Perm = Perm;
            return closure.Content;
        }

        /// <summary>
        /// Draws the retrieve bar. A text box is two-way bound to RetrieveReferenceNumber, and a
        /// button runs RetrieveButtonClicked. Two radio buttons choose between a manual retrieve
        /// and retrieving all products. A browse picker lets the user choose a reference instead of
        /// typing one.
        /// </summary>
        private void RenderRetrieveSection(RenderTreeBuilder builder)
        {
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "retreive-div");
            builder.OpenElement(13, "span");
            builder.AddContent(14, TranslateTxt("Reference Number"));
            builder.CloseElement();
            builder.AddMarkupContent(15, "\n                    ");
            builder.OpenElement(16, "span");
            builder.OpenComponent<SfTextBox>(17);
            builder.AddAttribute(18, "Value", RetrieveReferenceNumber);
            builder.AddAttribute(19, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => RetrieveReferenceNumber = value));
            builder.AddAttribute(20, "ValueExpression", (Expression<Func<string>>)(() => RetrieveReferenceNumber));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(21, "\n                    ");

            builder.OpenComponent<MdButton>(22);
            builder.AddAttribute(23, "OnClick", EventCallback.Factory.Create(this, () => RetrieveButtonClicked()));
            builder.AddAttribute(24, "IconClass", "fa fa-download");
            builder.AddAttribute(25, "ChildContent", (RenderFragment)(content => content.AddContent(26, TranslateTxt("Retrieve from reference"))));
            builder.CloseComponent();
            builder.AddMarkupContent(27, "\n                    ");

            // Both radio buttons use the same Name, so they form a single group. Both also bind
            // Checked and CheckedChanged to IsRetrieveAllProducts, and only their Value strings,
            // "false" and "true", tell the two choices apart.
            builder.OpenComponent<SfRadioButton<bool>>(28);
            builder.AddAttribute(29, "Name", "TaxTypeId");
            builder.AddAttribute(30, "Value", "false");
            builder.AddAttribute(31, "Label", TranslateTxt("Manual"));
            builder.AddAttribute(32, "Checked", IsRetrieveAllProducts);
            builder.AddAttribute(33, "CheckedChanged", EventCallback.Factory.Create<bool>(this, (bool value) => IsRetrieveAllProducts = value));
            builder.AddAttribute(34, "CheckedExpression", (Expression<Func<bool>>)(() => IsRetrieveAllProducts));
            builder.CloseComponent();
            builder.AddMarkupContent(35, "\n                    ");

            builder.OpenComponent<SfRadioButton<bool>>(36);
            builder.AddAttribute(37, "Name", "TaxTypeId");
            builder.AddAttribute(38, "Value", "true");
            builder.AddAttribute(39, "Label", TranslateTxt("All Products"));
            builder.AddAttribute(40, "Checked", IsRetrieveAllProducts);
            builder.AddAttribute(41, "CheckedChanged", EventCallback.Factory.Create<bool>(this, (bool value) => IsRetrieveAllProducts = value));
            builder.AddAttribute(42, "CheckedExpression", (Expression<Func<bool>>)(() => IsRetrieveAllProducts));
            builder.CloseComponent();
            builder.AddMarkupContent(43, "\n                    ");

            builder.OpenComponent<TransactionListBrowse>(44);
            // A reference picked in the browse list goes straight to ReRetrieveData, which skips
            // the text box. The header's document type is passed along with it.
            builder.AddAttribute(45, "ReferenceNumberChoosen", EventCallback.Factory.Create<string>(this, ReRetrieveData));
            builder.AddAttribute(46, "DocumentTypeId", Header.DocumentTypeId);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Draws the edit-mode buttons, and only when the permissions in Perms contain an EDIT key.
        /// With no such key, Edit, Discard and Save are all left out.
        /// </summary>
        private void RenderEditButtons(RenderTreeBuilder builder)
        {
            if (!Perms.ContainsKey("EDIT"))
                return;

            builder.OpenComponent<MdButton>(48);
            // Edit shows only when HideEditButton is false and CheckAllowEditingReferencedDocument
            // allows editing, so a document may stay read-only even for users who have edit
            // permission.
            builder.AddAttribute(49, "Visible", !HideEditButton && CheckAllowEditingReferencedDocument());
            builder.AddAttribute(50, "OnClick", EventCallback.Factory.Create(this, () => OnEditClicked()));
            builder.AddAttribute(51, "IconClass", "fa-solid fa-pen");
            builder.AddAttribute(52, "ChildContent", (RenderFragment)(content => content.AddContent(53, TranslateTxt("Edit"))));
            builder.CloseComponent();
            builder.AddMarkupContent(54, "\n                    ");

            builder.OpenComponent<MdButton>(55);
            // Discard and Save share the ShowSaveButton flag and so appear or hide together.
            builder.AddAttribute(56, "Visible", ShowSaveButton);
            builder.AddAttribute(57, "OnClick", EventCallback.Factory.Create(this, Discard));
            builder.AddAttribute(58, "IconClass", "fa-solid fa-xmark");
            builder.AddAttribute(59, "Color", MdButton.Colors.Gray);
            builder.AddAttribute(60, "ChildContent", (RenderFragment)(content => content.AddContent(61, TranslateTxt("Discard Changes"))));
            builder.CloseComponent();
            builder.AddMarkupContent(62, "\n                    ");

            builder.OpenComponent<MdButton>(63);
            builder.AddAttribute(64, "Visible", ShowSaveButton);
            builder.AddAttribute(65, "OnClick", EventCallback.Factory.Create(this, () => SaveBatchHandler("", false)));
            builder.AddAttribute(66, "IconClass", "fas fa-save");
            // Save stays disabled until IsChangesHappend becomes true, so an unchanged document
            // cannot be saved from this button.
            builder.AddAttribute(67, "IsDisabled", !IsChangesHappend);
            builder.AddAttribute(68, "ChildContent", (RenderFragment)(content => content.AddContent(69, TranslateTxt("Save"))));
            builder.CloseComponent();
        }

        /// <summary>
        /// Draws the document's action buttons. Nothing is drawn when ShowRightButtons returns
        /// false. After that each button has its own Check method, tested one by one, so several
        /// buttons can appear at the same time.
        /// </summary>
        private void RenderActionButtons(RenderTreeBuilder builder)
        {
            if (!ShowRightButtons())
                return;

            if (CheckShowPost())
            {
                builder.OpenComponent<MdButton>(71);
                // The FullScreen loading type covers the page while Post runs, so the user cannot
                // start other actions during the call; UnPost is set up the same way.
                builder.AddAttribute(72, "LoadingType", MdButton.LoadingTypes.FullScreen);
                builder.AddAttribute(73, "OnClick", EventCallback.Factory.Create(this, Post));
                builder.AddAttribute(74, "IconClass", "fa-solid fa-check");
                builder.AddAttribute(75, "ChildContent", (RenderFragment)(content => content.AddContent(76, TranslateTxt("POST"))));
                builder.CloseComponent();
            }

            if (CheckShowUnPost())
            {
                builder.OpenComponent<MdButton>(77);
                builder.AddAttribute(78, "LoadingType", MdButton.LoadingTypes.FullScreen);
                builder.AddAttribute(79, "OnClick", EventCallback.Factory.Create(this, UnPost));
                builder.AddAttribute(80, "IconClass", "fa-solid fa-arrow-rotate-left");
                builder.AddAttribute(81, "ChildContent", (RenderFragment)(content => content.AddContent(82, TranslateTxt("UnPost"))));
                builder.CloseComponent();
            }

            if (CheckShowCreateVoucher())
            {
                // The label is worked out before the lambda so the fragment captures a plain
                // string. For example, a VoucherRefId of 42 gives "ReCreate Voucher", and a null
                // VoucherRefId gives "Create Voucher". Both labels call the same CreateBill
                // handler.
                string voucherButtonText = Header.VoucherRefId.HasValue ? TranslateTxt("ReCreate Voucher") : TranslateTxt("Create Voucher");
                builder.OpenComponent<MdButton>(83);
                builder.AddAttribute(84, "OnClick", EventCallback.Factory.Create(this, CreateBill));
                builder.AddAttribute(85, "IconClass", "fa-solid fa-check");
                builder.AddAttribute(86, "ChildContent", (RenderFragment)(content => content.AddContent(87, voucherButtonText)));
                builder.CloseComponent();
            }

            if (CheckShowDelete())
            {
                builder.OpenComponent<MdButton>(88);
                builder.AddAttribute(89, "Color", MdButton.Colors.Red);
                // With Confirm set, the user has to confirm before DeleteHeader runs.
                builder.AddAttribute(90, "Confirm", true);
                builder.AddAttribute(91, "OnClick", EventCallback.Factory.Create(this, DeleteHeader));
                builder.AddAttribute(92, "ChildContent", (RenderFragment)(content => content.AddContent(93, TranslateTxt("Delete"))));
                builder.CloseComponent();
            }

            if (CheckShowPurchaseReturn())
            {
                builder.OpenComponent<MdButton>(94);
                builder.AddAttribute(95, "Confirm", true);
                // Both Return buttons pass the current reference number to GoToReferencePage,
                // along with a null and false. They differ only in the fixed numeric code, and
                // CheckShowPurchaseReturn and CheckShowSalesReturn decide which of them shows.
                builder.AddAttribute(96, "OnClick", EventCallback.Factory.Create(this, () => GoToReferencePage(Header.ReferenceNumber, 19, null, false)));
                builder.AddAttribute(97, "ChildContent", (RenderFragment)(content => content.AddContent(98, TranslateTxt("Return"))));
                builder.CloseComponent();
            }

            if (CheckShowSalesReturn())
            {
                builder.OpenComponent<MdButton>(99);
                builder.AddAttribute(100, "Confirm", true);
                builder.AddAttribute(101, "OnClick", EventCallback.Factory.Create(this, () => GoToReferencePage(Header.ReferenceNumber, 30, null, false)));
                builder.AddAttribute(102, "ChildContent", (RenderFragment)(content => content.AddContent(103, TranslateTxt("Return"))));
                builder.CloseComponent();
            }

            // Duplicate and print are offered only for a saved document, because both depend on
            // Header.Id. For example, an Id of 15 gives the print URL "api/Grn/Header/15", and the
            // report is chosen by DocumentTypeId.
            if (!isNew)
            {
                if (CheckShowDuplicate())
                {
                    builder.OpenComponent<MdButton>(104);
                    builder.AddAttribute(105, "OnClick", EventCallback.Factory.Create(this, () => DuplicateStockHeader()));
                    builder.AddAttribute(106, "ChildContent", (RenderFragment)(content => content.AddContent(107, TranslateTxt("Duplicate"))));
                    builder.CloseComponent();
                }

                builder.OpenComponent<PrintReport>(108);
                builder.AddAttribute(109, "URL", $"api/Grn/Header/{Header.Id}");
                builder.AddAttribute(110, "ReportId", DocumentTypeId);
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Fills the title area. A saved document gets its reference number, audit history and
        /// attachments. A new document gets only a translated "Draft" label.
        /// </summary>
        private void RenderReferenceTitle(RenderTreeBuilder builder)
        {
            if (!isNew)
            {
                builder.AddContent(112, Header.ReferenceNumber);
                builder.OpenComponent<TransactionHistory>(113);
                // The audit route carries the header's Id as a query value. For example, Id 15
                // gives "api/Grn/getStockHeaderAudits?stockHeaderId=15".
                builder.AddAttribute(114, "Route", $"api/Grn/getStockHeaderAudits?stockHeaderId={Header.Id}");
                builder.CloseComponent();
                builder.AddMarkupContent(115, "\n                    ");
                builder.OpenComponent<AttachmentFile>(116);
                builder.AddAttribute(117, "Id", Header.Id);
                builder.AddAttribute(118, "DocumentTypeId", Header.DocumentTypeId);
                // Attachments are keyed by the header's Id and document type together with the
                // fixed "INV" module code.
                builder.AddAttribute(119, "ModuleCode", "INV");
                builder.CloseComponent();
                // Returning here keeps the "Draft" label from also being drawn for a saved
                // document.
                return;
            }

            builder.OpenElement(120, "span");
            builder.AddContent(121, TranslateTxt("Draft"));
            builder.CloseElement();
        }
    }
}
