/*
 * Renders the details page for a stock document that has a supplier, or a customer for delivery
 * notes and sale returns. The whole page is Perm's child content. Once Perm hands over a
 * permission set, it is kept in Perms, and a TransactionDetailsLayout is filled with fragments for
 * the empty page, both button bars, the header, the tab grid and the footer totals. Every fragment
 * reads the shared Header and flags such as isNew, and inputs pass changes either straight into
 * Header or to handlers on this component. Fragments run again on each render, so visibility and
 * totals follow the current state. After the Perm wrapper, sibling dialogs are drawn and their
 * instances are captured into fields.
 */
using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.CompilerServices;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using System.Linq.Expressions;
using EldeLin.Blazor.Shared.Components.CommonUI;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts;
using static EldeLin.Blazor.Shared.Components.inputs.MdButton;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;

public partial class GrnDetailsComponent : GrnDetailsBase
{

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // Everything on the page except the dialogs drawn after this component closes is Perm's
        // child content. None of it appears until Perm invokes the fragment below with a
        // permission set.
        __builder.OpenComponent<Perm>(0);
        __builder.AddAttribute(1, "ScreenCode", ScreenCode);
        // PermissionContent hands the permission set from Perm to this
        // fragment. Perms is assigned here, during render, so every Perms.ContainsKey check
        // further down reads the set for this render.
        __builder.AddAttribute(2, "ChildContent", PermissionContent(Perms, Perm => __builder2 =>
        {
            Perms = Perm;
            // When RenderPage is false the fragment draws nothing, but Perm itself and the dialogs
            // after it are still rendered.
            if (RenderPage)
            {
                // The full-screen spinner is drawn in addition to the layout, not in place of it,
                // so the page stays in the tree while loading.
                if (ShowLoader)
                {
                    __builder2.OpenComponent<LoadingSpinner>(3);
                    __builder2.AddAttribute(4, "LoadingType", MdButton.LoadingTypes.FullScreen);
                    __builder2.CloseComponent();
                }
                // Header is dereferenced without null checks here and in every fragment below, so
                // it must be assigned before RenderPage becomes true.
                __builder2.OpenComponent<TransactionDetailsLayout>(5);
                __builder2.AddAttribute(6, "DocumentTypeId", DocumentTypeId);
                __builder2.AddAttribute(7, "BaseRoute", BaseRoute);
                __builder2.AddAttribute(8, "RefNo", Header.ReferenceNumber);
                // When IsShowEmptyPage is true, the layout shows EmptyPageContent, which offers
                // retrieval by reference number.
                __builder2.AddAttribute(9, "IsEmpty", IsShowEmptyPage());
                // The empty-page variant offers the same retrieve controls as HeaderRight, plus a
                // labelled retrieve button and a Manual/All Products choice. All of them feed the
                // same fields and handlers.
                __builder2.AddAttribute(10, "EmptyPageContent", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenElement(11, "div");
                    __builder3.AddAttribute(12, "class", "retreive-div");
                    __builder3.OpenElement(13, "span");
                    __builder3.AddContent(14, TranslateTxt("Reference Number"));
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(15, "\n                    ");
                    __builder3.OpenElement(16, "span");
                    __builder3.OpenComponent<SfTextBox>(17);
                    // This box and the one in HeaderRight bind the same RetrieveReferenceNumber
                    // field, so text typed in either one is what the other shows. Value,
                    // ValueChanged and ValueExpression together make the usual two-way binding.
                    __builder3.AddAttribute(18, "Value", RetrieveReferenceNumber);
                    __builder3.AddAttribute(19, "ValueChanged", EventCallback.Factory.Create<string>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => RetrieveReferenceNumber = __value, RetrieveReferenceNumber)));
                    __builder3.AddAttribute(20, "ValueExpression", (Expression<Func<string>>)(() => RetrieveReferenceNumber));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(21, "\n                    ");
                    __builder3.OpenComponent<MdButton>(22);
                    // The button passes no argument to RetrieveButtonClicked. The browse list
                    // below instead hands the chosen reference number to ReRetrieveData.
                    __builder3.AddAttribute(23, "OnClick", EventCallback.Factory.Create(this, () => RetrieveButtonClicked()));
                    __builder3.AddAttribute(24, "IconClass", "fa fa-download");
                    __builder3.AddAttribute(25, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        __builder4.AddContent(26, TranslateTxt("Retrieve from reference"));
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(27, "\n                    ");
                    // The two radios act as one true/false switch over IsRetrieveAllProducts. Each
                    // is checked when the flag matches its Value string, and checking one writes
                    // that value back, so Manual means false and All Products means true. Their
                    // shared Name makes selecting one clear the other.
                    __builder3.OpenComponent<SfRadioButton<bool>>(28);
                    __builder3.AddAttribute(29, "Name", "TaxTypeId");
                    __builder3.AddAttribute(30, "Value", "false");
                    __builder3.AddAttribute(31, "Label", TranslateTxt("Manual"));
                    __builder3.AddAttribute(32, "Checked", IsRetrieveAllProducts);
                    __builder3.AddAttribute(33, "CheckedChanged", EventCallback.Factory.Create<bool>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => IsRetrieveAllProducts = __value, IsRetrieveAllProducts)));
                    __builder3.AddAttribute(34, "CheckedExpression", (Expression<Func<bool>>)(() => IsRetrieveAllProducts));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(35, "\n                    ");
                    __builder3.OpenComponent<SfRadioButton<bool>>(36);
                    __builder3.AddAttribute(37, "Name", "TaxTypeId");
                    __builder3.AddAttribute(38, "Value", "true");
                    __builder3.AddAttribute(39, "Label", TranslateTxt("All Products"));
                    __builder3.AddAttribute(40, "Checked", IsRetrieveAllProducts);
                    __builder3.AddAttribute(41, "CheckedChanged", EventCallback.Factory.Create<bool>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => IsRetrieveAllProducts = __value, IsRetrieveAllProducts)));
                    __builder3.AddAttribute(42, "CheckedExpression", (Expression<Func<bool>>)(() => IsRetrieveAllProducts));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(43, "\n                    ");
                    __builder3.OpenComponent<TransactionListBrowse>(44);
                    // Picking a document in the browse list passes its reference number straight
                    // to ReRetrieveData, without going through the text box.
                    __builder3.AddAttribute(45, "ReferenceNumberChoosen", EventCallback.Factory.Create<string>(this, ReRetrieveData));
                    // The browse list gets Header.DocumentTypeId, not the page's DocumentTypeId
                    // parameter that is passed to the layout.
                    __builder3.AddAttribute(46, "DocumentTypeId", Header.DocumentTypeId);
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                }));
                __builder2.AddAttribute(47, "LeftButtons", (RenderFragment)(__builder3 =>
                {
                    // Edit, Discard and Save exist only when the permission set has an EDIT key.
                    // Without it, none of them are rendered, whatever the other flags say.
                    if (Perms.ContainsKey("EDIT"))
                    {
                        // Edit has its own visibility rule. Discard and Save both follow
                        // ShowSaveButton, so those two always appear and disappear together.
                        __builder3.OpenComponent<MdButton>(48);
                        // Edit stays hidden while HideEditButton is set or when
                        // CheckAllowEditingReferencedDocument refuses editing.
                        __builder3.AddAttribute(49, "Visible", !HideEditButton && CheckAllowEditingReferencedDocument());
                        __builder3.AddAttribute(50, "OnClick", EventCallback.Factory.Create(this, () => OnEditClicked()));
                        __builder3.AddAttribute(51, "IconClass", "fa-solid fa-pen");
                        __builder3.AddAttribute(52, "ChildContent", (RenderFragment)(__builder4 =>
                        {
                            __builder4.AddContent(53, TranslateTxt("Edit"));
                        }));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(54, "\n                    ");
                        __builder3.OpenComponent<MdButton>(55);
                        __builder3.AddAttribute(56, "Visible", ShowSaveButton);
                        // Discard is grey and is never disabled by IsChangesHappend, so it stays
                        // clickable even when Save is disabled.
                        __builder3.AddAttribute(57, "OnClick", EventCallback.Factory.Create(this, () => Discard()));
                        __builder3.AddAttribute(58, "IconClass", "fa-solid fa-xmark");
                        __builder3.AddAttribute(59, "Color", MdButton.Colors.Gray);
                        __builder3.AddAttribute(60, "ChildContent", (RenderFragment)(__builder4 =>
                        {
                            __builder4.AddContent(61, TranslateTxt("Discard Changes"));
                        }));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(62, "\n                    ");
                        __builder3.OpenComponent<MdButton>(63);
                        __builder3.AddAttribute(64, "Visible", ShowSaveButton);
                        // An empty string and false are passed as the save handler arguments for a
                        // normal manual save.
                        __builder3.AddAttribute(65, "OnClick", EventCallback.Factory.Create(this, () => SaveBatchHandler("", false)));
                        __builder3.AddAttribute(66, "IconClass", "fas fa-save");
                        // Save stays disabled until a change has been recorded in
                        // IsChangesHappend. The handlers wired to ChangeHappened across the page
                        // are what enable it.
                        __builder3.AddAttribute(67, "IsDisabled", !IsChangesHappend);
                        __builder3.AddAttribute(68, "ChildContent", (RenderFragment)(__builder4 =>
                        {
                            __builder4.AddContent(69, TranslateTxt("Save"));
                        }));
                        __builder3.CloseComponent();
                    }
                }));
                __builder2.AddAttribute(70, "RightButtons", (RenderFragment)(__builder3 =>
                {
                    // ShowRightButtons gates the whole action bar. Each button then has its own
                    // Check* rule.
                    if (ShowRightButtons())
                    {
                        // Each Check* call is evaluated separately on every render. Nothing in
                        // this markup stops Post and UnPost from showing together when both checks
                        // pass.
                        if (CheckShowPost())
                        {
                            __builder3.OpenComponent<MdButton>(71);
                            // Post and UnPost use the full-screen loading type and have no
                            // confirmation step. Delete and both Return buttons set Confirm
                            // instead and have no loading type.
                            __builder3.AddAttribute(72, "LoadingType", MdButton.LoadingTypes.FullScreen);
                            __builder3.AddAttribute(73, "OnClick", EventCallback.Factory.Create(this, () => Post()));
                            __builder3.AddAttribute(74, "IconClass", "fa-solid fa-check");
                            __builder3.AddAttribute(75, "ChildContent", (RenderFragment)(__builder4 =>
                            {
                                __builder4.AddContent(76, TranslateTxt("POST"));
                            }));
                            __builder3.CloseComponent();
                        }
                        if (CheckShowUnPost())
                        {
                            __builder3.OpenComponent<MdButton>(77);
                            __builder3.AddAttribute(78, "LoadingType", MdButton.LoadingTypes.FullScreen);
                            __builder3.AddAttribute(79, "OnClick", EventCallback.Factory.Create(this, () => UnPost()));
                            __builder3.AddAttribute(80, "IconClass", "fa-solid fa-arrow-rotate-left");
                            __builder3.AddAttribute(81, "ChildContent", (RenderFragment)(__builder4 =>
                            {
                                __builder4.AddContent(82, TranslateTxt("UnPost"));
                            }));
                            __builder3.CloseComponent();
                        }
                        if (CheckShowCreateVoucher())
                        {
                            // Once a voucher reference exists, the same action is labelled as
                            // re-creating the voucher.
                            var voucherButtonTex = !Header.VoucherRefId.HasValue ? TranslateTxt("Create Voucher") : TranslateTxt("ReCreate Voucher");
                            __builder3.OpenComponent<MdButton>(83);
                            // Both voucher labels call the same CreateBill handler; only the text
                            // depends on VoucherRefId.
                            __builder3.AddAttribute(84, "OnClick", EventCallback.Factory.Create(this, () => CreateBill()));
                            __builder3.AddAttribute(85, "IconClass", "fa-solid fa-check");
                            __builder3.AddAttribute(86, "ChildContent", (RenderFragment)(__builder4 =>
                            {
                                __builder4.AddContent(87, voucherButtonTex);
                            }));
                            __builder3.CloseComponent();
                        }
                        if (CheckShowDelete())
                        {
                            __builder3.OpenComponent<MdButton>(88);
                            __builder3.AddAttribute(89, "Color", MdButton.Colors.Red);
                            __builder3.AddAttribute(90, "Confirm", true);
                            // Confirm makes the button ask the user before DeleteHeader runs.
                            __builder3.AddAttribute(91, "OnClick", EventCallback.Factory.Create(this, () => DeleteHeader()));
                            __builder3.AddAttribute(92, "ChildContent", (RenderFragment)(__builder4 =>
                            {
                                __builder4.AddContent(93, TranslateTxt("Delete"));
                            }));
                            __builder3.CloseComponent();
                        }
                        if (CheckShowPurchaseReturn())
                        {
                            __builder3.OpenComponent<MdButton>(94);
                            __builder3.AddAttribute(95, "Confirm", true);
                            // The two return buttons differ only in their visibility check and in
                            // the number passed to GoToReferencePage. Both pass the current
                            // reference number.
                            __builder3.AddAttribute(96, "OnClick", EventCallback.Factory.Create(this, () => GoToReferencePage(Header.ReferenceNumber, 19, null, false)));
                            __builder3.AddAttribute(97, "ChildContent", (RenderFragment)(__builder4 =>
                            {
                                __builder4.AddContent(98, TranslateTxt("Return"));
                            }));
                            __builder3.CloseComponent();
                        }
                        if (CheckShowSalesReturn())
                        {
                            __builder3.OpenComponent<MdButton>(99);
                            __builder3.AddAttribute(100, "Confirm", true);
                            __builder3.AddAttribute(101, "OnClick", EventCallback.Factory.Create(this, () => GoToReferencePage(Header.ReferenceNumber, 30, null, false)));
                            __builder3.AddAttribute(102, "ChildContent", (RenderFragment)(__builder4 =>
                            {
                                __builder4.AddContent(103, TranslateTxt("Return"));
                            }));
                            __builder3.CloseComponent();
                        }
                        // Duplicate and print need a saved Header.Id, so they are left out for new
                        // documents.
                        if (!isNew)
                        {
                            // Duplicate has its own check inside the saved-document branch. Print
                            // has none, so every saved document shows it whenever ShowRightButtons
                            // passes.
                            if (CheckShowDuplicate())
                            {
                                __builder3.OpenComponent<MdButton>(104);
                                __builder3.AddAttribute(105, "OnClick", EventCallback.Factory.Create(this, () => DuplicateStockHeader()));
                                __builder3.AddAttribute(106, "ChildContent", (RenderFragment)(__builder4 =>
                                {
                                    __builder4.AddContent(107, TranslateTxt("Duplicate"));
                                }));
                                __builder3.CloseComponent();
                            }
                            __builder3.OpenComponent<Components.PrintReport>(108);
                            // The print report is loaded by document id, and the report layout is
                            // chosen by DocumentTypeId.
                            __builder3.AddAttribute(109, "URL", $"api/Grn/Header/{Header.Id}");
                            // The report id is the page's DocumentTypeId parameter, while the
                            // history and attachment components in HeaderLeft use
                            // Header.DocumentTypeId.
                            __builder3.AddAttribute(110, "ReportId", DocumentTypeId);
                            __builder3.CloseComponent();
                        }
                    }
                }));
                __builder2.AddAttribute(111, "HeaderLeft", (RenderFragment)(__builder3 =>
                {
                    // Saved documents show their reference number, audit history and attachments,
                    // all keyed by Header.Id. New documents are labelled Draft.
                    if (!isNew)
                    {
                        // The reference number is added as plain text, ahead of the history and
                        // attachment components.
                        __builder3.AddContent(112, Header.ReferenceNumber);
                        __builder3.OpenComponent<EldeLin.Blazor.Shared.AccountingPages.Components.TransactionHistory>(113);
                        // The audit history route is keyed by the stock header id.
                        __builder3.AddAttribute(114, "Route", $"api/Grn/getStockHeaderAudits?stockHeaderId={Header.Id}");
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(115, "\n                    ");
                        __builder3.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.AttachmentFile>(116);
                        // Attachments are keyed by Header.Id and Header.DocumentTypeId under the
                        // fixed module code INV.
                        __builder3.AddAttribute(117, "Id", Header.Id);
                        __builder3.AddAttribute(118, "DocumentTypeId", Header.DocumentTypeId);
                        __builder3.AddAttribute(119, "ModuleCode", "INV");
                        __builder3.CloseComponent();
                    }
                    else
                    {
                        __builder3.OpenElement(120, "span");
                        __builder3.AddContent(121, TranslateTxt("Draft"));
                        __builder3.CloseElement();
                    }
                }));
                __builder2.AddAttribute(122, "HeaderRight", (RenderFragment)(__builder3 =>
                {
                    // Retrieve-from-reference is offered only for a new document that has no
                    // reference yet, when the ADD permission is present and CallerId is not 2.
                    if (isNew && Header.DocumentRefNumber.IsNullOrEmpty() && Perms.ContainsKey("ADD") && CallerId != 2)
                    {
                        __builder3.OpenElement(123, "div");
                        __builder3.AddAttribute(124, "class", "retreive-div");
                        __builder3.OpenElement(125, "span");
                        __builder3.AddContent(126, TranslateTxt("Retrieve from reference"));
                        __builder3.CloseElement();
                        __builder3.AddMarkupContent(127, "\n                        ");
                        __builder3.OpenElement(128, "span");
                        __builder3.OpenComponent<SfTextBox>(129);
                        __builder3.AddAttribute(130, "Value", RetrieveReferenceNumber);
                        __builder3.AddAttribute(131, "ValueChanged", EventCallback.Factory.Create<string>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => RetrieveReferenceNumber = __value, RetrieveReferenceNumber)));
                        __builder3.AddAttribute(132, "ValueExpression", (Expression<Func<string>>)(() => RetrieveReferenceNumber));
                        __builder3.CloseComponent();
                        __builder3.CloseElement();
                        __builder3.AddMarkupContent(133, "\n                        ");
                        __builder3.OpenComponent<TransactionListBrowse>(134);
                        __builder3.AddAttribute(135, "ReferenceNumberChoosen", EventCallback.Factory.Create<string>(this, ReRetrieveData));
                        __builder3.AddAttribute(136, "DocumentTypeId", Header.DocumentTypeId);
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(137, "\n                        ");
                        // This retrieve button has no caption, unlike the labelled one on the
                        // empty page. Both call RetrieveButtonClicked.
                        __builder3.OpenComponent<MdButton>(138);
                        __builder3.AddAttribute(139, "OnClick", EventCallback.Factory.Create(this, () => RetrieveButtonClicked()));
                        __builder3.AddAttribute(140, "IconClass", "fa fa-download");
                        __builder3.CloseComponent();
                        __builder3.CloseElement();
                    }
                    else if (!Header.DocumentRefNumber.IsNullOrEmpty())
                    {
                        __builder3.OpenElement(141, "div");
                        __builder3.AddAttribute(142, "class", "retreive-div");
                        __builder3.OpenElement(143, "span");
                        __builder3.AddContent(144, TranslateTxt("Document Reference Number"));
                        __builder3.CloseElement();
                        __builder3.AddMarkupContent(145, "\n                        ");
                        __builder3.OpenComponent<SfTextBox>(146);
                        __builder3.AddAttribute(147, "Width", "fit-content");
                        // The box is disabled, so the referenced number can only be read here. The
                        // eye button opens OpenReferencedTransactionDialog to view that document.
                        __builder3.AddAttribute(148, "Enabled", false);
                        __builder3.AddAttribute(149, "Value", Header.DocumentRefNumber);
                        __builder3.AddAttribute(150, "ValueChanged", EventCallback.Factory.Create<string>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => Header.DocumentRefNumber = __value, Header.DocumentRefNumber)));
                        __builder3.AddAttribute(151, "ValueExpression", (Expression<Func<string>>)(() => Header.DocumentRefNumber));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(152, "\n                        ");
                        __builder3.OpenComponent<MdButton>(153);
                        __builder3.AddAttribute(154, "OnClick", EventCallback.Factory.Create(this, () => OpenReferencedTransactionDialog()));
                        __builder3.AddAttribute(155, "IconClass", "fa-regular fa-eye");
                        __builder3.CloseComponent();
                        __builder3.CloseElement();
                    }
                    // The Returns button appears only when other headers use this document as a
                    // reference. It only sets ShowReturns.
                    if (!HeadersUseReference.IsNullOrEmpty())
                    {
                        __builder3.OpenComponent<MdButton>(156);
                        // The click only sets ShowReturns. The SfDialog after the Perm wrapper
                        // binds its Visible to that flag and lists HeadersUseReference.
                        __builder3.AddAttribute(157, "OnClick", EventCallback.Factory.Create(this, () => ShowReturns = true));
                        __builder3.AddAttribute(158, "ChildContent", (RenderFragment)(__builder4 =>
                        {
                            __builder4.AddContent(159, TranslateTxt("Returns"));
                        }));
                        __builder3.CloseComponent();
                    }
                    // Status appears only for saved documents, since a draft has no stored status.
                    if (!isNew)
                    {
                        __builder3.OpenElement(160, "div");
                        __builder3.AddAttribute(161, "class", "users-manage");
                        __builder3.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.InventoryStatus>(162);
                        __builder3.AddAttribute(163, "StatusId", Header.DocumentStatusId);
                        __builder3.CloseComponent();
                        __builder3.CloseElement();
                    }
                }));
                __builder2.AddAttribute(164, "HeaderInfo", (RenderFragment)(__builder3 =>
                {
                    // The party picker switches between supplier and customer by document kind.
                    // Both write to Header.SupplierId, so that one field holds the party for every
                    // document type.
                    if (!IsDeliveryNoteOrSaleReturn())
                    {
                        __builder3.OpenComponent<GridItem>(165);
                        __builder3.AddAttribute(166, "NameTemplate", (RenderFragment)(__builder4 =>
                        {
                            __builder4.OpenElement(167, "div");
                            __builder4.AddAttribute(168, "class", "d-flex align-content-center gap-3");
                            __builder4.AddContent(169, TranslateTxt("Supplier"));
                            __builder4.AddMarkupContent(170, "\n                                ");
                            __builder4.AddMarkupContent(171, "<div style=\"color: #f30000;\">\n                                    *\n                                </div>");
                            __builder4.CloseElement();
                        }));
                        __builder3.AddAttribute(172, "ChildContent", (RenderFragment)(__builder4 =>
                        {
                            __builder4.OpenComponent<SearchSuppliers>(173);
                            // All header inputs take their editability from CheckEnableHeaderEdit,
                            // so one rule locks the whole header.
                            __builder4.AddAttribute(174, "IsEditing", CheckEnableHeaderEdit());
                            __builder4.AddAttribute(175, "SupplierIdValue", Header.SupplierId);
                            // The supplier picker reports its id through SupplierChanged. The
                            // customer picker below assigns Header.SupplierId directly.
                            __builder4.AddAttribute(176, "SupplierIdValueChanged", EventCallback.Factory.Create<int?>(this, SupplierChanged));
                            // Both party pickers send their selection flag to the same
                            // PartnerIsSelected handler. The chosen DTO goes to SupplierChosen or
                            // CustomerChosen.
                            __builder4.AddAttribute(177, "OnSupplierSelected", EventCallback.Factory.Create<bool>(this, PartnerIsSelected));
                            __builder4.AddAttribute(178, "SupplierChosen", EventCallback.Factory.Create<SearchSuppliers.SupplierDTO>(this, SupplierChosen));
                            __builder4.CloseComponent();
                        }));
                        __builder3.CloseComponent();
                    }
                    else
                    {
                        __builder3.OpenComponent<GridItem>(179);
                        __builder3.AddAttribute(180, "NameTemplate", (RenderFragment)(__builder4 =>
                        {
                            __builder4.OpenElement(181, "div");
                            __builder4.AddAttribute(182, "class", "d-flex align-content-center gap-3");
                            __builder4.AddContent(183, TranslateTxt("Customer"));
                            __builder4.AddMarkupContent(184, "\n                                ");
                            __builder4.AddMarkupContent(185, "<div style=\"color: #f30000;\">\n                                    *\n                                </div>");
                            __builder4.CloseElement();
                        }));
                        __builder3.AddAttribute(186, "ChildContent", (RenderFragment)(__builder4 =>
                        {
                            __builder4.OpenComponent<SearchCustomers>(187);
                            // The customer picker takes IsEditing from the same
                            // CheckEnableHeaderEdit as the supplier picker, so the header lock
                            // applies to whichever picker is shown.
                            __builder4.AddAttribute(188, "IsEditing", CheckEnableHeaderEdit());
                            __builder4.AddAttribute(189, "CustomerChosen", EventCallback.Factory.Create<SearchCustomers.CustomerDTO>(this, CustomerChosen));
                            __builder4.AddAttribute(190, "OnCustomerSelected", EventCallback.Factory.Create<bool>(this, PartnerIsSelected));
                            __builder4.AddAttribute(191, "CustomerIdValue", Header.SupplierId);
                            __builder4.AddAttribute(192, "CustomerIdValueChanged", RuntimeHelpers.CreateInferredEventCallback(this, (int? __value) => Header.SupplierId = __value, Header.SupplierId));
                            __builder4.CloseComponent();
                        }));
                        __builder3.CloseComponent();
                    }
                    __builder3.OpenComponent<GridItem>(193);
                    __builder3.AddAttribute(194, "Name", TranslateTxt("Currency"));
                    __builder3.AddAttribute(195, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        __builder4.OpenComponent<PartnerCurrencies>(196);
                        __builder4.AddAttribute(197, "IsEditing", CheckEnableHeaderEdit());
                        // The currency list is tied to the party id, so changing the party can
                        // change which currencies are offered.
                        __builder4.AddAttribute(198, "PartnerId", Header.SupplierId);
                        __builder4.AddAttribute(199, "CurrencyId", Header.CurrencyId);
                        // Header.CurrencyId flows in one way only. A choice comes back as a
                        // Currencies object to ChangeInCurrency, and nothing in this markup writes
                        // Header.CurrencyId itself.
                        __builder4.AddAttribute(200, "CurrencySelected", EventCallback.Factory.Create<Currencies>(this, ChangeInCurrency));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(201, "\n\n                ");
                    __builder3.OpenComponent<GridItem>(202);
                    __builder3.AddAttribute(203, "Name", TranslateTxt("Tax"));
                    __builder3.AddAttribute(204, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        __builder4.OpenComponent<SfRadioButton<byte?>>(205);
                        // These radios take Disabled where most other header inputs take Enabled,
                        // so they receive the inverse of CheckEnableHeaderEdit.
                        __builder4.AddAttribute(206, "Disabled", !CheckEnableHeaderEdit());
                        __builder4.AddAttribute(207, "Name", "TaxTypeId");
                        __builder4.AddAttribute(208, "Value", "1");
                        // All three tax radios share the name TaxTypeId and send their change to
                        // TaxTypeChoose. Header.TaxType holds 1, 2 or 3 as the values here show.
                        __builder4.AddAttribute(209, "ValueChange", EventCallback.Factory.Create<ChangeArgs<byte?>>(this, TaxTypeChoose));
                        __builder4.AddAttribute(210, "Label", TranslateTxt("Inclusive"));
                        // Each radio is checked when Header.TaxType equals its Value, so a null
                        // TaxType leaves all three unchecked. A click writes Header.TaxType
                        // through CheckedChanged and also raises ValueChange for TaxTypeChoose.
                        __builder4.AddAttribute(211, "Checked", Header.TaxType);
                        __builder4.AddAttribute(212, "CheckedChanged", RuntimeHelpers.CreateInferredEventCallback(this, (byte? __value) => Header.TaxType = __value, Header.TaxType));
                        __builder4.AddAttribute(213, "CheckedExpression", (Expression<Func<byte?>>)(() => Header.TaxType));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(214, "\n                        ");
                        __builder4.OpenComponent<SfRadioButton<byte?>>(215);
                        __builder4.AddAttribute(216, "Disabled", !CheckEnableHeaderEdit());
                        __builder4.AddAttribute(217, "Name", "TaxTypeId");
                        __builder4.AddAttribute(218, "Value", "2");
                        __builder4.AddAttribute(219, "ValueChange", EventCallback.Factory.Create<ChangeArgs<byte?>>(this, TaxTypeChoose));
                        __builder4.AddAttribute(220, "Label", TranslateTxt("Exclusive"));
                        __builder4.AddAttribute(221, "Checked", Header.TaxType);
                        __builder4.AddAttribute(222, "CheckedChanged", RuntimeHelpers.CreateInferredEventCallback(this, (byte? __value) => Header.TaxType = __value, Header.TaxType));
                        __builder4.AddAttribute(223, "CheckedExpression", (Expression<Func<byte?>>)(() => Header.TaxType));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(224, "\n                        ");
                        __builder4.OpenComponent<SfRadioButton<byte?>>(225);
                        __builder4.AddAttribute(226, "Disabled", !CheckEnableHeaderEdit());
                        __builder4.AddAttribute(227, "Name", "TaxTypeId");
                        __builder4.AddAttribute(228, "Value", "3");
                        __builder4.AddAttribute(229, "ValueChange", EventCallback.Factory.Create<ChangeArgs<byte?>>(this, TaxTypeChoose));
                        __builder4.AddAttribute(230, "Label", TranslateTxt("None"));
                        __builder4.AddAttribute(231, "Checked", Header.TaxType);
                        __builder4.AddAttribute(232, "CheckedChanged", RuntimeHelpers.CreateInferredEventCallback(this, (byte? __value) => Header.TaxType = __value, Header.TaxType));
                        __builder4.AddAttribute(233, "CheckedExpression", (Expression<Func<byte?>>)(() => Header.TaxType));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(234, "\n\n                ");
                    __builder3.OpenComponent<GridItem>(235);
                    __builder3.AddAttribute(236, "Name", TranslateTxt("Target Location"));
                    __builder3.AddAttribute(237, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        __builder4.OpenComponent<SfDropDownList<short, UserLocationAccessView>>(238);
                        __builder4.AddAttribute(239, "Enabled", CheckEnableHeaderEdit());
                        // Only the entries in UserLocations can be chosen. Each is a
                        // UserLocationAccessView whose LocationId is a short.
                        __builder4.AddAttribute(240, "DataSource", UserLocations);
                        // The value is passed one way, with no ValueExpression. The newly chosen
                        // id reaches DocumentLocationChange rather than being written to
                        // Header.TargetLocationId in this markup.
                        __builder4.AddAttribute(241, "Value", Header.TargetLocationId);
                        __builder4.AddAttribute(242, "ValueChanged", EventCallback.Factory.Create<short>(this, DocumentLocationChange));
                        __builder4.AddAttribute(243, "ChildContent", (RenderFragment)(__builder5 =>
                        {
                            __builder5.OpenComponent<DropDownListEvents<short, UserLocationAccessView>>(244);
                            // A location change raises two callbacks: ValueChanged goes to
                            // DocumentLocationChange and the ValueChange event goes to
                            // changesInLocation.
                            __builder5.AddAttribute(245, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<short, UserLocationAccessView>>(this, changesInLocation));
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(246, "\n                            ");
                            __builder5.OpenComponent<DropDownListFieldSettings>(247);
                            // Items are shown by LocationName and stored by LocationId, which
                            // fills the short TargetLocationId.
                            __builder5.AddAttribute(248, "Text", nameof(UserLocationAccessView.LocationName));
                            __builder5.AddAttribute(249, "Value", nameof(UserLocationAccessView.LocationId));
                            __builder5.CloseComponent();
                        }));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(250, "\n\n                ");
                    __builder3.OpenComponent<GridItem>(251);
                    __builder3.AddAttribute(252, "Name", TranslateTxt("Discount Type"));
                    __builder3.AddAttribute(253, "Column", 3);
                    __builder3.AddAttribute(254, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        // By Item carries Value false and By Invoice carries true, so a null
                        // Header.IsDiscountByInvoice leaves both unchecked. Each click writes the
                        // flag through CheckedChanged and raises ValueChange for
                        // DiscountTypeChanged.
                        __builder4.OpenComponent<SfRadioButton<bool?>>(255);
                        __builder4.AddAttribute(256, "Disabled", !CheckEnableHeaderEdit());
                        __builder4.AddAttribute(257, "Name", "DiscountType");
                        __builder4.AddAttribute(258, "ValueChange", EventCallback.Factory.Create<ChangeArgs<bool?>>(this, DiscountTypeChanged));
                        __builder4.AddAttribute(259, "Value", "false");
                        __builder4.AddAttribute(260, "Label", TranslateTxt("By Item"));
                        __builder4.AddAttribute(261, "Checked", Header.IsDiscountByInvoice);
                        __builder4.AddAttribute(262, "CheckedChanged", RuntimeHelpers.CreateInferredEventCallback(this, (bool? __value) => Header.IsDiscountByInvoice = __value, Header.IsDiscountByInvoice));
                        __builder4.AddAttribute(263, "CheckedExpression", (Expression<Func<bool?>>)(() => Header.IsDiscountByInvoice));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(264, "\n                        ");
                        __builder4.OpenComponent<SfRadioButton<bool?>>(265);
                        __builder4.AddAttribute(266, "Disabled", !CheckEnableHeaderEdit());
                        __builder4.AddAttribute(267, "Name", "DiscountType");
                        __builder4.AddAttribute(268, "ValueChange", EventCallback.Factory.Create<ChangeArgs<bool?>>(this, DiscountTypeChanged));
                        __builder4.AddAttribute(269, "Value", "true");
                        __builder4.AddAttribute(270, "Label", TranslateTxt("By Invoice"));
                        __builder4.AddAttribute(271, "Checked", Header.IsDiscountByInvoice);
                        __builder4.AddAttribute(272, "CheckedChanged", RuntimeHelpers.CreateInferredEventCallback(this, (bool? __value) => Header.IsDiscountByInvoice = __value, Header.IsDiscountByInvoice));
                        __builder4.AddAttribute(273, "CheckedExpression", (Expression<Func<bool?>>)(() => Header.IsDiscountByInvoice));
                        __builder4.CloseComponent();
                        // The percentage box exists only for invoice-level discount. Input is
                        // clamped to 0–100 with a step of 5, and the spin buttons are hidden.
                        if (Header.IsDiscountByInvoice is true)
                        {
                            __builder4.OpenComponent<SfNumericTextBox<double?>>(274);
                            __builder4.AddAttribute(275, "Enabled", CheckEnableHeaderEdit());
                            // OnChange goes to HeaderDisAmountChange, while ValueChanged writes
                            // DiscountPercent; both fire on an edit.
                            __builder4.AddAttribute(276, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, HeaderDisAmountChange));
                            __builder4.AddAttribute(277, "Min", (double?)0.0);
                            __builder4.AddAttribute(278, "Max", (double?)100.0);
                            __builder4.AddAttribute(279, "Step", (double?)5.0);
                            __builder4.AddAttribute(280, "Width", "60px");
                            __builder4.AddAttribute(281, "ShowSpinButton", false);
                            // DiscountPercent is bound two-way. When the flag turns false or null
                            // the box leaves the tree, but nothing in this markup clears
                            // DiscountPercent.
                            __builder4.AddAttribute(282, "Value", Header.DiscountPercent);
                            __builder4.AddAttribute(283, "ValueChanged", EventCallback.Factory.Create<double?>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => Header.DiscountPercent = __value, Header.DiscountPercent)));
                            __builder4.AddAttribute(284, "ValueExpression", (Expression<Func<double?>>)(() => Header.DiscountPercent));
                            __builder4.CloseComponent();
                        }
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(285, "\n\n                ");
                    __builder3.OpenComponent<GridItem>(286);
                    __builder3.AddAttribute(287, "Name", TranslateTxt("Date"));
                    __builder3.AddAttribute(288, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        // The picker is typed as nullable DateTime, so DocumentDateChange can
                        // receive null as well as a date.
                        __builder4.OpenComponent<InvDatePicker<DateTime?>>(289);
                        __builder4.AddAttribute(290, "Enabled", CheckEnableHeaderEdit());
                        __builder4.AddAttribute(291, "Value", Header.DocumentDate);
                        // Date changes go through DocumentDateChange instead of a direct binding.
                        __builder4.AddAttribute(292, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, DocumentDateChange));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                    // Purchase documents get a purchase representative. Delivery notes and sale
                    // returns get a sales representative from the same search component with
                    // CallerId 1, plus a price list.
                    if (!IsDeliveryNoteOrSaleReturn())
                    {
                        __builder3.OpenComponent<GridItem>(293);
                        __builder3.AddAttribute(294, "Name", TranslateTxt("Purchase Representative"));
                        __builder3.AddAttribute(295, "ChildContent", (RenderFragment)(__builder4 =>
                        {
                            __builder4.OpenComponent<SearchPurchaseRep>(296);
                            __builder4.AddAttribute(297, "IsEditing", CheckEnableHeaderEdit());
                            // The representative pickers report a selection straight to
                            // ChangeHappened, unlike the party pickers, which use
                            // PartnerIsSelected. The employee id is bound two-way to
                            // Header.RepresentiveId.
                            __builder4.AddAttribute(298, "EmployeeChosen", EventCallback.Factory.Create<EmployeeViewModel>(this, EmployeeChosen));
                            __builder4.AddAttribute(299, "OnEmployeeSelected", EventCallback.Factory.Create<bool>(this, ChangeHappened));
                            __builder4.AddAttribute(300, "EmployeeIdValue", Header.RepresentiveId);
                            __builder4.AddAttribute(301, "EmployeeIdValueChanged", RuntimeHelpers.CreateInferredEventCallback(this, (int? __value) => Header.RepresentiveId = __value, Header.RepresentiveId));
                            __builder4.CloseComponent();
                        }));
                        __builder3.CloseComponent();
                    }
                    else
                    {
                        __builder3.OpenComponent<GridItem>(302);
                        __builder3.AddAttribute(303, "Name", TranslateTxt("Sales Representative"));
                        __builder3.AddAttribute(304, "ChildContent", (RenderFragment)(__builder4 =>
                        {
                            __builder4.OpenComponent<SearchPurchaseRep>(305);
                            __builder4.AddAttribute(306, "CallerId", (int?)1);
                            __builder4.AddAttribute(307, "IsEditing", CheckEnableHeaderEdit());
                            __builder4.AddAttribute(308, "EmployeeChosen", EventCallback.Factory.Create<EmployeeViewModel>(this, EmployeeChosen));
                            __builder4.AddAttribute(309, "OnEmployeeSelected", EventCallback.Factory.Create<bool>(this, ChangeHappened));
                            __builder4.AddAttribute(310, "EmployeeIdValue", Header.RepresentiveId);
                            __builder4.AddAttribute(311, "EmployeeIdValueChanged", RuntimeHelpers.CreateInferredEventCallback(this, (int? __value) => Header.RepresentiveId = __value, Header.RepresentiveId));
                            __builder4.CloseComponent();
                        }));
                        __builder3.CloseComponent();
                        __builder3.OpenComponent<GridItem>(312);
                        __builder3.AddAttribute(313, "Name", TranslateTxt("Price List"));
                        __builder3.AddAttribute(314, "ChildContent", (RenderFragment)(__builder4 =>
                        {
                            __builder4.OpenComponent<SfComboBox<int?, PriceListView>>(315);
                            // PriceLists fills the combo, and SetChoosenPriceList receives its
                            // ValueChange. ChoosenPriceList, which the footer discount row reads,
                            // is not written anywhere in this markup.
                            __builder4.AddAttribute(316, "DataSource", PriceLists);
                            __builder4.AddAttribute(317, "Autofill", true);
                            __builder4.AddAttribute(318, "AllowFiltering", true);
                            // The price list combo is always disabled here, so the user never
                            // picks a list on this page. The value and the change handler still
                            // follow Header.PriceGroupId.
                            __builder4.AddAttribute(319, "Enabled", false);
                            __builder4.AddAttribute(320, "Value", Header.PriceGroupId);
                            __builder4.AddAttribute(321, "ValueChanged", RuntimeHelpers.CreateInferredEventCallback(this, (int? __value) => Header.PriceGroupId = __value, Header.PriceGroupId));
                            __builder4.AddAttribute(322, "ValueExpression", (Expression<Func<int?>>)(() => Header.PriceGroupId));
                            __builder4.AddAttribute(323, "ChildContent", (RenderFragment)(__builder5 =>
                            {
                                __builder5.OpenComponent<ComboBoxFieldSettings>(324);
                                // These field names are plain strings and must match
                                // PriceListView's property names. The location list uses nameof
                                // instead, so only there does a renamed property fail the build.
                                __builder5.AddAttribute(325, "Text", "PriceListName");
                                __builder5.AddAttribute(326, "Value", "Id");
                                __builder5.CloseComponent();
                                __builder5.AddMarkupContent(327, "\n                                ");
                                __builder5.OpenComponent<ComboBoxEvents<int?, PriceListView>>(328);
                                __builder5.AddAttribute(329, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, PriceListView>>(this, SetChoosenPriceList));
                                __builder5.CloseComponent();
                            }));
                            __builder4.CloseComponent();
                        }));
                        __builder3.CloseComponent();
                    }
                    __builder3.OpenComponent<GridItem>(330);
                    __builder3.AddAttribute(331, "Name", TranslateTxt("Partial"));
                    // The Partial checkbox edits ReferencedPOHeader, not Header, and can be
                    // changed only while the document is new.
                    __builder3.AddAttribute(332, "Visible", ShowPartialPO());
                    __builder3.AddAttribute(333, "NameTemplate", (RenderFragment)(__builder4 =>
                    {
                        __builder4.AddContent(334, TranslateTxt("Partial"));
                        __builder4.AddMarkupContent(335, "\n                        ");
                        // The checkbox sits in NameTemplate, beside its label, rather than in
                        // ChildContent.
                        __builder4.OpenComponent<SfCheckBox<bool?>>(336);
                        // A change raises ChangeHappened while CheckedChanged writes
                        // ReferencedPOHeader.IsPartial, so ReferencedPOHeader must be non-null
                        // whenever this template is drawn.
                        __builder4.AddAttribute(337, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, ChangeHappened));
                        __builder4.AddAttribute(338, "Disabled", !isNew);
                        __builder4.AddAttribute(339, "Checked", ReferencedPOHeader.IsPartial);
                        __builder4.AddAttribute(340, "CheckedChanged", RuntimeHelpers.CreateInferredEventCallback(this, (bool? __value) => ReferencedPOHeader.IsPartial = __value, ReferencedPOHeader.IsPartial));
                        __builder4.AddAttribute(341, "CheckedExpression", (Expression<Func<bool?>>)(() => ReferencedPOHeader.IsPartial));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                    // The supplier-products filter and the invoice number appear only for document
                    // type 3.
                    if (DocumentTypeId == 3)
                    {
                        __builder3.OpenComponent<GridItem>(342);
                        __builder3.AddAttribute(343, "Column", 3);
                        __builder3.AddAttribute(344, "NameTemplate", (RenderFragment)(__builder4 =>
                        {
                            __builder4.AddContent(345, TranslateTxt("Supplier Products Only"));
                            __builder4.AddMarkupContent(346, "\n                            ");
                            __builder4.OpenComponent<SfCheckBox<bool?>>(347);
                            // Supplier Products Only is locked once any detail line exists, so
                            // lines already added are never filtered after the fact.
                            __builder4.AddAttribute(348, "Disabled", Header.StockDetails.Count > 0);
                            __builder4.AddAttribute(349, "Checked", Header.SupplierProductsOnly);
                            __builder4.AddAttribute(350, "CheckedChanged", RuntimeHelpers.CreateInferredEventCallback(this, (bool? __value) => Header.SupplierProductsOnly = __value, Header.SupplierProductsOnly));
                            __builder4.AddAttribute(351, "CheckedExpression", (Expression<Func<bool?>>)(() => Header.SupplierProductsOnly));
                            __builder4.CloseComponent();
                        }));
                        __builder3.CloseComponent();
                        __builder3.OpenComponent<GridItem>(352);
                        __builder3.AddAttribute(353, "Name", TranslateTxt("Invoice Number"));
                        __builder3.AddAttribute(354, "ChildContent", (RenderFragment)(__builder4 =>
                        {
                            // Value flows in one way, and the hand-written ValueChanged below
                            // stands in for the usual binding. That is what allows the text to be
                            // altered before it is stored.
                            __builder4.OpenComponent<SfTextBox>(355);
                            __builder4.AddAttribute(356, "Value", Header.PartnerDocumentRefNumber);
                            // OnChange raises ChangeHappened separately from the value write
                            // below.
                            __builder4.AddAttribute(357, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, ChangeHappened));
                            __builder4.AddAttribute(358, "ValueChanged", EventCallback.Factory.Create<string>(this, (string e) =>
                            {
                                // The partner invoice number is stored trimmed, so surrounding
                                // spaces never reach the header.
                                e = e.Trim();
                                Header.PartnerDocumentRefNumber = e;
                            }));
                            __builder4.AddAttribute(359, "Enabled", CheckEnableHeaderEdit());
                            __builder4.CloseComponent();
                        }));
                        __builder3.CloseComponent();
                    }
                    __builder3.OpenComponent<GridItem>(360);
                    __builder3.AddAttribute(361, "Name", TranslateTxt("Price Retrieve Method"));
                    __builder3.AddAttribute(362, "Column", 3);
                    __builder3.AddAttribute(363, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        __builder4.OpenComponent<PriceRetrieveMethodDropDown>(364);
                        // The price retrieve method can be chosen only on a new document when
                        // DisablePriceRetrieveMethod is set and the header is editable.
                        __builder4.AddAttribute(365, "Enabled", isNew && DisablePriceRetrieveMethod && CheckEnableHeaderEdit());
                        // The drop-down receives the full method list and PODictionary, and its
                        // chosen id is bound two-way to Header.PriceRetrieveMethodId.
                        __builder4.AddAttribute(366, "AllPriceRetrieveMethodList", AllPriceRetrieveMethodList);
                        __builder4.AddAttribute(367, "PODictionary", PODictionary);
                        __builder4.AddAttribute(368, "PriceRetrieveMethodId", Header.PriceRetrieveMethodId);
                        __builder4.AddAttribute(369, "PriceRetrieveMethodIdChanged", RuntimeHelpers.CreateInferredEventCallback(this, (byte? __value) => Header.PriceRetrieveMethodId = __value, Header.PriceRetrieveMethodId));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(370, "\n\n\n                ");
                    __builder3.OpenComponent<GridItem>(371);
                    __builder3.AddAttribute(372, "Name", TranslateTxt("Description"));
                    __builder3.AddAttribute(373, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        __builder4.OpenComponent<SfTextBox>(374);
                        __builder4.AddAttribute(375, "Multiline", true);
                        __builder4.AddAttribute(376, "ID", "Remarks");
                        // The description box binds Header.Remarks two-way and raises
                        // ChangeHappened on change, like the invoice number box.
                        __builder4.AddAttribute(377, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, ChangeHappened));
                        __builder4.AddAttribute(378, "Enabled", CheckEnableHeaderEdit());
                        __builder4.AddAttribute(379, "Value", Header.Remarks);
                        __builder4.AddAttribute(380, "ValueChanged", EventCallback.Factory.Create<string>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => Header.Remarks = __value, Header.Remarks)));
                        __builder4.AddAttribute(381, "ValueExpression", (Expression<Func<string>>)(() => Header.Remarks));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                }));
                __builder2.AddAttribute(382, "GridDiv", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenComponent<SfTab>(383);
                    // The grid area is a single SfTab whose items come from RenderTabItems, a
                    // method used directly as the RenderFragment. The detail grids are drawn
                    // there, not in this method.
                    __builder3.AddAttribute(384, "ChildContent", (RenderFragment)RenderTabItems);
                    __builder3.CloseComponent();
                }));
                // Sequence numbers only need to be unique and unchanging within this method. The
                // jump to 1001 has no effect on output.
                __builder2.AddAttribute(1001, "FooterTableItems", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenComponent<TableItem>(1002);
                    __builder3.AddAttribute(1003, "Label", TranslateTxt("Total"));
                    // Total and the product Tax row are hidden when ServicesOnly is set, and they
                    // read Header.SubTotal and Header.ProductsTaxAmount.
                    __builder3.AddAttribute(1004, "Visible", !ServicesOnly);
                    __builder3.AddAttribute(1005, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        // Product totals, tax, discount and services are formatted with
                        // NumberFormatString and labelled with the chosen document currency.
                        // Additional charges, the maximum and the net total use the user currency
                        // instead.
                        string round = string.Format(NumberFormatString, Header.SubTotal);
                        __builder4.OpenElement(1006, "span");
                        __builder4.AddContent(1007, round);
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(1008, "\n                                ");
                        __builder4.OpenElement(1009, "span");
                        // ChoosenCurrency and UserCurrency are dereferenced without null checks
                        // throughout the footer, so both must be set whenever RenderPage is true.
                        __builder4.AddContent(1010, ChoosenCurrency.CurrencyFullName);
                        __builder4.CloseElement();
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(1011, "\n\n                    ");
                    __builder3.OpenComponent<TableItem>(1012);
                    __builder3.AddAttribute(1013, "Label", TranslateTxt("Tax"));
                    __builder3.AddAttribute(1014, "Visible", !ServicesOnly);
                    __builder3.AddAttribute(1015, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        // This row shows only product tax. Service tax has its own row further
                        // down.
                        string round = string.Format(NumberFormatString, Header.ProductsTaxAmount);
                        __builder4.OpenElement(1016, "span");
                        __builder4.AddContent(1017, round);
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(1018, "\n                                ");
                        __builder4.OpenElement(1019, "span");
                        __builder4.AddContent(1020, ChoosenCurrency.CurrencyFullName);
                        __builder4.CloseElement();
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(1021, "\n\n\n\n                ");
                    __builder3.OpenComponent<TableItem>(1022);
                    __builder3.AddAttribute(1023, "Label", TranslateTxt("FxNet Inc. Tax"));
                    // The foreign-currency total appears only when the document currency differs
                    // from the user's currency and the document is not services-only.
                    __builder3.AddAttribute(1024, "Visible", ChoosenCurrency.Id != UserCurrency.Id && !ServicesOnly);
                    __builder3.AddAttribute(1025, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        // The foreign total reads Header.FxTotalAmount and is labelled with the
                        // document currency.
                        string round = string.Format(NumberFormatString, Header.FxTotalAmount);
                        __builder4.OpenElement(1026, "span");
                        __builder4.AddContent(1027, round);
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(1028, "\n                                ");
                        __builder4.OpenElement(1029, "span");
                        __builder4.AddContent(1030, ChoosenCurrency.CurrencyFullName);
                        __builder4.CloseElement();
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(1031, "\n\n\n\n                ");
                    __builder3.OpenComponent<TableItem>(1032);
                    __builder3.AddAttribute(1033, "Label", TranslateTxt("Services"));
                    // && binds tighter than ||. The services rows show either for services-only
                    // documents or when the service list exists and has at least one entry. A null
                    // list is checked before Any is called.
                    __builder3.AddAttribute(1034, "Visible", ServicesOnly || Header.StockServiceDetails != null && Header.StockServiceDetails.Any());
                    __builder3.AddAttribute(1035, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        // The Services row shows Header.ServiceNetSum. The net total below instead
                        // adds Header.ServiceSum multiplied by CurrencyRate, so these are two
                        // different fields.
                        string round = string.Format(NumberFormatString, Header.ServiceNetSum);
                        __builder4.OpenElement(1036, "span");
                        __builder4.AddContent(1037, round);
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(1038, "\n                            ");
                        __builder4.OpenElement(1039, "span");
                        __builder4.AddContent(1040, ChoosenCurrency.CurrencyFullName);
                        __builder4.CloseElement();
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(1041, "\n                ");
                    __builder3.OpenComponent<TableItem>(1042);
                    __builder3.AddAttribute(1043, "Label", TranslateTxt("Services Tax"));
                    // Services Tax uses the same visibility rule as Services, so the two rows
                    // always appear together.
                    __builder3.AddAttribute(1044, "Visible", ServicesOnly || Header.StockServiceDetails != null && Header.StockServiceDetails.Any());
                    __builder3.AddAttribute(1045, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        string round = string.Format(NumberFormatString, Header.ServiceTax);
                        __builder4.OpenElement(1046, "span");
                        __builder4.AddContent(1047, round);
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(1048, "\n                            ");
                        __builder4.OpenElement(1049, "span");
                        __builder4.AddContent(1050, ChoosenCurrency.CurrencyFullName);
                        __builder4.CloseElement();
                    }));
                    __builder3.CloseComponent();
                    // This discount row appears when invoice discount is true or unset and the
                    // amount is non-zero. The row after it uses its own rule: visible whenever
                    // invoice discount is not true.
                    if (Header.IsDiscountByInvoice != false && Header.DiscountAmount != 0.0)
                    {
                        __builder3.OpenComponent<TableItem>(1051);
                        __builder3.AddAttribute(1052, "Label", TranslateTxt("Discount"));
                        __builder3.AddAttribute(1053, "ChildContent", (RenderFragment)(__builder4 =>
                        {
                            string round = string.Format(NumberFormatString, Header.DiscountAmount);
                            __builder4.OpenElement(1054, "span");
                            __builder4.AddContent(1055, round);
                            __builder4.CloseElement();
                            __builder4.AddMarkupContent(1056, "\n                                ");
                            __builder4.OpenElement(1057, "span");
                            __builder4.AddContent(1058, ChoosenCurrency.CurrencyFullName);
                            __builder4.CloseElement();
                        }));
                        __builder3.CloseComponent();
                    }
                    // Worked cases for the two Discount rows. With IsDiscountByInvoice true and
                    // DiscountAmount 10, only the row above shows. With false, only this row
                    // shows. With null and 10, both rows show the same 10. With true and 0,
                    // neither shows.
                    __builder3.OpenComponent<TableItem>(1059);
                    __builder3.AddAttribute(1060, "Label", TranslateTxt("Discount"));
                    // This row is visible for false or null invoice discount, whatever the amount.
                    // It reads the same DiscountAmount as the conditional row above.
                    __builder3.AddAttribute(1061, "Visible", !(Header.IsDiscountByInvoice is true));
                    __builder3.AddAttribute(1062, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        string round = string.Format(NumberFormatString, Header.DiscountAmount);
                        __builder4.OpenElement(1063, "span");
                        __builder4.AddContent(1064, round);
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(1065, "\n                            ");
                        __builder4.OpenElement(1066, "span");
                        __builder4.AddContent(1067, ChoosenCurrency.CurrencyFullName);
                        __builder4.CloseElement();
                    }));
                    __builder3.CloseComponent();
                    // This runs during every render, so the percentage row below always reflects
                    // the current discount amount. It must come before round4 and the > 0 check,
                    // which both read DiscountPercentageFromAmount.
                    SetDiscountPercentageFromAmount();
                    // round4 is formatted even when the row stays hidden. The nested fragment
                    // captures it and reads it when that fragment runs.
                    var round4 = string.Format(NumberFormatString, DiscountPercentageFromAmount);
                    // The percentage row appears only for a positive derived percentage. A zero or
                    // negative value hides it.
                    if (DiscountPercentageFromAmount > 0.0)
                    {
                        __builder3.OpenComponent<TableItem>(1068);
                        __builder3.AddAttribute(1069, "Label", TranslateTxt("Discount") + " % ");
                        __builder3.AddAttribute(1070, "ChildContent", (RenderFragment)(__builder4 =>
                        {
                            __builder4.OpenComponent<InvalidDataIndicator>(1071);
                            // The indicator turns the percentage red when ValidDiscountPercentage
                            // rejects it. For delivery notes and sale returns with a chosen price
                            // list, the price list's maximum is shown next to it for comparison.
                            __builder4.AddAttribute(1072, "Invalid", !ValidDiscountPercentage());
                            __builder4.AddAttribute(1073, "TextIsRed", true);
                            __builder4.AddAttribute(1074, "ChildContent", (RenderFragment)(__builder5 =>
                            {
                                __builder5.AddContent(1075, round4);
                            }));
                            __builder4.CloseComponent();
                            if (IsDeliveryNoteOrSaleReturn() && ChoosenPriceList != null)
                            {
                                // The price list's discount percentage counts as 0 when it is
                                // null.
                                var round = string.Format(NumberFormatString, ChoosenPriceList?.DiscountPercentage ?? 0.0);
                                __builder4.OpenElement(1076, "span");
                                __builder4.AddContent(1077, " (");
                                __builder4.AddContent(1078, TranslateTxt("Maximum Discount %"));
                                __builder4.AddContent(1079, round);
                                __builder4.AddContent(1080, ")");
                                __builder4.CloseElement();
                            }
                        }));
                        __builder3.CloseComponent();
                    }
                    __builder3.OpenComponent<TableItem>(1081);
                    __builder3.AddAttribute(1082, "Label", TranslateTxt("Additional Charges"));
                    __builder3.AddAttribute(1083, "Visible", Header.AdditionalCharges > 0.0);
                    __builder3.AddAttribute(1084, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        string round = string.Format(NumberFormatString, Header.AdditionalCharges);
                        __builder4.OpenElement(1085, "span");
                        __builder4.AddContent(1086, round);
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(1087, "\n                            ");
                        __builder4.OpenElement(1088, "span");
                        // Additional charges are labelled in the user currency, not the document
                        // currency, and the row shows only when they are above zero. A null value
                        // hides it.
                        __builder4.AddContent(1089, UserCurrency.CurrencyFullName);
                        __builder4.CloseElement();
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(1090, "\n                ");
                    __builder3.OpenComponent<TableItem>(1091);
                    __builder3.AddAttribute(1092, "Label", TranslateTxt("Maximum Amount"));
                    // The Maximum Amount row shows whenever MaximumAllowedAmount has a value,
                    // including 0. With a maximum of 0, any positive TotalAmount marks the net
                    // total invalid below.
                    __builder3.AddAttribute(1093, "Visible", MaximumAllowedAmount.HasValue);
                    __builder3.AddAttribute(1094, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        var maximumAmount = MaximumAllowedAmount;
                        // The maximum is formatted with UserCurrencyFormat, to match the net total
                        // it is checked against.
                        string round = string.Format(UserCurrencyFormat, maximumAmount);
                        __builder4.OpenElement(1095, "span");
                        __builder4.AddContent(1096, round);
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(1097, "\n                            ");
                        __builder4.OpenElement(1098, "span");
                        __builder4.AddContent(1099, UserCurrency.CurrencyFullName);
                        __builder4.CloseElement();
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(1100, "\n\n\n\n                ");
                    __builder3.OpenComponent<TableItem>(1101);
                    __builder3.AddAttribute(1102, "Label", TranslateTxt("Net Inc. Tax"));
                    __builder3.AddAttribute(1103, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        // Net total is TotalAmount plus AdditionalCharges plus ServiceSum
                        // converted by CurrencyRate, with a null amount counting as zero. For
                        // example, TotalAmount 1000, AdditionalCharges 50 and ServiceSum 20 at
                        // rate 1.5 give 1000 + 50 + 30 = 1080, shown in the user currency format.
                        double netTotal = Header.TotalAmount.GetValueOrDefault() + Header.AdditionalCharges.GetValueOrDefault() + Header.ServiceSum * (double)CurrencyRate;
                        string round = string.Format(UserCurrencyFormat, netTotal);
                        // Only the formatted number sits inside the indicator; the currency name
                        // after it is outside. With a maximum of 1000, a TotalAmount of 1200 is
                        // flagged. A TotalAmount of 900 with 200 additional charges is not
                        // flagged, although the net shown is 1100.
                        __builder4.OpenComponent<InvalidDataIndicator>(1104);
                        // Only TotalAmount is compared with the maximum, not the full net total.
                        // When MaximumAllowedAmount or TotalAmount is null, the lifted comparison
                        // is false, so no warning is shown.
                        __builder4.AddAttribute(1105, "Invalid", Header.TotalAmount > MaximumAllowedAmount);
                        __builder4.AddAttribute(1106, "ChildContent", (RenderFragment)(__builder5 =>
                        {
                            __builder5.AddContent(1107, round);
                        }));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(1108, "\n                            ");
                        __builder4.OpenElement(1109, "span");
                        __builder4.AddContent(1110, UserCurrency.CurrencyFullName);
                        __builder4.CloseElement();
                    }));
                    __builder3.CloseComponent();
                }));
                __builder2.AddAttribute(1111, "FooterItems", (RenderFragment)(__builder3 =>
                {
                    // Each footer block has its own div, so a skipped row still leaves an empty
                    // div in the markup.
                    __builder3.OpenElement(1112, "div");
                    // Payment terms are joined with a bare comma. An empty list renders an empty
                    // span, and a null list skips the row.
                    if (Header.PaymentTerms != null)
                    {
                        __builder3.OpenComponent<GridItem>(1113);
                        __builder3.AddAttribute(1114, "SpanAll", true);
                        __builder3.AddAttribute(1115, "Name", TranslateTxt("Payment Terms"));
                        __builder3.AddAttribute(1116, "ChildContent", (RenderFragment)(__builder4 =>
                        {
                            // For example, terms described as Net 30 and Cash render as Net
                            // 30,Cash. string.Join treats a null description as an empty piece.
                            var paymentTerms = string.Join(',', Header.PaymentTerms.Select(x => x.PaymentTermDescription));
                            __builder4.OpenElement(1117, "div");
                            __builder4.OpenElement(1118, "span");
                            __builder4.AddContent(1119, paymentTerms);
                            __builder4.CloseElement();
                            __builder4.CloseElement();
                        }));
                        __builder3.CloseComponent();
                    }
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(1120, "\n                ");
                    __builder3.OpenElement(1121, "div");
                    __builder3.OpenComponent<GridItem>(1122);
                    __builder3.AddAttribute(1123, "SpanAll", true);
                    __builder3.AddAttribute(1124, "Name", TranslateTxt("Additional Terms"));
                    __builder3.AddAttribute(1125, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        __builder4.OpenComponent<MdTextBox>(1126);
                        // Additional terms stay editable until the document is approved, and their
                        // length is capped by MaxTermsLength.
                        __builder4.AddAttribute(1127, "Enabled", !IsApproved);
                        __builder4.AddAttribute(1128, "Multiline", true);
                        __builder4.AddAttribute(1129, "MaxLength", MaxTermsLength);
                        __builder4.AddAttribute(1130, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, ChangeHappened));
                        // DocumentTerms is bound two-way and raises ChangeHappened on change.
                        // Unlike the header inputs, its editability follows IsApproved, not
                        // CheckEnableHeaderEdit.
                        __builder4.AddAttribute(1131, "Value", Header.DocumentTerms);
                        __builder4.AddAttribute(1132, "ValueChanged", RuntimeHelpers.CreateInferredEventCallback(this, (string __value) => Header.DocumentTerms = __value, Header.DocumentTerms));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(1133, "\n                ");
                    __builder3.OpenElement(1134, "div");
                    // The voucher row appears only when VoucherRefId has a value, which is what
                    // makes reading .Value below valid.
                    if (Header.VoucherRefId.HasValue)
                    {
                        __builder3.OpenComponent<GridItem>(1135);
                        __builder3.AddAttribute(1136, "SpanAll", true);
                        __builder3.AddAttribute(1137, "Name", TranslateTxt("Voucher Reference Number"));
                        __builder3.AddAttribute(1138, "ChildContent", (RenderFragment)(__builder4 =>
                        {
                            __builder4.OpenComponent<VoucherDialogComp>(1139);
                            // Only the id is guarded by the HasValue check. VoucherRefCode is
                            // passed as stored.
                            __builder4.AddAttribute(1140, "SelectedId", Header.VoucherRefId.Value);
                            __builder4.AddAttribute(1141, "VoucherRefCode", Header.VoucherRefCode);
                            __builder4.CloseComponent();
                        }));
                        __builder3.CloseComponent();
                    }
                    __builder3.CloseElement();
                }));
                // Closing the layout ends the permission fragment. Everything drawn after Perm
                // closes renders whatever the values of RenderPage and Perms.
                __builder2.CloseComponent();
            }
        }));
        __builder.CloseComponent();

        // The dialogs sit outside the permission wrapper, so the handlers that open them always
        // find their references.
        __builder.OpenComponent<SfDialog>(1144);
        __builder.AddAttribute(1145, "ShowCloseIcon", true);
        __builder.AddAttribute(1146, "IsModal", true);
        __builder.AddAttribute(1147, "Width", "auto");
        __builder.AddAttribute(1148, "Height", "auto");
        __builder.AddAttribute(1149, "AllowDragging", true);
        // Visible and VisibleChanged together bind ShowReturns two-way, so closing the dialog
        // writes the new visibility back to the flag.
        __builder.AddAttribute(1150, "Visible", ShowReturns);
        __builder.AddAttribute(1151, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => ShowReturns = value));
        __builder.AddAttribute(1152, "ChildContent", (RenderFragment)(__builder2 =>
        {
            __builder2.OpenComponent<DialogTemplates>(1153);
            __builder2.AddAttribute(1154, "Header", (RenderFragment)(__builder3 => __builder3.AddContent(1155, TranslateTxt("Returns"))));
            __builder2.AddAttribute(1156, "Content", (RenderFragment)(__builder3 =>
            {
                // A null HeadersUseReference is treated as empty, so the dialog renders without
                // rows instead of throwing.
                foreach (var header in HeadersUseReference ?? Enumerable.Empty<GrnHeader>())
                {
                    __builder3.OpenElement(1157, "div");
                    __builder3.AddAttribute(1158, "class", "retreive-div");
                    __builder3.OpenElement(1159, "span");
                    __builder3.AddContent(1160, header.ReferenceNumber);
                    __builder3.CloseElement();
                    __builder3.OpenComponent<MdButton>(1161);
                    // Each foreach iteration has its own header variable, so every eye button
                    // opens the Id and DocumentTypeId of its own row, not the last row's.
                    __builder3.AddAttribute(1162, "OnClick", EventCallback.Factory.Create(this, () => OpenEntryModal(header.Id, header.DocumentTypeId)));
                    __builder3.AddAttribute(1163, "IconClass", "fa-regular fa-eye");
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                }
            }));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.OpenComponent<SearchProductComponent>(1172);
        __builder.AddAttribute(1173, "OnProductSelected", EventCallback.Factory.Create<ProductForSearch>(this, SaveSearchedProduct));
        // The product search is tied to the header's supplier only when
        // IsSupplierReferenceMandatory returns true; otherwise it gets null. The picked product
        // goes to SaveSearchedProduct.
        __builder.AddAttribute(1174, "SupplierId", IsSupplierReferenceMandatory() ? Header.SupplierId : null);
        // Captured references such as SearchModal are assigned only after the component has
        // rendered. They are null during the first render and in any code that runs before it
        // completes.
        __builder.AddComponentReferenceCapture(1175, value => SearchModal = (SearchProductComponent)value);
        __builder.CloseComponent();
        __builder.OpenComponent<AddProductReference>(1177);
        // AddProductReference, ExpiryProductBarcodeSelect and CreateProductDialog all report a
        // product code string to the same NewProductCode handler, so a code from any of them is
        // handled by one method.
        __builder.AddAttribute(1178, "ProductRef", EventCallback.Factory.Create<string>(this, NewProductCode));
        __builder.AddAttribute(1179, "PODictionary", PODictionary);
        __builder.AddComponentReferenceCapture(1180, value => AddProductReferenceComp = (AddProductReference)value);
        __builder.CloseComponent();
        __builder.OpenComponent<TransactionDetailsModal>(1182);
        __builder.AddComponentReferenceCapture(1183, value => TransactionDetailsModal = (TransactionDetailsModal)value);
        __builder.CloseComponent();
        __builder.OpenComponent<ExpiryProductBarcodeSelect>(1185);
        __builder.AddAttribute(1186, "BarcodeSelected", EventCallback.Factory.Create<string>(this, NewProductCode));
        __builder.AddAttribute(1187, "PODictionary", PODictionary);
        __builder.AddComponentReferenceCapture(1188, value => ExpiryProductBarcodeSelect = (ExpiryProductBarcodeSelect)value);
        __builder.CloseComponent();
        __builder.OpenComponent<CreateProductDialog>(1190);
        __builder.AddAttribute(1191, "ProductAddedSku", EventCallback.Factory.Create<string>(this, NewProductCode));
        __builder.AddComponentReferenceCapture(1192, value => CreateProductDialogRef = (CreateProductDialog)value);
        __builder.CloseComponent();
        __builder.OpenComponent<AddMultipleProductReference>(1194);
        __builder.AddAttribute(1195, "PODictionary", PODictionary);
        // The string payload of OnRefsAdded is ignored. The lambda calls ChangeSupplier with the
        // fixed second argument 2 and with NewSupplierId as read when the event fires, not when
        // the page renders.
        __builder.AddAttribute(1196, "OnRefsAdded", EventCallback.Factory.Create<string>(this, () => ChangeSupplier(NewSupplierId, 2)));
        __builder.AddComponentReferenceCapture(1197, value => AddMultipleProductReferenceComp = (AddMultipleProductReference)value);
        __builder.CloseComponent();
    }

    /// <summary>
    /// This wraps a plain function into a RenderFragment of TPermissions. The permissions argument
    /// is not read; it only lets the compiler infer TPermissions at the call site.
    /// </summary>
    private static RenderFragment<TPermissions> PermissionContent<TPermissions>(TPermissions permissions, Func<TPermissions, RenderFragment> content)
        => value => content(value);
}
