/*
 * Builds the render tree for an asset stock document screen, written directly against
 * RenderTreeBuilder rather than as markup. An explanation banner comes first, then a permission
 * wrapper that passes a dictionary of permissions into a TransactionDetailsLayout. That layout is
 * filled through named RenderFragment slots: action buttons, header fields, a tabbed batch-edit
 * details grid and footer totals. Three search and history modals come last, and their component
 * references are captured into fields. Most inputs are bound two-way to GrnHeader or to the grid
 * row. Several cell and footer templates call calculation methods while rendering, so totals are
 * recomputed as part of each render pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using EldeLin.Application.Shared.Extensions;
using EldeLin.Application.Shared.Helpers;
using EldeLin.Blazor.Shared.AccountingPages.Components;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using ChangeEventArgs = Microsoft.AspNetCore.Components.ChangeEventArgs;
using EldeLin.Blazor.Shared.Components.CommonUI;
namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    public partial class AssetsGrnDetails:AssetsGrnDetailsBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The banner is opened before and outside the permission wrapper. It therefore renders
            // even when RenderAll is false and the layout below is skipped. Screenid, Customid and
            // CallerId are fixed values handed straight to the component.
            builder.OpenComponent<ScreenExplantionComp>(0);
            builder.AddAttribute(1, "Screenid", 137);
            builder.AddAttribute(2, "Customid", (int?)270);
            builder.AddAttribute(3, "CallerId", 6);
            builder.CloseComponent();

            // The wrapper is given ScreenCode and a templated ChildContent. It calls that template
            // with a Dictionary<string, string>, which is the only input the rest of the page
            // receives from the wrapper.
            builder.OpenComponent<Perm>(5);
            builder.AddAttribute(6, "ScreenCode", ScreenCode);
            builder.AddAttribute(7, "ChildContent", (RenderFragment<Dictionary<string, string>>)(perm => b2 =>
            {
                // The permission dictionary is stored on the component as a side effect of
                // rendering. The nested slot fragments run later, when TransactionDetailsLayout
                // renders them, so by then Perms is set for checks such as
                // Perms.ContainsKey("ADD") in HeaderRight.
                Perms = perm;
                // When RenderAll is false the template returns after storing Perms and emits no
                // markup. The whole layout, grid and footer stay empty, while the banner and the
                // modals outside the wrapper still render.
                if (!RenderAll)
                {
                    return;
                }

                // Every slot below is passed as a RenderFragment attribute, so the layout decides
                // where and when each one is drawn. The sequence numbers are fixed literals, as
                // Blazor's diffing requires one constant number per source position.
                b2.OpenComponent<TransactionDetailsLayout>(8);
                b2.AddAttribute(9, "DocumentTypeId", DocumentTypeId);
                b2.AddAttribute(10, "BaseRoute", BaseRoute);
                // RefNo reads GrnHeader.ReferenceNumber directly, so GrnHeader must be non-null
                // before the first render that reaches this point.
                b2.AddAttribute(11, "RefNo", GrnHeader.ReferenceNumber);

                b2.AddAttribute(12, "LeftButtons", (RenderFragment)(b3 =>
                {
                    // Save and Discard appear only while IsChangesHappend is true. An untouched
                    // document shows an empty left button area, and the flag must be reset for the
                    // buttons to disappear again.
                    if (IsChangesHappend)
                    {
                        b3.OpenComponent<MdButton>(13);
                        // Save is wrapped in a lambda that calls SaveBatchHandler. Discard below
                        // is passed as a method group.
                        b3.AddAttribute(14, "OnClick", EventCallback.Factory.Create(this, () => SaveBatchHandler()));
                        b3.AddAttribute(15, "IconClass", "fas fa-save");
                        b3.AddAttribute(16, "ChildContent", (RenderFragment)(b4 => b4.AddContent(17, TranslateTxt("Save"))));
                        b3.CloseComponent();

                        b3.OpenComponent<MdButton>(18);
                        b3.AddAttribute(19, "OnClick", EventCallback.Factory.Create(this, Discard));
                        b3.AddAttribute(20, "IconClass", "fa-solid fa-arrow-rotate-left");
                        b3.AddAttribute(21, "ChildContent", (RenderFragment)(b4 => b4.AddContent(22, TranslateTxt("Discard Changes"))));
                        b3.CloseComponent();
                    }
                }));

                b2.AddAttribute(23, "RightButtons", (RenderFragment)(b3 =>
                {
                    // The right-hand buttons, the print button included, render only for two
                    // pairings. Those are posting allowed with CallerId 1, or posting not allowed
                    // with CallerId 2. For example, AllowInventoryPosting true with CallerId 2
                    // gives false || false, so the whole right area stays empty.
                    if ((AllowInventoryPosting && CallerId == 1) || (!AllowInventoryPosting && CallerId == 2))
                    {
                        // Each Check method is tested on its own, so any mix of Post, UnPost,
                        // voucher, Delete and Return can appear together. The exact combination
                        // depends only on what those methods return for the current state.
                        if (CheckShowPost())
                        {
                            b3.OpenComponent<MdButton>(24);
                            // Post and UnPost use the full-screen loading type, unlike the other
                            // buttons here, which set no LoadingType.
                            b3.AddAttribute(25, "LoadingType", MdButton.LoadingTypes.FullScreen);
                            b3.AddAttribute(26, "OnClick", EventCallback.Factory.Create(this, Post));
                            b3.AddAttribute(27, "IconClass", "fa-solid fa-check");
                            b3.AddAttribute(28, "ChildContent", (RenderFragment)(b4 => b4.AddContent(29, TranslateTxt("POST"))));
                            b3.CloseComponent();
                        }
                        if (CheckShowUnPost())
                        {
                            b3.OpenComponent<MdButton>(30);
                            b3.AddAttribute(31, "LoadingType", MdButton.LoadingTypes.FullScreen);
                            b3.AddAttribute(32, "OnClick", EventCallback.Factory.Create(this, UnPost));
                            b3.AddAttribute(33, "IconClass", "fa-solid fa-arrow-rotate-left");
                            b3.AddAttribute(34, "ChildContent", (RenderFragment)(b4 => b4.AddContent(35, TranslateTxt("UnPost"))));
                            b3.CloseComponent();
                        }
                        if (CheckShowCreateVoucher())
                        {
                            // The label is decided once per render from VoucherRefId. A null value
                            // gives "Create Voucher" and any value gives "ReCreate Voucher". Both
                            // labels run CreateBill.
                            string voucherButtonText = !GrnHeader.VoucherRefId.HasValue ? TranslateTxt("Create Voucher") : TranslateTxt("ReCreate Voucher");
                            b3.OpenComponent<MdButton>(36);
                            b3.AddAttribute(37, "OnClick", EventCallback.Factory.Create(this, CreateBill));
                            b3.AddAttribute(38, "IconClass", "fa-solid fa-check");
                            b3.AddAttribute(39, "ChildContent", (RenderFragment)(b4 => b4.AddContent(40, voucherButtonText)));
                            b3.CloseComponent();
                        }
                        if (CheckShowDelete())
                        {
                            // Delete is the only red button and sets Confirm to true. It calls
                            // DeleteHeader and has no icon.
                            b3.OpenComponent<MdButton>(41);
                            b3.AddAttribute(42, "Color", MdButton.Colors.Red);
                            b3.AddAttribute(43, "Confirm", true);
                            b3.AddAttribute(44, "OnClick", EventCallback.Factory.Create(this, DeleteHeader));
                            b3.AddAttribute(45, "ChildContent", (RenderFragment)(b4 => b4.AddContent(46, TranslateTxt("Delete"))));
                            b3.CloseComponent();
                        }
                        if (CheckShowSalesReturn())
                        {
                            b3.OpenComponent<MdButton>(47);
                            b3.AddAttribute(48, "Confirm", true);
                            // Return calls GoToReferencePage with the current reference number,
                            // the fixed value 30, null and false. The block lambda discards any
                            // result, so nothing is awaited by the callback.
                            b3.AddAttribute(49, "OnClick", EventCallback.Factory.Create(this, () => { GoToReferencePage(GrnHeader.ReferenceNumber, 30, null, false); }));
                            b3.AddAttribute(50, "ChildContent", (RenderFragment)(b4 => b4.AddContent(51, TranslateTxt("Return"))));
                            b3.CloseComponent();
                        }
                        // Printing is offered only for saved documents, because the report URL is
                        // built from GrnHeader.Id. It is disabled while IsChangesHappend is true,
                        // so it stays blocked until the edits are saved or discarded.
                        if (!isNew)
                        {
                            b3.OpenComponent<PrintReport>(52);
                            b3.AddAttribute(53, "URL", $"api/AssetsGrn/Header/{GrnHeader.Id}");
                            b3.AddAttribute(54, "IsDisabled", IsChangesHappend);
                            b3.CloseComponent();
                        }
                    }
                }));

                b2.AddAttribute(55, "HeaderLeft", (RenderFragment)(b3 =>
                {
                    // A saved document shows its reference number next to an audit history
                    // component keyed by GrnHeader.Id. A new one shows only the translated word
                    // "Draft".
                    if (!isNew)
                    {
                        b3.AddContent(56, GrnHeader.ReferenceNumber);
                        b3.OpenComponent<TransactionHistory>(57);
                        b3.AddAttribute(58, "Route", $"api/AssetsGrn/getStockHeaderAudits?headerId={GrnHeader.Id}");
                        b3.CloseComponent();
                    }
                    else
                    {
                        b3.OpenElement(59, "span");
                        b3.AddContent(61, TranslateTxt("Draft"));
                        b3.CloseElement();
                    }
                }));

                b2.AddAttribute(62, "HeaderRight", (RenderFragment)(b3 =>
                {
                    // The retrieval controls need all four conditions: a new document, edit mode,
                    // no DocumentRefNumber, and an ADD entry in Perms. A new document without ADD
                    // and with no reference shows neither branch, so the right header holds
                    // nothing.
                    if (isNew && IsEditing && SystemClassesExtensions.IsNullOrEmpty(GrnHeader.DocumentRefNumber) && Perms.ContainsKey("ADD"))
                    {
                        b3.OpenElement(63, "div");
                        b3.AddAttribute(64, "class", "retreive-div");
                        b3.OpenElement(66, "span");
                        b3.AddContent(68, TranslateTxt("Retrieve from reference"));
                        b3.CloseElement();
                        b3.OpenElement(70, "span");
                        b3.OpenComponent<SfTextBox>(72);
                        // This Value, ValueChanged and ValueExpression trio is the expanded form
                        // of a two-way binding. Typing updates RetrieveReferenceNumber, and the
                        // next render feeds that value back into the box.
                        b3.AddAttribute(73, "Value", RetrieveReferenceNumber);
                        b3.AddAttribute(74, "ValueChanged", EventCallback.Factory.Create<string>(this, value => RetrieveReferenceNumber = value));
                        b3.AddAttribute(75, "ValueExpression", (Expression<Func<string>>)(() => RetrieveReferenceNumber));
                        b3.CloseComponent();
                        b3.CloseElement();
                        // The browse component is filtered by the header's DocumentTypeId, with
                        // IsAssets set. A reference picked there goes straight to ReRetrieveData
                        // as a string, bypassing the text box above.
                        b3.OpenComponent<TransactionListBrowse>(77);
                        b3.AddAttribute(78, "ReferenceNumberChoosen", EventCallback.Factory.Create<string>(this, ReRetrieveData));
                        b3.AddAttribute(79, "DocumentTypeId", GrnHeader.DocumentTypeId);
                        b3.AddAttribute(80, "IsAssets", true);
                        b3.CloseComponent();
                        // The icon-only download button runs RetrieveData. The number typed by
                        // hand is held in RetrieveReferenceNumber.
                        b3.OpenComponent<MdButton>(82);
                        b3.AddAttribute(83, "OnClick", EventCallback.Factory.Create(this, RetrieveData));
                        b3.AddAttribute(84, "IconClass", "fa fa-download");
                        b3.CloseComponent();
                        b3.CloseElement();
                    }
                    else if (!SystemClassesExtensions.IsNullOrEmpty(GrnHeader.DocumentRefNumber))
                    {
                        b3.OpenElement(85, "div");
                        b3.AddAttribute(86, "class", "retreive-div");
                        b3.OpenElement(88, "span");
                        b3.AddContent(90, TranslateTxt("Document Reference Number"));
                        b3.CloseElement();
                        b3.OpenComponent<SfTextBox>(92);
                        b3.AddAttribute(93, "Width", "fit-content");
                        b3.AddAttribute(94, "Enabled", false);
                        b3.AddAttribute(95, "Value", GrnHeader.DocumentRefNumber);
                        b3.AddAttribute(96, "ValueChanged", EventCallback.Factory.Create<string>(this, value => GrnHeader.DocumentRefNumber = value));
                        b3.AddAttribute(97, "ValueExpression", (Expression<Func<string>>)(() => GrnHeader.DocumentRefNumber));
                        b3.CloseComponent();
                        b3.CloseElement();
                    }
                    // The status component is shown only for saved documents and is driven by
                    // DocumentStatusId.
                    if (!isNew)
                    {
                        b3.OpenElement(98, "div");
                        b3.AddAttribute(99, "class", "users-manage");
                        b3.OpenComponent<InventoryStatus>(101);
                        b3.AddAttribute(102, "StatusId", GrnHeader.DocumentStatusId);
                        b3.CloseComponent();
                        b3.CloseElement();
                    }
                }));

                b2.AddAttribute(103, "HeaderInfo", (RenderFragment)(b3 =>
                {
                    // The party field depends on DocumentTypeId. Types 27 and 30 get a customer
                    // search, and every other type gets a supplier search. For example, type 27
                    // shows "Customer", but the chosen id is still written to
                    // GrnHeader.SupplierId, and both searches report selection through
                    // SupplierChanged.
                    if (DocumentTypeId != 27 && DocumentTypeId != 30)
                    {
                        b3.OpenComponent<GridItem>(104);
                        b3.AddAttribute(105, "NameTemplate", (RenderFragment)(b4 =>
                        {
                            b4.OpenElement(106, "div");
                            b4.AddAttribute(107, "class", "d-flex align-content-center gap-3");
                            b4.AddContent(109, TranslateTxt("Supplier"));
                            // The red asterisk is raw markup placed beside the label to mark the
                            // field as required. It adds no validation by itself.
                            b4.AddMarkupContent(111, "<div style=\"color: #f30000;\">\n                                        *\n                                    </div>");
                            b4.CloseElement();
                        }));
                        b3.AddAttribute(112, "ChildContent", (RenderFragment)(b4 =>
                        {
                            b4.OpenComponent<SearchSuppliers>(113);
                            // The supplier search is editable only when the page is in edit mode
                            // and CheckEnableHeaderEdit allows header changes. The same pair gates
                            // the customer search and the currency list.
                            b4.AddAttribute(114, "IsEditing", IsEditing && CheckEnableHeaderEdit());
                            b4.AddAttribute(115, "OnSupplierSelected", EventCallback.Factory.Create<bool>(this, SupplierChanged));
                            b4.AddAttribute(116, "SupplierIdValue", GrnHeader.SupplierId);
                            b4.AddAttribute(117, "SupplierIdValueChanged", EventCallback.Factory.Create<int?>(this, value => GrnHeader.SupplierId = value));
                            b4.CloseComponent();
                        }));
                        b3.CloseComponent();
                    }
                    else
                    {
                        b3.OpenComponent<GridItem>(118);
                        b3.AddAttribute(119, "NameTemplate", (RenderFragment)(b4 =>
                        {
                            b4.OpenElement(120, "div");
                            b4.AddAttribute(121, "class", "d-flex align-content-center gap-3");
                            b4.AddContent(123, TranslateTxt("Customer"));
                            b4.AddMarkupContent(125, "<div style=\"color: #f30000;\">\n                                        *\n                                    </div>");
                            b4.CloseElement();
                        }));
                        b3.AddAttribute(126, "ChildContent", (RenderFragment)(b4 =>
                        {
                            b4.OpenComponent<SearchCustomers>(127);
                            b4.AddAttribute(128, "IsEditing", IsEditing && CheckEnableHeaderEdit());
                            // The customer search raises two callbacks. CustomerChosen receives
                            // the full CustomerDTO, while OnCustomerSelected reuses
                            // SupplierChanged with a bool, exactly as the supplier branch does.
                            b4.AddAttribute(129, "CustomerChosen", EventCallback.Factory.Create<SearchCustomers.CustomerDTO>(this, CustomerChosen));
                            b4.AddAttribute(130, "OnCustomerSelected", EventCallback.Factory.Create<bool>(this, SupplierChanged));
                            b4.AddAttribute(131, "CustomerIdValue", GrnHeader.SupplierId);
                            b4.AddAttribute(132, "CustomerIdValueChanged", EventCallback.Factory.Create<int?>(this, value => GrnHeader.SupplierId = value));
                            b4.CloseComponent();
                        }));
                        b3.CloseComponent();
                    }

                    b3.OpenComponent<GridItem>(133);
                    b3.AddAttribute(134, "Name", TranslateTxt("Currency"));
                    b3.AddAttribute(135, "ChildContent", (RenderFragment)(b4 =>
                    {
                        // The currency list is keyed on the selected partner through PartnerId =
                        // SupplierId. A new supplier or customer therefore changes which
                        // currencies are offered. A selection is handed to ChangeInCurrency as a
                        // Currencies object.
                        b4.OpenComponent<PartnerCurrencies>(136);
                        b4.AddAttribute(137, "IsEditing", IsEditing && CheckEnableHeaderEdit());
                        b4.AddAttribute(138, "PartnerId", GrnHeader.SupplierId);
                        b4.AddAttribute(139, "CurrencyId", GrnHeader.CurrencyId);
                        b4.AddAttribute(140, "CurrencySelected", EventCallback.Factory.Create<Currencies>(this, ChangeInCurrency));
                        b4.CloseComponent();
                    }));
                    b3.CloseComponent();

                    b3.OpenComponent<GridItem>(142);
                    b3.AddAttribute(143, "Name", TranslateTxt("Tax"));
                    b3.AddAttribute(144, "ChildContent", (RenderFragment)(b4 =>
                    {
                        // The three radio buttons share the group name TaxTypeId and carry the
                        // string values "1", "2" and "3", labelled Inclusive, Exclusive and None.
                        // Each binds Checked to GrnHeader.TaxType. A change also goes to
                        // TaxTypeChoose, and all three are disabled once approved or when header
                        // edits are blocked.
                        b4.OpenComponent<SfRadioButton<byte?>>(145);
                        b4.AddAttribute(146, "Disabled", IsApproved || !CheckEnableHeaderEdit());
                        b4.AddAttribute(147, "Name", "TaxTypeId");
                        b4.AddAttribute(148, "Value", "1");
                        b4.AddAttribute(149, "ValueChange", EventCallback.Factory.Create<ChangeArgs<byte?>>(this, TaxTypeChoose));
                        b4.AddAttribute(150, "Label", TranslateTxt("Inclusive"));
                        b4.AddAttribute(151, "Checked", GrnHeader.TaxType);
                        b4.AddAttribute(152, "CheckedChanged", EventCallback.Factory.Create<byte?>(this, value => GrnHeader.TaxType = value));
                        b4.AddAttribute(153, "CheckedExpression", (Expression<Func<byte?>>)(() => GrnHeader.TaxType));
                        b4.CloseComponent();

                        b4.OpenComponent<SfRadioButton<byte?>>(155);
                        b4.AddAttribute(156, "Disabled", IsApproved || !CheckEnableHeaderEdit());
                        b4.AddAttribute(157, "Name", "TaxTypeId");
                        b4.AddAttribute(158, "Value", "2");
                        b4.AddAttribute(159, "ValueChange", EventCallback.Factory.Create<ChangeArgs<byte?>>(this, TaxTypeChoose));
                        b4.AddAttribute(160, "Label", TranslateTxt("Exclusive"));
                        b4.AddAttribute(161, "Checked", GrnHeader.TaxType);
                        b4.AddAttribute(162, "CheckedChanged", EventCallback.Factory.Create<byte?>(this, value => GrnHeader.TaxType = value));
                        b4.AddAttribute(163, "CheckedExpression", (Expression<Func<byte?>>)(() => GrnHeader.TaxType));
                        b4.CloseComponent();

                        b4.OpenComponent<SfRadioButton<byte?>>(165);
                        b4.AddAttribute(166, "Disabled", IsApproved || !CheckEnableHeaderEdit());
                        b4.AddAttribute(167, "Name", "TaxTypeId");
                        b4.AddAttribute(168, "Value", "3");
                        b4.AddAttribute(169, "ValueChange", EventCallback.Factory.Create<ChangeArgs<byte?>>(this, TaxTypeChoose));
                        b4.AddAttribute(170, "Label", TranslateTxt("None"));
                        b4.AddAttribute(171, "Checked", GrnHeader.TaxType);
                        b4.AddAttribute(172, "CheckedChanged", EventCallback.Factory.Create<byte?>(this, value => GrnHeader.TaxType = value));
                        b4.AddAttribute(173, "CheckedExpression", (Expression<Func<byte?>>)(() => GrnHeader.TaxType));
                        b4.CloseComponent();
                    }));
                    b3.CloseComponent();

                    b3.OpenComponent<GridItem>(175);
                    b3.AddAttribute(176, "Name", TranslateTxt("Target Location"));
                    b3.AddAttribute(177, "ChildContent", (RenderFragment)(b4 =>
                    {
                        // The target location can be picked only on a new document in edit mode.
                        // After the first save the dropdown is disabled, so the location is fixed
                        // for the document's life.
                        b4.OpenComponent<SfDropDownList<short, UserLocationAccessView>>(178);
                        b4.AddAttribute(179, "Enabled", isNew && IsEditing && CheckEnableHeaderEdit());
                        b4.AddAttribute(180, "DataSource", UserLocations);
                        b4.AddAttribute(181, "Value", GrnHeader.TargetLocationId);
                        b4.AddAttribute(182, "ValueChanged", EventCallback.Factory.Create<short>(this, value => GrnHeader.TargetLocationId = value));
                        b4.AddAttribute(183, "ValueExpression", (Expression<Func<short>>)(() => GrnHeader.TargetLocationId));
                        b4.AddAttribute(184, "ChildContent", (RenderFragment)(b5 =>
                        {
                            // The nested events component sends value changes to
                            // changesInLocation, on top of the plain binding to TargetLocationId.
                            // The field settings map each UserLocationAccessView's LocationName to
                            // the shown text and LocationId to the value.
                            b5.OpenComponent<DropDownListEvents<short, UserLocationAccessView>>(185);
                            b5.AddAttribute(186, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<short, UserLocationAccessView>>(this, changesInLocation));
                            b5.CloseComponent();
                            b5.OpenComponent<DropDownListFieldSettings>(188);
                            b5.AddAttribute(189, "Text", "LocationName");
                            b5.AddAttribute(190, "Value", "LocationId");
                            b5.CloseComponent();
                        }));
                        b4.CloseComponent();
                    }));
                    b3.CloseComponent();

                    b3.OpenComponent<GridItem>(192);
                    b3.AddAttribute(193, "Name", TranslateTxt("Discount Type"));
                    b3.AddAttribute(194, "ChildContent", (RenderFragment)(b4 =>
                    {
                        b4.OpenComponent<SfRadioButton<bool?>>(195);
                        // The discount type has two more locks than other header fields:
                        // IsRetrieved and EnableHeaderEdit. A retrieved document therefore keeps
                        // the discount mode it came with. The string values "false" and "true" map
                        // onto IsDiscountByInvoice.
                        b4.AddAttribute(196, "Disabled", IsApproved || IsRetrieved || !EnableHeaderEdit || !CheckEnableHeaderEdit());
                        b4.AddAttribute(197, "Name", "DiscountType");
                        b4.AddAttribute(198, "ValueChange", EventCallback.Factory.Create<ChangeArgs<bool?>>(this, DiscountTypeChanged));
                        b4.AddAttribute(199, "Value", "false");
                        b4.AddAttribute(200, "Label", TranslateTxt("By Item"));
                        b4.AddAttribute(201, "Checked", GrnHeader.IsDiscountByInvoice);
                        b4.AddAttribute(202, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, value => GrnHeader.IsDiscountByInvoice = value));
                        b4.AddAttribute(203, "CheckedExpression", (Expression<Func<bool?>>)(() => GrnHeader.IsDiscountByInvoice));
                        b4.CloseComponent();

                        b4.OpenComponent<SfRadioButton<bool?>>(205);
                        b4.AddAttribute(206, "Disabled", IsApproved || IsRetrieved || !EnableHeaderEdit || !CheckEnableHeaderEdit());
                        b4.AddAttribute(207, "Name", "DiscountType");
                        b4.AddAttribute(208, "ValueChange", EventCallback.Factory.Create<ChangeArgs<bool?>>(this, DiscountTypeChanged));
                        b4.AddAttribute(209, "Value", "true");
                        b4.AddAttribute(210, "Label", TranslateTxt("By Invoice"));
                        b4.AddAttribute(211, "Checked", GrnHeader.IsDiscountByInvoice);
                        b4.AddAttribute(212, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, value => GrnHeader.IsDiscountByInvoice = value));
                        b4.AddAttribute(213, "CheckedExpression", (Expression<Func<bool?>>)(() => GrnHeader.IsDiscountByInvoice));
                        b4.CloseComponent();

                        // The header percent box appears only when discount by invoice is exactly
                        // true. It is limited to 0 through 99.99 with a step of 5, and its changes
                        // also go to HeaderDisAmountChange.
                        if (GrnHeader.IsDiscountByInvoice == true)
                        {
                            b4.OpenComponent<SfNumericTextBox<double?>>(214);
                            b4.AddAttribute(215, "Enabled", !IsApproved && CheckEnableHeaderEdit());
                            b4.AddAttribute(216, "OnChange", EventCallback.Factory.Create<ChangeEventArgs>(this, HeaderDisAmountChange));
                            b4.AddAttribute(217, "Min", (double?)0d);
                            b4.AddAttribute(218, "Max", (double?)99.99);
                            b4.AddAttribute(219, "Step", (double?)5d);
                            b4.AddAttribute(220, "Width", "60px");
                            b4.AddAttribute(221, "Value", GrnHeader.DiscountPercent);
                            b4.AddAttribute(222, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => GrnHeader.DiscountPercent = value));
                            b4.AddAttribute(223, "ValueExpression", (Expression<Func<double?>>)(() => GrnHeader.DiscountPercent));
                            b4.CloseComponent();
                        }
                    }));
                    b3.CloseComponent();

                    b3.OpenComponent<GridItem>(225);
                    b3.AddAttribute(226, "Name", TranslateTxt("Date"));
                    b3.AddAttribute(227, "ChildContent", (RenderFragment)(b4 =>
                    {
                        // The date picker is enabled by IsEditing alone, with no approval check,
                        // and Max is DateTime.Today. Dates after today cannot be picked.
                        b4.OpenComponent<SfDatePicker<DateTime?>>(228);
                        b4.AddAttribute(229, "Enabled", IsEditing);
                        b4.AddAttribute(230, "Max", DateTime.Today);
                        b4.AddAttribute(231, "Value", GrnHeader.DocumentDate);
                        b4.AddAttribute(232, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => GrnHeader.DocumentDate = value));
                        b4.AddAttribute(233, "ValueExpression", (Expression<Func<DateTime?>>)(() => GrnHeader.DocumentDate));
                        b4.CloseComponent();
                    }));
                    b3.CloseComponent();

                    // Types 3 and 19 label the field "Purchase Representative". Every other type
                    // labels it "Sales Representative" and passes CallerId 1 to the same search
                    // component.
                    if (DocumentTypeId == 3 || DocumentTypeId == 19)
                    {
                        b3.OpenComponent<GridItem>(234);
                        b3.AddAttribute(235, "Name", TranslateTxt("Purchase Representative"));
                        b3.AddAttribute(236, "ChildContent", (RenderFragment)(b4 =>
                        {
                            b4.OpenComponent<SearchPurchaseRep>(237);
                            b4.AddAttribute(238, "IsEditing", !IsApproved && EnableHeaderEdit && CheckEnableHeaderEdit());
                            // RepresentiveId is passed one way only, with no matching
                            // ValueChanged. The selection comes back through EmployeeChosen, and
                            // OnEmployeeSelected just raises IsChangesHappend.
                            b4.AddAttribute(239, "EmployeeIdValue", GrnHeader.RepresentiveId);
                            b4.AddAttribute(240, "EmployeeChosen", EventCallback.Factory.Create<EmployeeViewModel>(this, EmployeeChosen));
                            b4.AddAttribute(241, "OnEmployeeSelected", EventCallback.Factory.Create<bool>(this, () => IsChangesHappend = true));
                            b4.CloseComponent();
                        }));
                        b3.CloseComponent();
                    }
                    else
                    {
                        b3.OpenComponent<GridItem>(242);
                        b3.AddAttribute(243, "Name", TranslateTxt("Sales Representative"));
                        b3.AddAttribute(244, "ChildContent", (RenderFragment)(b4 =>
                        {
                            b4.OpenComponent<SearchPurchaseRep>(245);
                            b4.AddAttribute(246, "CallerId", (int?)1);
                            b4.AddAttribute(247, "IsEditing", !IsApproved && EnableHeaderEdit && CheckEnableHeaderEdit());
                            b4.AddAttribute(248, "EmployeeIdValue", GrnHeader.RepresentiveId);
                            b4.AddAttribute(249, "EmployeeChosen", EventCallback.Factory.Create<EmployeeViewModel>(this, EmployeeChosen));
                            b4.AddAttribute(250, "OnEmployeeSelected", EventCallback.Factory.Create<bool>(this, () => IsChangesHappend = true));
                            b4.CloseComponent();
                        }));
                        b3.CloseComponent();
                    }

                    b3.OpenComponent<GridItem>(251);
                    b3.AddAttribute(252, "SpanAll", true);
                    b3.AddAttribute(253, "Name", TranslateTxt("Description"));
                    b3.AddAttribute(254, "ChildContent", (RenderFragment)(b4 =>
                    {
                        // The multiline description is bound to Remarks and locked only by
                        // IsApproved. Its OnChange goes to ChangeInPOTerms, the same handler the
                        // Additional Terms box in the footer uses.
                        b4.OpenComponent<SfTextBox>(255);
                        b4.AddAttribute(256, "Multiline", true);
                        b4.AddAttribute(257, "ID", "Remarks");
                        b4.AddAttribute(258, "OnChange", EventCallback.Factory.Create<ChangeEventArgs>(this, ChangeInPOTerms));
                        b4.AddAttribute(259, "Enabled", !IsApproved);
                        b4.AddAttribute(260, "Value", GrnHeader.Remarks);
                        b4.AddAttribute(261, "ValueChanged", EventCallback.Factory.Create<string>(this, value => GrnHeader.Remarks = value));
                        b4.AddAttribute(262, "ValueExpression", (Expression<Func<string>>)(() => GrnHeader.Remarks));
                        b4.CloseComponent();
                    }));
                    b3.CloseComponent();
                }));

                b2.AddAttribute(263, "GridDiv", (RenderFragment)(b3 =>
                {
                    b3.OpenComponent<SfTab>(264);
                    b3.AddAttribute(265, "ChildContent", (RenderFragment)(b4 =>
                    {
                        b4.OpenComponent<TabItems>(266);
                        b4.AddAttribute(267, "ChildContent", (RenderFragment)(b5 =>
                        {
                            b5.OpenComponent<TabItem>(268);
                            b5.AddAttribute(269, "HeaderTemplate", (RenderFragment)(b6 => b6.AddContent(270, TranslateTxt("Details"))));
                            b5.AddAttribute(271, "ContentTemplate", (RenderFragment)(b6 =>
                            {
                                // The details grid works on GrnHeader.StockDetails as its data
                                // source. Batch edits therefore act on the header's own detail
                                // list, which Save and the footer totals read.
                                b6.OpenComponent<DetailsGrid<AssetsGrnDetail>>(272);
                                b6.AddAttribute(273, "DataSource", GrnHeader.StockDetails);
                                b6.AddAttribute(274, "ScreenCode", ScreenCode);
                                b6.AddAttribute(275, "DocumentTypeId", DocumentTypeId);
                                b6.AddAttribute(276, "Actions", TranslateTxt("Actions"));
                                b6.AddAttribute(277, "OnAdd", EventCallback.Factory.Create(this, AddNewDetail));
                                b6.AddAttribute(278, "ChildContent", (RenderFragment)(b7 =>
                                {
                                    b7.OpenComponent<GridEditSettings>(279);
                                    // Editing, deleting, adding and double-click editing all need
                                    // EnableDetailsEdit and an unapproved document. New rows are
                                    // appended at the bottom. With ShowConfirmDialog off, batch
                                    // saves skip the grid's own prompt.
                                    b7.AddAttribute(280, "AllowEditing", EnableDetailsEdit && !IsApproved);
                                    b7.AddAttribute(281, "AllowDeleting", EnableDetailsEdit && !IsApproved);
                                    b7.AddAttribute(282, "AllowAdding", EnableDetailsEdit && !IsApproved);
                                    b7.AddAttribute(283, "AllowEditOnDblClick", EnableDetailsEdit && !IsApproved);
                                    b7.AddAttribute(284, "NewRowPosition", Syncfusion.Blazor.Grids.NewRowPosition.Bottom);
                                    b7.AddAttribute(285, "ShowConfirmDialog", false);
                                    b7.AddAttribute(286, "AllowNextRowEdit", true);
                                    b7.AddAttribute(287, "Mode", Syncfusion.Blazor.Grids.EditMode.Batch);
                                    b7.CloseComponent();

                                    b7.OpenComponent<GridEvents<AssetsGrnDetail>>(289);
                                    // Row deletes go to RowDeleted, and batch adds go to
                                    // CheckHeaderFields before a row is inserted. Toolbar clicks
                                    // go to ToolbarClickHandler, and grid creation calls
                                    // ClearFiltering.
                                    b7.AddAttribute(290, "OnBatchDelete", EventCallback.Factory.Create<BeforeBatchDeleteArgs<AssetsGrnDetail>>(this, RowDeleted));
                                    b7.AddAttribute(291, "OnBatchAdd", EventCallback.Factory.Create<BeforeBatchAddArgs<AssetsGrnDetail>>(this, CheckHeaderFields));
                                    b7.AddAttribute(292, "OnToolbarClick", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, ToolbarClickHandler));
                                    b7.AddAttribute(293, "Created", EventCallback.Factory.Create<object>(this, ClearFiltering));
                                    // The context menu click is forwarded to GridComp, which is
                                    // captured further down with AddComponentReferenceCapture. The
                                    // lambda reads the field at click time, after the grid has
                                    // rendered and the reference has been set.
                                    b7.AddAttribute(294, "ContextMenuItemClicked", EventCallback.Factory.Create<ContextMenuClickEventArgs<AssetsGrnDetail>>(this, e => GridComp.OnContextMenuClick(e)));
                                    // The menu-open handler passes EnableDetailsEdit twice to the
                                    // ContextMenuOpen helper, so both of its flags follow the same
                                    // details-edit state.
                                    b7.AddAttribute(295, "ContextMenuOpen", EventCallback.Factory.Create<ContextMenuOpenEventArgs<AssetsGrnDetail>>(this, e => { this.ContextMenuOpen<AssetsGrnDetail>(e, EnableDetailsEdit, EnableDetailsEdit); }));
                                    b7.CloseComponent();

                                    b7.OpenComponent<GridColumns>(297);
                                    b7.AddAttribute(298, "ChildContent", (RenderFragment)(b8 =>
                                    {
                                        // Syncfusion batch editing tracks rows by the column
                                        // marked IsPrimaryKey. That role belongs to TempKey rather
                                        // than Id, and both columns are hidden and left out of the
                                        // column chooser.
                                        b8.OpenComponent<GridColumn>(299);
                                        b8.AddAttribute(300, "ShowInColumnChooser", false);
                                        b8.AddAttribute(301, "Field", "TempKey");
                                        b8.AddAttribute(302, "IsPrimaryKey", true);
                                        b8.AddAttribute(303, "Visible", false);
                                        b8.CloseComponent();

                                        b8.OpenComponent<GridColumn>(305);
                                        b8.AddAttribute(306, "ShowInColumnChooser", false);
                                        b8.AddAttribute(307, "Field", "Id");
                                        b8.AddAttribute(308, "AllowEditing", false);
                                        b8.AddAttribute(309, "Visible", false);
                                        b8.CloseComponent();

                                        b8.OpenComponent<GridColumn>(311);
                                        b8.AddAttribute(312, "HeaderText", "#");
                                        b8.AddAttribute(313, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Left);
                                        b8.AddAttribute(314, "AutoFit", true);
                                        b8.AddAttribute(315, "AllowEditing", false);
                                        b8.AddAttribute(316, "Index", 1);
                                        b8.AddAttribute(317, "Width", "55");
                                        b8.AddAttribute(318, "MinWidth", "55");
                                        // The row number is not stored data. On each render the
                                        // template looks up the row's TempKey through
                                        // GetRowCounterPaging and writes counter.Result into
                                        // detail.LineNumber before showing it, so LineNumber is
                                        // reassigned whenever this cell renders.
                                        b8.AddAttribute(319, "Template", (RenderFragment<object>)(context => b9 =>
                                        {
                                            var detail = context as AssetsGrnDetail;
                                            var counter = GetRowCounterPaging(detail.TempKey);
                                            detail.LineNumber = counter.Result;
                                            b9.OpenElement(320, "span");
                                            b9.AddContent(322, detail.LineNumber);
                                            b9.CloseElement();
                                        }));
                                        b8.CloseComponent();

                                        b8.OpenComponent<GridColumn>(324);
                                        b8.AddAttribute(325, "Visible", false);
                                        b8.AddAttribute(326, "ShowInColumnChooser", false);
                                        // This hidden column renders no markup. Its template only
                                        // copies GrnHeader.TaxType onto the row's HeaderTaxType,
                                        // so any row it renders for carries the header's current
                                        // tax type.
                                        b8.AddAttribute(327, "Template", (RenderFragment<object>)(context => b9 =>
                                        {
                                            (context as AssetsGrnDetail).HeaderTaxType = GrnHeader.TaxType;
                                        }));
                                        b8.CloseComponent();

                                        // The link-to-child column exists only for document type
                                        // 27. It is editable under details edit when the document
                                        // is not retrieved.
                                        if (DocumentTypeId == 27)
                                        {
                                            b8.OpenComponent<GridColumn>(328);
                                            b8.AddAttribute(329, "Field", "AssetChildId");
                                            b8.AddAttribute(330, "HeaderText", TranslateTxt("Linked to child"));
                                            b8.AddAttribute(331, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Left);
                                            b8.AddAttribute(332, "AutoFit", true);
                                            b8.AddAttribute(333, "AllowEditing", EnableDetailsEdit && !IsRetrieved);
                                            b8.AddAttribute(334, "Template", (RenderFragment<object>)(context => b9 =>
                                            {
                                                // A row with an AssetChildId shows the word
                                                // "Linked", and an unlinked row shows an empty cell.
                                                // A null context falls back to a new AssetsGrnDetail
                                                // instead of throwing.
                                                if ((context as AssetsGrnDetail ?? new AssetsGrnDetail()).AssetChildId.HasValue)
                                                {
                                                    b9.OpenElement(335, "span");
                                                    b9.AddContent(337, TranslateTxt("Linked"));
                                                    b9.CloseElement();
                                                }
                                            }));
                                            b8.AddAttribute(338, "EditTemplate", (RenderFragment<object>)(context => b9 =>
                                            {
                                                var PODetail = context as AssetsGrnDetail ?? new AssetsGrnDetail();
                                                // The Link button appears only after a product has
                                                // been set on the row (ProductId not 0). It passes
                                                // the row to ShowAssetChildSearchModel. A pick made
                                                // in the SearchAssetChildsComponent rendered at the
                                                // end is delivered to SaveSearchedAssetChild.
                                                if (PODetail.ProductId != 0)
                                                {
                                                    b9.OpenElement(339, "button");
                                                    b9.AddAttribute(340, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowAssetChildSearchModel(PODetail)));
                                                    b9.AddAttribute(341, "class", "blue-button");
                                                    b9.AddContent(343, TranslateTxt("Link"));
                                                    b9.CloseElement();
                                                }
                                            }));
                                            b8.CloseComponent();
                                        }

                                        b8.OpenComponent<GridColumn>(344);
                                        b8.AddAttribute(345, "HeaderText", TranslateTxt("Product Code"));
                                        b8.AddAttribute(346, "Field", "ProductCode");
                                        b8.AddAttribute(347, "AllowEditing", EnableDetailsEdit && !IsRetrieved);
                                        b8.AddAttribute(348, "Index", 2);
                                        b8.AddAttribute(349, "ShowInColumnChooser", false);
                                        b8.AddAttribute(350, "Visible", true);
                                        b8.AddAttribute(351, "MinWidth", ColumnWidth);
                                        b8.AddAttribute(352, "Width", ColumnWidth);
                                        b8.AddAttribute(353, "Template", (RenderFragment<object>)(context => b9 =>
                                        {
                                            // The displayed product code gets its CSS class from
                                            // ValidateProductCode, so an invalid code can be
                                            // styled differently without blocking edits. The edit
                                            // template is a plain text box bound to the row's
                                            // ProductCode.
                                            string productCode = (context as AssetsGrnDetail).ProductCode;
                                            b9.OpenElement(354, "span");
                                            b9.AddAttribute(355, "class", ValidateProductCode(productCode));
                                            b9.AddContent(357, productCode);
                                            b9.CloseElement();
                                        }));
                                        b8.AddAttribute(358, "EditTemplate", (RenderFragment<object>)(context => b9 =>
                                        {
                                            var PODetail = context as AssetsGrnDetail;
                                            b9.OpenComponent<SfTextBox>(359);
                                            b9.AddAttribute(360, "ID", "ProductCode");
                                            b9.AddAttribute(361, "Enabled", true);
                                            b9.AddAttribute(362, "Value", PODetail.ProductCode);
                                            b9.AddAttribute(363, "ValueChanged", EventCallback.Factory.Create<string>(this, value => PODetail.ProductCode = value));
                                            b9.AddAttribute(364, "ValueExpression", (Expression<Func<string>>)(() => PODetail.ProductCode));
                                            b9.CloseComponent();
                                        }));
                                        b8.CloseComponent();

                                        b8.OpenComponent<GridColumn>(366);
                                        b8.AddAttribute(367, "HeaderText", TranslateTxt("Product Name"));
                                        b8.AddAttribute(368, "Field", "ProductName");
                                        b8.AddAttribute(369, "AllowEditing", EnableDetailsEdit && !IsRetrieved);
                                        b8.AddAttribute(370, "AutoFit", true);
                                        b8.AddAttribute(371, "Index", 3);
                                        b8.AddAttribute(372, "MinWidth", ColumnWidth);
                                        b8.AddAttribute(373, "Template", (RenderFragment<object>)(context => b9 =>
                                        {
                                            // The name cell repeats the product name in a title
                                            // attribute, giving a hover tooltip for names cut off
                                            // by AutoFit.
                                            var detail = context as AssetsGrnDetail ?? new AssetsGrnDetail();
                                            b9.OpenElement(374, "span");
                                            b9.AddAttribute(375, "title", detail.ProductName);
                                            b9.AddContent(377, detail.ProductName);
                                            b9.CloseElement();
                                        }));
                                        b8.AddAttribute(378, "EditTemplate", (RenderFragment<object>)(context => b9 =>
                                        {
                                            // The product name cannot be typed. The text box is
                                            // disabled, and the magnifier button calls
                                            // ShowProductSearchModel with the row. A product
                                            // chosen in the SearchAssetsComponent below is
                                            // delivered to SaveSearchedProduct.
                                            var PODetail = context as AssetsGrnDetail;
                                            b9.OpenElement(379, "div");
                                            b9.AddAttribute(380, "class", "disc_div");
                                            b9.OpenComponent<SfTextBox>(382);
                                            b9.AddAttribute(383, "Value", PODetail.ProductName);
                                            b9.AddAttribute(384, "Enabled", false);
                                            b9.CloseComponent();
                                            b9.OpenComponent<MdButton>(386);
                                            b9.AddAttribute(387, "OnClick", EventCallback.Factory.Create(this, () => { ShowProductSearchModel(PODetail); }));
                                            b9.AddAttribute(388, "IconClass", "fa-solid fa-magnifying-glass");
                                            b9.CloseComponent();
                                            b9.CloseElement();
                                        }));
                                        b8.CloseComponent();

                                        b8.OpenComponent<GridColumn>(390);
                                        b8.AddAttribute(391, "HeaderText", TranslateTxt("Qty"));
                                        b8.AddAttribute(392, "Field", "Qty");
                                        // Qty is editable when the document is retrieved or
                                        // details edit is on. Retrieved rows therefore still
                                        // accept quantity changes even though their product code
                                        // and name are locked by IsRetrieved.
                                        b8.AddAttribute(393, "AllowEditing", IsRetrieved || EnableDetailsEdit);
                                        b8.AddAttribute(394, "Index", 5);
                                        b8.AddAttribute(395, "MinWidth", ColumnWidth);
                                        b8.AddAttribute(396, "Width", ColumnWidth);
                                        b8.AddAttribute(397, "EditTemplate", (RenderFragment<object>)(context => b9 =>
                                        {
                                            // The edit template casts the row to
                                            // TransactionDetailParentView rather than
                                            // AssetsGrnDetail and uses only HasProduct and Qty
                                            // from it. The quantity box stays disabled until the
                                            // row has a product.
                                            var PODetail = context as TransactionDetailParentView;
                                            b9.OpenComponent<SfNumericTextBox<double>>(398);
                                            b9.AddAttribute(399, "ID", "Qty");
                                            b9.AddAttribute(400, "Enabled", PODetail.HasProduct);
                                            b9.AddAttribute(401, "ShowSpinButton", false);
                                            b9.AddAttribute(402, "Value", PODetail.Qty);
                                            b9.AddAttribute(403, "ValueChanged", EventCallback.Factory.Create<double>(this, value => PODetail.Qty = value));
                                            b9.AddAttribute(404, "ValueExpression", (Expression<Func<double>>)(() => PODetail.Qty));
                                            b9.CloseComponent();
                                        }));
                                        b8.AddAttribute(405, "Template", (RenderFragment<object>)(context => b9 =>
                                        {
                                            var detail = context as AssetsGrnDetail;
                                            b9.OpenElement(406, "span");
                                            // The shown quantity is styled by
                                            // ValidateRetrievedQty, which compares Qty with
                                            // OrderedQty. For example, 12 received against 10
                                            // ordered can be flagged by that method's returned
                                            // class.
                                            b9.AddAttribute(407, "class", ValidateRetrievedQty(detail.Qty, detail.OrderedQty));
                                            b9.AddContent(409, detail.Qty);
                                            b9.CloseElement();
                                        }));
                                        b8.CloseComponent();

                                        string orderedQtyHeader = "";
                                        // On a return, the reference quantity column is headed
                                        // "Received Qty" instead of "Ordered Qty". The field is
                                        // OrderedQty either way.
                                        if (IsReturn)
                                        {
                                            orderedQtyHeader = TranslateTxt("Received Qty");
                                        }
                                        else
                                        {
                                            orderedQtyHeader = TranslateTxt("Ordered Qty");
                                        }
                                        // This test checks only for null, unlike the IsNullOrEmpty
                                        // checks in the header. A DocumentRefNumber of "" still
                                        // adds the column, which starts hidden and read-only.
                                        if (GrnHeader.DocumentRefNumber != null)
                                        {
                                            b8.OpenComponent<GridColumn>(410);
                                            b8.AddAttribute(411, "HeaderText", orderedQtyHeader);
                                            b8.AddAttribute(412, "Field", "OrderedQty");
                                            b8.AddAttribute(413, "AllowEditing", false);
                                            b8.AddAttribute(414, "Index", 7);
                                            b8.AddAttribute(415, "Visible", false);
                                            b8.AddAttribute(416, "MinWidth", ColumnWidth);
                                            b8.AddAttribute(417, "Width", ColumnWidth);
                                            b8.CloseComponent();
                                        }

                                        // ShowPriceColumn chooses one of two price columns. Either
                                        // it shows the nullable Price, whose edits recompute
                                        // discount and tax, or it shows UnitCost, whose edits
                                        // trigger no recalculation here. The same test, negated,
                                        // also adds the Additional and Landing Cost columns
                                        // further down.
                                        if (ShowPriceColumn())
                                        {
                                            b8.OpenComponent<GridColumn>(418);
                                            b8.AddAttribute(419, "HeaderText", TranslateTxt("Price"));
                                            b8.AddAttribute(420, "Field", "Price");
                                            b8.AddAttribute(421, "AllowEditing", EnableDetailsEdit);
                                            b8.AddAttribute(422, "Index", 8);
                                            b8.AddAttribute(423, "MinWidth", ColumnWidth);
                                            b8.AddAttribute(424, "Width", ColumnWidth);
                                            b8.AddAttribute(425, "Template", (RenderFragment<object>)(context => b9 =>
                                            {
                                                // A null Price is formatted as given, but its CSS
                                                // class is computed from GetValueOrDefault. A
                                                // missing price is therefore styled as 0.
                                                double? price = (context as AssetsGrnDetail).Price;
                                                string formatted = string.Format(NumberFormatString, price);
                                                b9.OpenElement(426, "span");
                                                b9.AddAttribute(427, "class", ValidateClass(price.GetValueOrDefault()));
                                                b9.AddContent(429, formatted);
                                                b9.CloseElement();
                                            }));
                                            b8.AddAttribute(430, "EditTemplate", (RenderFragment<object>)(context => b9 =>
                                            {
                                                var PODetail = context as AssetsGrnDetail;
                                                b9.OpenComponent<SfNumericTextBox<double?>>(431);
                                                b9.AddAttribute(432, "ID", "Price");
                                                b9.AddAttribute(433, "Enabled", PODetail.HasProduct);
                                                b9.AddAttribute(434, "ShowSpinButton", false);
                                                b9.AddAttribute(435, "OnChange", EventCallback.Factory.Create<ChangeEventArgs>(this, () =>
                                                {
                                                    // Discount is recalculated before tax on a price
                                                    // change, because the tax step works on the value
                                                    // left after the discount has been taken.
                                                    CalculateDiscountAmount(PODetail);
                                                    CalculateTaxAmount(PODetail);
                                                }));
                                                b9.AddAttribute(436, "Value", PODetail.Price);
                                                b9.AddAttribute(437, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => PODetail.Price = value));
                                                b9.AddAttribute(438, "ValueExpression", (Expression<Func<double?>>)(() => PODetail.Price));
                                                b9.CloseComponent();
                                            }));
                                            b8.CloseComponent();
                                        }
                                        else
                                        {
                                            b8.OpenComponent<GridColumn>(439);
                                            b8.AddAttribute(440, "HeaderText", TranslateTxt("Price"));
                                            b8.AddAttribute(441, "Field", "UnitCost");
                                            b8.AddAttribute(442, "AllowEditing", EnableDetailsEdit);
                                            b8.AddAttribute(443, "Index", 9);
                                            b8.AddAttribute(444, "MinWidth", ColumnWidth);
                                            b8.AddAttribute(445, "Width", ColumnWidth);
                                            b8.AddAttribute(446, "Template", (RenderFragment<object>)(context => b9 =>
                                            {
                                                double unitCost = (context as AssetsGrnDetail).UnitCost;
                                                string formatted = string.Format(NumberFormatString, unitCost);
                                                b9.OpenElement(447, "span");
                                                b9.AddAttribute(448, "class", ValidateClass(unitCost));
                                                b9.AddContent(450, formatted);
                                                b9.CloseElement();
                                            }));
                                            b8.AddAttribute(451, "EditTemplate", (RenderFragment<object>)(context => b9 =>
                                            {
                                                var PODetail = context as AssetsGrnDetail;
                                                b9.OpenComponent<SfNumericTextBox<double>>(452);
                                                b9.AddAttribute(453, "ID", "UnitCost");
                                                b9.AddAttribute(454, "Enabled", PODetail.HasProduct);
                                                b9.AddAttribute(455, "ShowSpinButton", false);
                                                b9.AddAttribute(456, "Value", PODetail.UnitCost);
                                                b9.AddAttribute(457, "ValueChanged", EventCallback.Factory.Create<double>(this, value => PODetail.UnitCost = value));
                                                b9.AddAttribute(458, "ValueExpression", (Expression<Func<double>>)(() => PODetail.UnitCost));
                                                b9.CloseComponent();
                                            }));
                                            b8.CloseComponent();
                                        }

                                        b8.OpenComponent<GridColumn>(459);
                                        b8.AddAttribute(460, "HeaderText", TranslateTxt("Avg Cost"));
                                        // Average cost is display-only, bound to AvgCostConverted
                                        // and formatted with NumberFormatString.
                                        b8.AddAttribute(461, "Field", "AvgCostConverted");
                                        b8.AddAttribute(462, "AllowEditing", false);
                                        b8.AddAttribute(463, "Index", 10);
                                        b8.AddAttribute(464, "MinWidth", ColumnWidth);
                                        b8.AddAttribute(465, "Width", ColumnWidth);
                                        b8.AddAttribute(466, "Template", (RenderFragment<object>)(context => b9 =>
                                        {
                                            double? avgCost = (context as AssetsGrnDetail).AvgCostConverted;
                                            string formatted = string.Format(NumberFormatString, avgCost);
                                            b9.OpenElement(467, "span");
                                            b9.AddContent(469, formatted);
                                            b9.CloseElement();
                                        }));
                                        b8.CloseComponent();

                                        b8.OpenComponent<GridColumn>(471);
                                        b8.AddAttribute(472, "HeaderText", TranslateTxt("Amount"));
                                        b8.AddAttribute(473, "Field", "Amount");
                                        b8.AddAttribute(474, "AllowEditing", EnableDetailsEdit);
                                        b8.AddAttribute(475, "MinWidth", ColumnWidth);
                                        b8.AddAttribute(476, "Width", ColumnWidth);
                                        b8.AddAttribute(477, "Template", (RenderFragment<object>)(context => b9 =>
                                        {
                                            var detail = context as AssetsGrnDetail;
                                            string formatted = string.Format(NumberFormatString, detail.Amount);
                                            b9.OpenElement(478, "span");
                                            b9.AddContent(480, formatted);
                                            b9.CloseElement();
                                        }));
                                        b8.AddAttribute(481, "EditTemplate", (RenderFragment<object>)(context => b9 =>
                                        {
                                            var PODetail = context as AssetsGrnDetail;
                                            b9.OpenComponent<SfNumericTextBox<double?>>(482);
                                            b9.AddAttribute(483, "ID", "Amount");
                                            b9.AddAttribute(484, "ShowSpinButton", false);
                                            b9.AddAttribute(485, "Enabled", PODetail.HasProduct);
                                            // An amount edit is routed to AmountChanged on change.
                                            // The amount box, like the other numeric cells, stays
                                            // disabled until the row has a product.
                                            b9.AddAttribute(486, "OnChange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => { AmountChanged(PODetail); }));
                                            b9.AddAttribute(487, "Value", PODetail.Amount);
                                            b9.AddAttribute(488, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => PODetail.Amount = value));
                                            b9.AddAttribute(489, "ValueExpression", (Expression<Func<double?>>)(() => PODetail.Amount));
                                            b9.CloseComponent();
                                        }));
                                        b8.CloseComponent();

                                        b8.OpenComponent<GridColumn>(491);
                                        b8.AddAttribute(492, "HeaderText", TranslateTxt("Discount") + " %");
                                        b8.AddAttribute(493, "Field", "DiscountPercentage");
                                        // Both the discount percent and discount amount columns
                                        // are visible and editable only when IsDiscountByInvoice
                                        // is exactly false. A null value hides them just as true
                                        // does, because null == false is false.
                                        b8.AddAttribute(494, "AllowEditing", GrnHeader.IsDiscountByInvoice == false && EnableDetailsEdit);
                                        b8.AddAttribute(495, "Visible", GrnHeader.IsDiscountByInvoice == false);
                                        b8.AddAttribute(496, "MinWidth", ColumnWidth);
                                        b8.AddAttribute(497, "Width", ColumnWidth);
                                        b8.AddAttribute(498, "EditTemplate", (RenderFragment<object>)(context => b9 =>
                                        {
                                            var PODetail = context as AssetsGrnDetail;
                                            // Under discount by invoice, the edit template copies
                                            // the header percent onto the row first. It then
                                            // derives DiscountAmount = Amount × percent / 100, so
                                            // Amount 200 at 10 percent gives 20. A null percent
                                            // gives 0, but a null Amount leaves the result null.
                                            if (GrnHeader.IsDiscountByInvoice == true)
                                            {
                                                PODetail.DiscountPercentage = GrnHeader.DiscountPercent;
                                                PODetail.DiscountAmount = PODetail.DiscountPercentage.HasValue ? PODetail.Amount * PODetail.DiscountPercentage / 100 : 0d;
                                                CalculateDiscountAmount(PODetail);
                                                CalculateTaxAmount(PODetail);
                                            }
                                            // CalculateValues runs on every render of the edit
                                            // cell, after any by-invoice overwrite, so the row's
                                            // derived fields follow the percent actually in use.
                                            CalculateValues(PODetail);
                                            b9.OpenComponent<SfNumericTextBox<double?>>(499);
                                            b9.AddAttribute(500, "ID", "DiscountPercentage");
                                            b9.AddAttribute(501, "Max", (double?)99.99);
                                            b9.AddAttribute(502, "Min", (double?)0d);
                                            b9.AddAttribute(503, "ShowSpinButton", false);
                                            b9.AddAttribute(504, "Enabled", PODetail.HasProduct);
                                            b9.AddAttribute(505, "OnChange", EventCallback.Factory.Create<ChangeEventArgs>(this, () =>
                                            {
                                                // Editing the percent recomputes DiscountAmount with
                                                // the same formula, then tax. For example, Amount
                                                // 150 at 12.5 percent gives a discount of 18.75.
                                                PODetail.DiscountAmount = PODetail.DiscountPercentage.HasValue ? PODetail.Amount * PODetail.DiscountPercentage / 100 : 0d;
                                                CalculateTaxAmount(PODetail);
                                            }));
                                            b9.AddAttribute(506, "Value", PODetail.DiscountPercentage);
                                            b9.AddAttribute(507, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => PODetail.DiscountPercentage = value));
                                            b9.AddAttribute(508, "ValueExpression", (Expression<Func<double?>>)(() => PODetail.DiscountPercentage));
                                            b9.CloseComponent();
                                        }));
                                        b8.AddAttribute(509, "Template", (RenderFragment<object>)(context => b9 =>
                                        {
                                            // The display template also changes the row while
                                            // rendering. By invoice, it takes the header percent;
                                            // by item, it keeps the row's own percent. Either way
                                            // it recomputes DiscountAmount, then runs the
                                            // discount, tax and value calculations before
                                            // formatting the percent.
                                            var detail = context as AssetsGrnDetail;
                                            if (GrnHeader.IsDiscountByInvoice == true)
                                            {
                                                detail.DiscountPercentage = GrnHeader.DiscountPercent;
                                                detail.DiscountAmount = detail.DiscountPercentage.HasValue ? detail.Amount * detail.DiscountPercentage / 100 : 0d;
                                                CalculateDiscountAmount(detail);
                                                CalculateTaxAmount(detail);
                                            }
                                            else
                                            {
                                                detail.DiscountAmount = detail.DiscountPercentage.HasValue ? detail.Amount * detail.DiscountPercentage / 100 : 0d;
                                                CalculateDiscountAmount(detail);
                                                CalculateTaxAmount(detail);
                                            }
                                            CalculateValues(detail);
                                            string formatted = string.Format(NumberFormatString, detail.DiscountPercentage);
                                            b9.OpenElement(510, "span");
                                            b9.AddContent(512, formatted);
                                            b9.CloseElement();
                                        }));
                                        b8.CloseComponent();

                                        b8.OpenComponent<GridColumn>(514);
                                        b8.AddAttribute(515, "HeaderText", TranslateTxt("Discount"));
                                        b8.AddAttribute(516, "Field", "DiscountAmount");
                                        b8.AddAttribute(517, "AllowEditing", GrnHeader.IsDiscountByInvoice == false && EnableDetailsEdit);
                                        b8.AddAttribute(518, "Visible", GrnHeader.IsDiscountByInvoice == false);
                                        b8.AddAttribute(519, "MinWidth", ColumnWidth);
                                        b8.AddAttribute(520, "Width", ColumnWidth);
                                        b8.AddAttribute(521, "Template", (RenderFragment<object>)(context => b9 =>
                                        {
                                            var detail = context as AssetsGrnDetail;
                                            // CalculateValues runs before the discount amount is
                                            // formatted, so the shown figure reflects the row's
                                            // current inputs rather than a stale value.
                                            CalculateValues(detail);
                                            string formatted = string.Format(NumberFormatString, detail.DiscountAmount);
                                            b9.OpenElement(522, "span");
                                            b9.AddContent(524, formatted);
                                            b9.CloseElement();
                                        }));
                                        b8.AddAttribute(525, "EditTemplate", (RenderFragment<object>)(context => b9 =>
                                        {
                                            var PODetail = context as AssetsGrnDetail;
                                            CalculateValues(PODetail);
                                            b9.OpenComponent<SfNumericTextBox<double?>>(526);
                                            b9.AddAttribute(527, "ID", "DiscountAmount");
                                            // The upper bound is Amount minus 0.001, which keeps
                                            // the discount below the line amount. For example,
                                            // Amount 50 allows at most 49.999. When Amount is null
                                            // the bound is null too.
                                            b9.AddAttribute(528, "Max", PODetail.Amount - 0.001);
                                            b9.AddAttribute(529, "Min", (double?)0d);
                                            b9.AddAttribute(530, "ShowSpinButton", false);
                                            b9.AddAttribute(531, "Enabled", PODetail.HasProduct);
                                            // A typed discount amount triggers only the tax
                                            // recalculation. The percent is not derived back from
                                            // the amount in this handler.
                                            b9.AddAttribute(532, "OnChange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => { CalculateTaxAmount(PODetail); }));
                                            b9.AddAttribute(533, "Value", PODetail.DiscountAmount);
                                            b9.AddAttribute(534, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => PODetail.DiscountAmount = value));
                                            b9.AddAttribute(535, "ValueExpression", (Expression<Func<double?>>)(() => PODetail.DiscountAmount));
                                            b9.CloseComponent();
                                        }));
                                        b8.CloseComponent();

                                        b8.OpenComponent<GridColumn>(537);
                                        // Sub Net shows FxNetAfterDiscount read-only, and only in
                                        // by-item discount mode, matching the two discount
                                        // columns.
                                        b8.AddAttribute(538, "Field", "FxNetAfterDiscount");
                                        b8.AddAttribute(539, "AllowEditing", false);
                                        b8.AddAttribute(540, "HeaderText", TranslateTxt("Sub Net"));
                                        b8.AddAttribute(541, "Visible", GrnHeader.IsDiscountByInvoice == false);
                                        b8.AddAttribute(542, "MinWidth", ColumnWidth);
                                        b8.AddAttribute(543, "Width", ColumnWidth);
                                        b8.AddAttribute(544, "Template", (RenderFragment<object>)(context => b9 =>
                                        {
                                            var detail = context as AssetsGrnDetail;
                                            string formatted = string.Format(NumberFormatString, detail.FxNetAfterDiscount);
                                            b9.OpenElement(545, "span");
                                            b9.AddContent(547, formatted);
                                            b9.CloseElement();
                                        }));
                                        b8.CloseComponent();

                                        b8.OpenComponent<GridColumn>(549);
                                        b8.AddAttribute(550, "HeaderText", TranslateTxt("Tax") + " %");
                                        // Tax percent is hidden and not editable in the grid. Its
                                        // edit template still recalculates tax on change and runs
                                        // CalculateValues on render.
                                        b8.AddAttribute(551, "Field", "TaxPercentage");
                                        b8.AddAttribute(552, "AllowEditing", false);
                                        b8.AddAttribute(553, "Visible", false);
                                        b8.AddAttribute(554, "MinWidth", ColumnWidth);
                                        b8.AddAttribute(555, "Width", ColumnWidth);
                                        b8.AddAttribute(556, "EditTemplate", (RenderFragment<object>)(context => b9 =>
                                        {
                                            var PODetail = context as AssetsGrnDetail;
                                            CalculateValues(PODetail);
                                            b9.OpenComponent<SfNumericTextBox<double?>>(557);
                                            b9.AddAttribute(558, "ID", "TaxPercentage");
                                            b9.AddAttribute(559, "ShowSpinButton", false);
                                            b9.AddAttribute(560, "Enabled", PODetail.HasProduct);
                                            b9.AddAttribute(561, "OnChange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => { CalculateTaxAmount(PODetail); }));
                                            b9.AddAttribute(562, "Value", PODetail.TaxPercentage);
                                            b9.AddAttribute(563, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => PODetail.TaxPercentage = value));
                                            b9.AddAttribute(564, "ValueExpression", (Expression<Func<double?>>)(() => PODetail.TaxPercentage));
                                            b9.CloseComponent();
                                        }));
                                        b8.AddAttribute(565, "Template", (RenderFragment<object>)(context => b9 =>
                                        {
                                            var detail = context as AssetsGrnDetail;
                                            string formatted = string.Format(NumberFormatString, detail.TaxPercentage);
                                            b9.OpenElement(566, "span");
                                            b9.AddContent(568, formatted);
                                            b9.CloseElement();
                                        }));
                                        b8.CloseComponent();

                                        b8.OpenComponent<GridColumn>(570);
                                        b8.AddAttribute(571, "HeaderText", TranslateTxt("Tax"));
                                        b8.AddAttribute(572, "Field", "TaxAmount");
                                        b8.AddAttribute(573, "AllowEditing", false);
                                        b8.AddAttribute(574, "Visible", false);
                                        b8.AddAttribute(575, "MinWidth", ColumnWidth);
                                        b8.AddAttribute(576, "Width", ColumnWidth);
                                        b8.AddAttribute(577, "Template", (RenderFragment<object>)(context => b9 =>
                                        {
                                            var detail = context as AssetsGrnDetail;
                                            string formatted = string.Format(NumberFormatString, detail.TaxAmount);
                                            b9.OpenElement(578, "span");
                                            b9.AddContent(580, formatted);
                                            b9.CloseElement();
                                        }));
                                        b8.CloseComponent();

                                        b8.OpenComponent<GridColumn>(581);
                                        b8.AddAttribute(582, "HeaderText", TranslateTxt("FxNet"));
                                        b8.AddAttribute(583, "Field", "FxNet");
                                        b8.AddAttribute(584, "AllowEditing", false);
                                        b8.AddAttribute(585, "MinWidth", ColumnWidth);
                                        b8.AddAttribute(586, "Width", ColumnWidth);
                                        // FxNet, the amount in the document currency, is shown
                                        // only when the chosen currency differs from the user's
                                        // currency. When the two match, it would repeat Net.
                                        b8.AddAttribute(587, "Visible", ChoosenCurrency.Id != UserCurrency.Id);
                                        b8.AddAttribute(588, "Template", (RenderFragment<object>)(context => b9 =>
                                        {
                                            var detail = context as AssetsGrnDetail;
                                            string formatted = string.Format(NumberFormatString, detail.FxNet);
                                            b9.OpenElement(589, "span");
                                            b9.AddContent(591, formatted);
                                            b9.CloseElement();
                                        }));
                                        b8.CloseComponent();

                                        b8.OpenComponent<GridColumn>(592);
                                        b8.AddAttribute(593, "HeaderText", TranslateTxt("Net"));
                                        b8.AddAttribute(594, "Field", "Net");
                                        b8.AddAttribute(595, "AllowEditing", false);
                                        b8.AddAttribute(596, "MinWidth", ColumnWidth);
                                        b8.AddAttribute(597, "Width", ColumnWidth);
                                        b8.AddAttribute(598, "Template", (RenderFragment<object>)(context => b9 =>
                                        {
                                            var detail = context as AssetsGrnDetail;
                                            // Net uses UserCurrencyFormat, unlike the
                                            // foreign-currency columns, which use
                                            // NumberFormatString. It is displayed in the user's
                                            // currency format.
                                            string formatted = string.Format(UserCurrencyFormat, detail.Net);
                                            b9.OpenElement(599, "span");
                                            b9.AddContent(601, formatted);
                                            b9.CloseElement();
                                        }));
                                        b8.CloseComponent();

                                        b8.OpenComponent<GridColumn>(602);
                                        b8.AddAttribute(603, "HeaderText", TranslateTxt("FOC"));
                                        b8.AddAttribute(604, "Field", "FreeOfCost");
                                        // The FOC quantity column is hidden by default. It is
                                        // editable under details edit on documents that were not
                                        // retrieved.
                                        b8.AddAttribute(605, "AllowEditing", EnableDetailsEdit && !IsRetrieved);
                                        b8.AddAttribute(606, "Visible", false);
                                        b8.AddAttribute(607, "MinWidth", ColumnWidth);
                                        b8.AddAttribute(608, "Width", ColumnWidth);
                                        b8.AddAttribute(609, "EditTemplate", (RenderFragment<object>)(context => b9 =>
                                        {
                                            var PODetail = context as AssetsGrnDetail;
                                            b9.OpenComponent<SfNumericTextBox<double?>>(610);
                                            b9.AddAttribute(611, "ID", "FreeOfCost");
                                            b9.AddAttribute(612, "ShowSpinButton", false);
                                            b9.AddAttribute(613, "Enabled", PODetail.HasProduct);
                                            b9.AddAttribute(614, "Value", PODetail.FreeOfCost);
                                            b9.AddAttribute(615, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => PODetail.FreeOfCost = value));
                                            b9.AddAttribute(616, "ValueExpression", (Expression<Func<double?>>)(() => PODetail.FreeOfCost));
                                            b9.CloseComponent();
                                        }));
                                        b8.CloseComponent();

                                        // The exact-quantity checkbox column is added only when
                                        // CheckDocumentTypeMultiple matches the header's type
                                        // against GRN or GRNReturn.
                                        if (DocumentTypes.CheckDocumentTypeMultiple(GrnHeader.DocumentTypeId, new List<DocTypes> { DocTypes.GRN, DocTypes.GRNReturn }))
                                        {
                                            b8.OpenComponent<GridColumn>(617);
                                            b8.AddAttribute(618, "AllowEditing", EnableDetailsEdit);
                                            b8.AddAttribute(619, "HeaderText", TranslateTxt("Exact Qty?"));
                                            b8.AddAttribute(620, "DisplayAsCheckBox", true);
                                            b8.AddAttribute(621, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Right);
                                            b8.AddAttribute(622, "AllowSorting", false);
                                            b8.AddAttribute(623, "Visible", false);
                                            b8.AddAttribute(624, "MinWidth", ColumnWidth);
                                            b8.AddAttribute(625, "Width", ColumnWidth);
                                            b8.AddAttribute(626, "Template", (RenderFragment<object>)(context => b9 =>
                                            {
                                                // The checkbox is live in display mode as well as in
                                                // edit mode. Ticking it outside batch edit writes
                                                // PODetail.ExactQty directly and sets
                                                // IsChangesHappend. It is disabled on retrieved
                                                // documents or when details edit is off.
                                                var PODetail = context as AssetsGrnDetail;
                                                b9.OpenComponent<SfCheckBox<bool?>>(627);
                                                b9.AddAttribute(628, "Disabled", IsRetrieved || !EnableDetailsEdit);
                                                b9.AddAttribute(629, "onchange", (object)EventCallback.Factory.Create<ChangeEventArgs>(this, () => IsChangesHappend = true));
                                                b9.AddAttribute(630, "Checked", PODetail.ExactQty);
                                                b9.AddAttribute(631, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, value => PODetail.ExactQty = value));
                                                b9.AddAttribute(632, "CheckedExpression", (Expression<Func<bool?>>)(() => PODetail.ExactQty));
                                                b9.CloseComponent();
                                            }));
                                            b8.AddAttribute(633, "EditTemplate", (RenderFragment<object>)(context => b9 =>
                                            {
                                                var PODetail = context as AssetsGrnDetail;
                                                b9.OpenComponent<SfCheckBox<bool?>>(634);
                                                b9.AddAttribute(635, "Disabled", IsRetrieved || !EnableDetailsEdit);
                                                b9.AddAttribute(636, "onchange", (object)EventCallback.Factory.Create<ChangeEventArgs>(this, () => IsChangesHappend = true));
                                                b9.AddAttribute(637, "Checked", PODetail.ExactQty);
                                                b9.AddAttribute(638, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, value => PODetail.ExactQty = value));
                                                b9.AddAttribute(639, "CheckedExpression", (Expression<Func<bool?>>)(() => PODetail.ExactQty));
                                                b9.CloseComponent();
                                            }));
                                            b8.CloseComponent();
                                        }

                                        // In UnitCost mode, two hidden read-only columns are
                                        // added, Additional Cost and Landing Cost. Both are
                                        // formatted in the user's currency.
                                        if (!ShowPriceColumn())
                                        {
                                            b8.OpenComponent<GridColumn>(640);
                                            b8.AddAttribute(641, "AllowEditing", false);
                                            b8.AddAttribute(642, "MinWidth", ColumnWidth);
                                            b8.AddAttribute(643, "Width", ColumnWidth);
                                            b8.AddAttribute(644, "Field", "AdditionalCost");
                                            b8.AddAttribute(645, "HeaderText", TranslateTxt("Additional Cost"));
                                            b8.AddAttribute(646, "Visible", false);
                                            b8.AddAttribute(647, "Template", (RenderFragment<object>)(context => b9 =>
                                            {
                                                var detail = context as AssetsGrnDetail;
                                                string formatted = string.Format(UserCurrencyFormat, detail.AdditionalCost);
                                                b9.OpenElement(648, "span");
                                                b9.AddContent(650, formatted);
                                                b9.CloseElement();
                                            }));
                                            b8.CloseComponent();

                                            b8.OpenComponent<GridColumn>(652);
                                            b8.AddAttribute(653, "AllowEditing", false);
                                            b8.AddAttribute(654, "MinWidth", ColumnWidth);
                                            b8.AddAttribute(655, "Width", ColumnWidth);
                                            b8.AddAttribute(656, "Field", "LandingCost");
                                            b8.AddAttribute(657, "HeaderText", TranslateTxt("Landing Cost"));
                                            b8.AddAttribute(658, "Visible", false);
                                            b8.AddAttribute(659, "Template", (RenderFragment<object>)(context => b9 =>
                                            {
                                                var detail = context as AssetsGrnDetail;
                                                string formatted = string.Format(UserCurrencyFormat, detail.LandingCost);
                                                b9.OpenElement(660, "span");
                                                b9.AddContent(662, formatted);
                                                b9.CloseElement();
                                            }));
                                            b8.CloseComponent();
                                        }
                                    }));
                                    b7.CloseComponent();
                                }));
                                // The grid's instance is captured into GridComp after it renders.
                                // Code that needs it, like the context menu handler above, must
                                // run after the first render.
                                b6.AddComponentReferenceCapture(663, value => GridComp = (DetailsGrid<AssetsGrnDetail>)value);
                                b6.CloseComponent();
                            }));
                            b5.CloseComponent();

                            // The Additional Cost tab exists only for document type 3. It is
                            // disabled until SupplierId is neither null nor default. Its content
                            // passes SupplierId.Value, which needs a supplier to be set.
                            if (GrnHeader.DocumentTypeId == 3)
                            {
                                b5.OpenComponent<TabItem>(664);
                                b5.AddAttribute(665, "Disabled", SystemClassesExtensions.IsNullOrDefault(GrnHeader.SupplierId));
                                b5.AddAttribute(666, "HeaderTemplate", (RenderFragment)(b6 => b6.AddContent(667, TranslateTxt("Additional Cost"))));
                                b5.AddAttribute(668, "ContentTemplate", (RenderFragment)(b6 =>
                                {
                                    b6.OpenComponent<AdditionalCostsComponent>(669);
                                    b6.AddAttribute(670, "DefultPartnerId", GrnHeader.SupplierId.Value);
                                    // Additional costs stay editable only while the document is
                                    // unapproved and ReturnRetrieved is false. Changes come back
                                    // through ChangesInAdditionalCost, and the component instance
                                    // is captured for later use.
                                    b6.AddAttribute(671, "EnableDetailsEdit", !IsApproved && !ReturnRetrieved);
                                    b6.AddAttribute(672, "AdditionalCosts", GrnHeader.AdditionalCosts);
                                    b6.AddAttribute(673, "PODictionary", PODictionary);
                                    b6.AddAttribute(674, "IsChangesHappend", EventCallback.Factory.Create<bool>(this, ChangesInAdditionalCost));
                                    b6.AddComponentReferenceCapture(675, value => this.AdditionalCostsComponent = (AdditionalCostsComponent)value);
                                    b6.CloseComponent();
                                }));
                                b5.CloseComponent();
                            }

                            // Tab selection is routed to TabSwitchEvent through the Selecting
                            // event, which fires before the switch completes. Both directions of
                            // tab animation are turned off.
                            b5.OpenComponent<TabEvents>(676);
                            b5.AddAttribute(677, "Selecting", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.SelectingEventArgs>(this, TabSwitchEvent));
                            b5.CloseComponent();

                            b5.OpenComponent<TabAnimationSettings>(679);
                            b5.AddAttribute(680, "ChildContent", (RenderFragment)(b6 =>
                            {
                                b6.OpenComponent<TabAnimationPrevious>(681);
                                b6.AddAttribute(682, "Effect", Syncfusion.Blazor.AnimationEffect.None);
                                b6.CloseComponent();
                                b6.OpenComponent<TabAnimationNext>(684);
                                b6.AddAttribute(685, "Effect", Syncfusion.Blazor.AnimationEffect.None);
                                b6.CloseComponent();
                            }));
                            b5.CloseComponent();
                        }));
                        b4.CloseComponent();
                    }));
                    b3.CloseComponent();
                }));

                b2.AddAttribute(686, "FooterTableItems", (RenderFragment)(b3 =>
                {
                    b3.OpenComponent<TableItem>(687);
                    b3.AddAttribute(688, "Label", TranslateTxt("Sub Net"));
                    b3.AddAttribute(689, "ChildContent", (RenderFragment)(b4 =>
                    {
                        // Each money line in the footer pairs a formatted value with a currency
                        // name. Sub Net, both discounts, Tax and FxNet use the chosen currency,
                        // while Additional Charges, Maximum Amount and Total use the user's
                        // currency.
                        string formatted = string.Format(NumberFormatString, GrnHeader.SubTotal);
                        b4.OpenElement(690, "span");
                        b4.AddContent(692, formatted);
                        b4.CloseElement();
                        b4.OpenElement(694, "span");
                        b4.AddContent(696, ChoosenCurrency.CurrencyFullName);
                        b4.CloseElement();
                    }));
                    b3.CloseComponent();

                    // The invoice-level discount row needs IsDiscountByInvoice to be true or null,
                    // plus a non-zero DiscountAmount. The items discount row below needs it to be
                    // false or null. With null and a discount of 5, both rows appear.
                    if (GrnHeader.IsDiscountByInvoice != false && GrnHeader.DiscountAmount != 0d)
                    {
                        b3.OpenComponent<TableItem>(697);
                        b3.AddAttribute(698, "Label", TranslateTxt("Discount"));
                        b3.AddAttribute(699, "ChildContent", (RenderFragment)(b4 =>
                        {
                            string formatted = string.Format(NumberFormatString, GrnHeader.DiscountAmount);
                            b4.OpenElement(700, "span");
                            b4.AddContent(702, formatted);
                            b4.CloseElement();
                            b4.OpenElement(704, "span");
                            b4.AddContent(706, ChoosenCurrency.CurrencyFullName);
                            b4.CloseElement();
                        }));
                        b3.CloseComponent();
                    }

                    if (GrnHeader.IsDiscountByInvoice != true)
                    {
                        b3.OpenComponent<TableItem>(707);
                        b3.AddAttribute(708, "Label", TranslateTxt("Discount"));
                        b3.AddAttribute(709, "ChildContent", (RenderFragment)(b4 =>
                        {
                            string formatted = string.Format(NumberFormatString, GrnHeader.ItemsDiscount);
                            b4.OpenElement(710, "span");
                            b4.AddContent(712, formatted);
                            b4.CloseElement();
                            b4.OpenElement(714, "span");
                            b4.AddContent(716, ChoosenCurrency.CurrencyFullName);
                            b4.CloseElement();
                        }));
                        b3.CloseComponent();
                    }

                    // SetDiscountPercentageFromAmount is called during rendering, and its result
                    // is formatted right after. The "Discount %" row appears only when that result
                    // is above 0.
                    SetDiscountPercentageFromAmount();
                    string round4 = string.Format(NumberFormatString, DiscountPercentageFromAmount);
                    if (DiscountPercentageFromAmount > 0d)
                    {
                        b3.OpenComponent<TableItem>(717);
                        b3.AddAttribute(718, "Label", TranslateTxt("Discount") + " % ");
                        b3.AddAttribute(719, "ChildContent", (RenderFragment)(b4 =>
                        {
                            b4.OpenElement(720, "span");
                            b4.AddContent(722, round4);
                            b4.CloseElement();
                        }));
                        b3.CloseComponent();
                    }

                    b3.OpenComponent<TableItem>(723);
                    b3.AddAttribute(724, "Label", TranslateTxt("Tax"));
                    b3.AddAttribute(725, "ChildContent", (RenderFragment)(b4 =>
                    {
                        string formatted = string.Format(NumberFormatString, GrnHeader.TaxAmount);
                        b4.OpenElement(726, "span");
                        b4.AddContent(728, formatted);
                        b4.CloseElement();
                        b4.OpenElement(730, "span");
                        b4.AddContent(732, ChoosenCurrency.CurrencyFullName);
                        b4.CloseElement();
                    }));
                    b3.CloseComponent();

                    // The FxNet total appears only when the chosen currency differs from the
                    // user's currency, matching the FxNet grid column.
                    if (ChoosenCurrency.Id != UserCurrency.Id)
                    {
                        b3.OpenComponent<TableItem>(733);
                        b3.AddAttribute(734, "Label", TranslateTxt("FxNet"));
                        b3.AddAttribute(735, "ChildContent", (RenderFragment)(b4 =>
                        {
                            string formatted = string.Format(NumberFormatString, GrnHeader.FxTotalAmount);
                            b4.OpenElement(736, "span");
                            b4.AddContent(738, formatted);
                            b4.CloseElement();
                            b4.OpenElement(740, "span");
                            b4.AddContent(742, ChoosenCurrency.CurrencyFullName);
                            b4.CloseElement();
                        }));
                        b3.CloseComponent();
                    }

                    b3.OpenComponent<TableItem>(743);
                    b3.AddAttribute(744, "Label", TranslateTxt("Additional Charges"));
                    // The Additional Charges and Maximum Amount lines are always added, but hidden
                    // through Visible. The first shows only when the charges exceed 0, the second
                    // only when a maximum exists.
                    b3.AddAttribute(745, "Visible", GrnHeader.AdditionalCharges > 0d);
                    b3.AddAttribute(746, "ChildContent", (RenderFragment)(b4 =>
                    {
                        string formatted = string.Format(NumberFormatString, GrnHeader.AdditionalCharges);
                        b4.OpenElement(747, "span");
                        b4.AddContent(749, formatted);
                        b4.CloseElement();
                        b4.OpenElement(751, "span");
                        b4.AddContent(753, UserCurrency.CurrencyFullName);
                        b4.CloseElement();
                    }));
                    b3.CloseComponent();

                    b3.OpenComponent<TableItem>(755);
                    b3.AddAttribute(756, "Label", TranslateTxt("Maximum Amount"));
                    b3.AddAttribute(757, "Visible", MaximumAllowedAmount.HasValue);
                    b3.AddAttribute(758, "ChildContent", (RenderFragment)(b4 =>
                    {
                        string formatted = string.Format(UserCurrencyFormat, MaximumAllowedAmount);
                        b4.OpenElement(759, "span");
                        b4.AddContent(761, formatted);
                        b4.CloseElement();
                        b4.OpenElement(763, "span");
                        b4.AddContent(765, UserCurrency.CurrencyFullName);
                        b4.CloseElement();
                    }));
                    b3.CloseComponent();

                    b3.OpenComponent<TableItem>(767);
                    b3.AddAttribute(768, "Label", TranslateTxt("Total"));
                    b3.AddAttribute(769, "ChildContent", (RenderFragment)(b4 =>
                    {
                        // The shown total is TotalAmount plus AdditionalCharges, but the Invalid
                        // flag compares TotalAmount alone with MaximumAllowedAmount. For example,
                        // 900 plus 200 shows 1100 against a maximum of 1000 without being flagged.
                        // A null maximum makes the comparison false.
                        double? total = GrnHeader.TotalAmount + GrnHeader.AdditionalCharges;
                        string round5 = string.Format(UserCurrencyFormat, total);
                        b4.OpenComponent<InvalidDataIndicator>(770);
                        b4.AddAttribute(771, "Invalid", GrnHeader.TotalAmount > MaximumAllowedAmount);
                        b4.AddAttribute(772, "ChildContent", (RenderFragment)(b5 => b5.AddContent(773, round5)));
                        b4.CloseComponent();
                        b4.OpenElement(775, "span");
                        b4.AddContent(777, UserCurrency.CurrencyFullName);
                        b4.CloseElement();
                    }));
                    b3.CloseComponent();
                }));

                b2.AddAttribute(778, "FooterItems", (RenderFragment)(b3 =>
                {
                    b3.OpenElement(779, "div");
                    // Payment terms are joined with commas from each term's description and shown
                    // read-only. An empty list gives an empty span, and a null list omits the
                    // block.
                    if (GrnHeader.PaymentTerms != null)
                    {
                        b3.OpenComponent<GridItem>(781);
                        b3.AddAttribute(782, "SpanAll", true);
                        b3.AddAttribute(783, "Name", TranslateTxt("Payment Terms"));
                        b3.AddAttribute(784, "ChildContent", (RenderFragment)(b4 =>
                        {
                            string terms = string.Join(',', GrnHeader.PaymentTerms.Select(x => x.PaymentTermDescription));
                            b4.OpenElement(785, "div");
                            b4.OpenElement(787, "span");
                            b4.AddContent(789, terms);
                            b4.CloseElement();
                            b4.CloseElement();
                        }));
                        b3.CloseComponent();
                    }
                    b3.CloseElement();

                    b3.OpenElement(791, "div");
                    b3.OpenComponent<GridItem>(793);
                    b3.AddAttribute(794, "SpanAll", true);
                    b3.AddAttribute(795, "Name", TranslateTxt("Additional Terms"));
                    b3.AddAttribute(796, "ChildContent", (RenderFragment)(b4 =>
                    {
                        // Additional Terms is a multiline box bound to DocumentTerms and locked
                        // once approved. Its changes also go to ChangeInPOTerms.
                        b4.OpenComponent<SfTextBox>(797);
                        b4.AddAttribute(798, "Enabled", !IsApproved);
                        b4.AddAttribute(799, "Multiline", true);
                        b4.AddAttribute(800, "OnChange", EventCallback.Factory.Create<ChangeEventArgs>(this, ChangeInPOTerms));
                        b4.AddAttribute(801, "Value", GrnHeader.DocumentTerms);
                        b4.AddAttribute(802, "ValueChanged", EventCallback.Factory.Create<string>(this, value => GrnHeader.DocumentTerms = value));
                        b4.AddAttribute(803, "ValueExpression", (Expression<Func<string>>)(() => GrnHeader.DocumentTerms));
                        b4.CloseComponent();
                    }));
                    b3.CloseComponent();
                    b3.CloseElement();

                    b3.OpenElement(805, "div");
                    // The voucher reference block appears only once VoucherRefId has a value. It
                    // passes that id and VoucherRefCode to the dialog component.
                    if (GrnHeader.VoucherRefId.HasValue)
                    {
                        b3.OpenComponent<GridItem>(807);
                        b3.AddAttribute(808, "SpanAll", true);
                        b3.AddAttribute(809, "Name", TranslateTxt("Voucher Reference Number"));
                        b3.AddAttribute(810, "ChildContent", (RenderFragment)(b4 =>
                        {
                            b4.OpenComponent<VoucherDialogComp>(811);
                            b4.AddAttribute(812, "SelectedId", GrnHeader.VoucherRefId.Value);
                            b4.AddAttribute(813, "VoucherRefCode", GrnHeader.VoucherRefCode);
                            b4.CloseComponent();
                        }));
                        b3.CloseComponent();
                    }
                    b3.CloseElement();
                }));

                b2.CloseComponent();
            }));
            builder.CloseComponent();

            // This style block defines the retreive-div class used by both header-right branches,
            // laying out label, input and buttons in a centred row.
            builder.AddMarkupContent(815, "<style>\n    .retreive-div {\n        display: flex;\n        align-items: center;\n        justify-content: center;\n        gap: 20px;\n        font-size: 2rem;\n        flex-direction: row;\n    }\n</style>\n");

            // The modals sit outside the permission wrapper, so they render even when RenderAll is
            // false. Each reference is captured into its own field. Product picks from this search
            // come back through SaveSearchedProduct.
            builder.OpenComponent<SearchAssetsComponent>(816);
            builder.AddAttribute(817, "OnProductSelected", EventCallback.Factory.Create<AssetMasterListView>(this, SaveSearchedProduct));
            builder.AddComponentReferenceCapture(818, value => SearchModal = (SearchAssetsComponent)value);
            builder.CloseComponent();

            // The product history component is generic over ProductForSearch. It receives no
            // parameters here, and only its reference is captured, into ProductHistoryModal.
            builder.OpenComponent<AssetsProductHistoryComponent<ProductForSearch>>(820);
            builder.AddComponentReferenceCapture(821, value => ProductHistoryModal = (AssetsProductHistoryComponent<ProductForSearch>)value);
            builder.CloseComponent();

            // Asset child picks from this search come back through SaveSearchedAssetChild, and the
            // instance is held in AssetChildSearchModal.
            builder.OpenComponent<SearchAssetChildsComponent>(823);
            builder.AddAttribute(824, "OnProductSelected", EventCallback.Factory.Create<AssetView>(this, SaveSearchedAssetChild));
            builder.AddComponentReferenceCapture(825, value => AssetChildSearchModal = (SearchAssetChildsComponent)value);
            builder.CloseComponent();
        }
    }
}
