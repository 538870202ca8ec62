/*
 * Builds the header section of a batch document form as a Blazor render tree, and picks its fields
 * from DocumentTypeId, IsDeliveryOrder, IsInternal, IsQoutation and IsSaleQuotationOrSaleOrder().
 * Each field is a GridItem whose ChildContent fragment binds an input to a property of Header,
 * either through an inline ValueChanged lambda or through a handler defined elsewhere in the
 * partial class. Whether a field can be edited comes from CheckEnableHeaderEdit(),
 * EnableFullHeaderEdit or IsApproved, and these differ from field to field. Three helper methods
 * emit the tax, source and discount radio groups, each using a block of nine consecutive sequence
 * numbers that starts at a base value given by the caller.
 */
using Blazored.Toast;
using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Extensions;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using GridItem = EldeLin.Blazor.Shared.Components.Cards.GridItem;
using UiChangeEventArgs = Microsoft.AspNetCore.Components.ChangeEventArgs;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    public partial class PurchaseOrdersDetailsBatch : PurchaseOrdersDetailsBatchBase
    {
        /// <summary>
        /// Sequence numbers are fixed literals for each source position, so the renderer's diff can
        /// match frames between renders. A new frame needs a number that is not used elsewhere in
        /// the same fragment. The numbers must rise in source order, and they must leave room for
        /// the blocks that the radio helpers use.
        /// </summary>
        private void BuildHeaderFields(RenderTreeBuilder builder)
        {
            // Chooses the partner field. Any type other than 21, 25 and 31 gets the supplier
            // search or a source location. Types 21 and 25 get a customer search and a price list.
            // Type 31 gets no partner field, and the Currency block further down skips it as well.
            if (DocumentTypeId != 21 && DocumentTypeId != 25 && DocumentTypeId != 31)
            {
                // This reduces to !IsDeliveryOrder || !IsInternal. The Source dropdown replaces
                // the supplier search only when a delivery order is also internal. IsInternal is
                // toggled by the source radios that AddSourceRadio renders further down.
                if (!IsDeliveryOrder || IsDeliveryOrder && !IsInternal)
                {
                    builder.OpenComponent<GridItem>(121);
                    // NameTemplate is used here instead of a plain Name, so that a red asterisk
                    // can follow the translated label.
                    builder.AddAttribute(122, "NameTemplate", (RenderFragment)(title =>
                    {
                        title.OpenElement(123, "div");
                        title.AddAttribute(124, "class", "d-flex align-content-center gap-3");
                        title.AddContent(125, TranslateTxt("Supplier"));
                        title.AddMarkupContent(126, "\n");
                        title.AddMarkupContent(127, "<div style=\"color: #f30000;\">\n*\n</div>");
                        title.CloseElement();
                    }));
                    builder.AddAttribute(128, "ChildContent", (RenderFragment)(content =>
                    {
                        content.OpenComponent<SearchSuppliers>(129);
                        content.AddAttribute(130, "IsEditing", CheckEnableHeaderEdit());
                        content.AddAttribute(131, "SupplierIdValue", Header.SupplierId);
                        // The supplier id is not assigned inline. Header.SupplierId changes only
                        // through SupplierChanged. Because each callback is created with this as
                        // its receiver, the component re-renders once the handler finishes.
                        content.AddAttribute(132, "SupplierIdValueChanged", EventCallback.Factory.Create<int?>(this, new Func<int?, Task>(SupplierChanged)));
                        content.AddAttribute(133, "OnSupplierSelected", EventCallback.Factory.Create<bool>(this, new Action<bool>(PartnerIsSelected)));
                        content.AddAttribute(134, "SupplierChosen", EventCallback.Factory.Create<SearchSuppliers.SupplierDTO>(this, new Action<SearchSuppliers.SupplierDTO>(SupplierChosen)));
                        // The field is assigned when this SearchSuppliers instance is created.
                        // Nothing in this method resets it when the branch stops rendering.
                        content.AddComponentReferenceCapture(135, reference => SearchSupplierCompRef = (SearchSuppliers)reference);
                        content.CloseComponent();
                    }));
                    builder.CloseComponent();
                }
                else
                {
                    builder.OpenComponent<GridItem>(136);
                    builder.AddAttribute(137, "Name", TranslateTxt("Source"));
                    builder.AddAttribute(138, "ChildContent", (RenderFragment)(content =>
                    {
                        // This dropdown is gated by EnableFullHeaderEdit, not by
                        // CheckEnableHeaderEdit() like the supplier search it replaces.
                        content.OpenComponent<SfDropDownList<short, UserLocationAccessView>>(139);
                        content.AddAttribute(140, "Enabled", EnableFullHeaderEdit);
                        content.AddAttribute(141, "DataSource", UserLocations);
                        content.AddAttribute(142, "Value", Header.SourceLocationId);
                        // A selection both writes Header.SourceLocationId through this lambda and
                        // raises the ValueChange event below, which runs SourceLocationChanged.
                        content.AddAttribute(143, "ValueChanged", EventCallback.Factory.Create<short>(this, value => { Header.SourceLocationId = value; }));
                        content.AddAttribute(144, "ValueExpression", (Expression<Func<short>>)(() => Header.SourceLocationId));
                        content.AddAttribute(145, "ChildContent", (RenderFragment)(inner =>
                        {
                            inner.OpenComponent<DropDownListEvents<short, UserLocationAccessView>>(146);
                            inner.AddAttribute(147, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<short, UserLocationAccessView>>(this, new Action<Syncfusion.Blazor.DropDowns.ChangeEventArgs<short, UserLocationAccessView>>(SourceLocationChanged)));
                            inner.CloseComponent();
                            inner.AddMarkupContent(148, "\n");
                            inner.OpenComponent<DropDownListFieldSettings>(149);
                            // Maps the dropdown's display text and stored value to the
                            // LocationName and LocationId members of UserLocationAccessView. The
                            // Target Location dropdown uses the same mapping.
                            inner.AddAttribute(150, "Text", "LocationName");
                            inner.AddAttribute(151, "Value", "LocationId");
                            inner.CloseComponent();
                        }));
                        content.CloseComponent();
                    }));
                    builder.CloseComponent();
                }
            }
            else if (DocumentTypeId == 21 || DocumentTypeId == 25)
            {
                // The customer search binds to Header.SupplierId, so for these types that one
                // field holds the customer id. PartnerCurrencies further down reads it as
                // PartnerId.
                builder.OpenComponent<GridItem>(152);
                builder.AddAttribute(153, "Name", TranslateTxt("Customer"));
                builder.AddAttribute(154, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<SearchCustomers>(155);
                    content.AddAttribute(156, "IsEditing", CheckEnableHeaderEdit());
                    content.AddAttribute(157, "CustomerChosen", EventCallback.Factory.Create<SearchCustomers.CustomerDTO>(this, new Action<SearchCustomers.CustomerDTO>(CustomerChosen)));
                    content.AddAttribute(158, "OnCustomerSelected", EventCallback.Factory.Create<bool>(this, new Action<bool>(PartnerIsSelected)));
                    content.AddAttribute(159, "CustomerIdValue", Header.SupplierId);
                    // Unlike the supplier path, the customer id is written directly, with no
                    // handler in between.
                    content.AddAttribute(160, "CustomerIdValueChanged", EventCallback.Factory.Create<int?>(this, value => { Header.SupplierId = value; }));
                    content.CloseComponent();
                }));
                builder.CloseComponent();

                builder.OpenComponent<GridItem>(161);
                builder.AddAttribute(162, "Name", TranslateTxt("Price List"));
                builder.AddAttribute(163, "ChildContent", (RenderFragment)(content =>
                {
                    // Enabled is fixed to false, so the user cannot pick a price list here
                    // whatever the edit state is. Value, ValueChanged and ValueExpression still
                    // bind it to Header.PriceGroupId.
                    content.OpenComponent<SfComboBox<int?, PriceListView>>(164);
                    content.AddAttribute(165, "DataSource", PriceLists);
                    content.AddAttribute(166, "Autofill", true);
                    content.AddAttribute(167, "AllowFiltering", true);
                    content.AddAttribute(168, "Enabled", false);
                    content.AddAttribute(169, "IsEditing", EnableFullHeaderEdit);
                    // IsEditing is bound both ways, so the combo box can write back to
                    // EnableFullHeaderEdit, which other fields read.
                    content.AddAttribute(170, "IsEditingChanged", EventCallback.Factory.Create<bool>(this, value => { EnableFullHeaderEdit = value; }));
                    content.AddAttribute(171, "Value", Header.PriceGroupId);
                    content.AddAttribute(172, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => { Header.PriceGroupId = value; }));
                    content.AddAttribute(173, "ValueExpression", (Expression<Func<int?>>)(() => Header.PriceGroupId));
                    content.AddAttribute(174, "ChildContent", (RenderFragment)(inner =>
                    {
                        inner.OpenComponent<ComboBoxFieldSettings>(175);
                        inner.AddAttribute(176, "Text", "PriceListName");
                        inner.AddAttribute(177, "Value", "Id");
                        inner.CloseComponent();
                        inner.AddMarkupContent(178, "\n");
                        inner.OpenComponent<ComboBoxEvents<int?, PriceListView>>(179);
                        // PriceListChosen takes no arguments. Wrapping it in System.Action
                        // discards the change event args.
                        inner.AddAttribute(180, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, PriceListView>>(this, new System.Action(PriceListChosen)));
                        inner.CloseComponent();
                    }));
                    content.CloseComponent();
                }));
                builder.CloseComponent();
            }

            // Target Location, Date, Representative, Price Retrieve Method and Description render
            // for every document type.
            builder.OpenComponent<GridItem>(181);
            builder.AddAttribute(182, "Name", TranslateTxt("Target Location"));
            builder.AddAttribute(183, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<SfDropDownList<short, UserLocationAccessView>>(184);
                content.AddAttribute(185, "Enabled", CheckEnableHeaderEdit());
                content.AddAttribute(186, "DataSource", UserLocations);
                content.AddAttribute(187, "Value", Header.TargetLocationId);
                // No ValueExpression is given, and ValueChanged goes to DocumentLocationChange.
                // Header.TargetLocationId therefore changes only if that handler sets it.
                content.AddAttribute(188, "ValueChanged", EventCallback.Factory.Create<short>(this, new Func<short, Task>(DocumentLocationChange)));
                content.AddAttribute(189, "ChildContent", (RenderFragment)(inner =>
                {
                    inner.OpenComponent<DropDownListEvents<short, UserLocationAccessView>>(190);
                    // changesInLocation runs on the dropdown's select event, apart from the
                    // ValueChanged path above.
                    inner.AddAttribute(191, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<UserLocationAccessView>>(this, new Action<SelectEventArgs<UserLocationAccessView>>(changesInLocation)));
                    inner.CloseComponent();
                    inner.AddMarkupContent(192, "\n");
                    inner.OpenComponent<DropDownListFieldSettings>(193);
                    inner.AddAttribute(194, "Text", "LocationName");
                    inner.AddAttribute(195, "Value", "LocationId");
                    inner.CloseComponent();
                }));
                content.CloseComponent();
            }));
            builder.CloseComponent();
            // Adds literal whitespace text nodes between grid items.
            builder.AddMarkupContent(196, "\n\n");

            builder.OpenComponent<GridItem>(197);
            builder.AddAttribute(198, "Name", TranslateTxt("Date"));
            builder.AddAttribute(199, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<InvDatePicker<DateTime?>>(200);
                content.AddAttribute(201, "Enabled", CheckEnableHeaderEdit());
                content.AddAttribute(202, "Value", Header.DocumentDate);
                // Date changes go through DocumentDateChange instead of being assigned inline, the
                // same pattern as Target Location.
                content.AddAttribute(203, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, new Func<DateTime?, Task>(DocumentDateChange)));
                content.CloseComponent();
            }));
            builder.CloseComponent();

            // Currency and Tax are skipped for type 31 and for delivery orders. For example, a
            // delivery order of type 5 gets neither field.
            if (DocumentTypeId != 31 && !IsDeliveryOrder)
            {
                builder.OpenComponent<GridItem>(205);
                builder.AddAttribute(206, "Name", TranslateTxt("Currency"));
                builder.AddAttribute(207, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<PartnerCurrencies>(208);
                    content.AddAttribute(209, "IsEditing", CheckEnableHeaderEdit());
                    // PartnerCurrencies is passed Header.SupplierId as its partner id. For types
                    // 21 and 25, that field holds the customer chosen above.
                    content.AddAttribute(210, "PartnerId", Header.SupplierId);
                    content.AddAttribute(211, "CurrencyId", Header.CurrencyId);
                    content.AddAttribute(212, "CurrencySelected", EventCallback.Factory.Create<Currencies>(this, new Action<Currencies>(ChangeInCurrency)));
                    content.CloseComponent();
                }));
                builder.CloseComponent();

                // Quotations show Currency but no Tax choice.
                if (!IsQoutation)
                {
                    builder.OpenComponent<GridItem>(213);
                    builder.AddAttribute(214, "Name", TranslateTxt("Tax"));
                    builder.AddAttribute(215, "ChildContent", (RenderFragment)(content =>
                    {
                        content.OpenElement(216, "div");
                        content.AddAttribute(217, "class", "d-flex align-items-center gap-4");
                        // Each AddTaxTypeRadio call uses nine sequence numbers. The first call
                        // uses 218 to 226, the markup uses 227, and the next call starts at 228.
                        AddTaxTypeRadio(content, 218, "1", "Inclusive");
                        content.AddMarkupContent(227, "\n");
                        AddTaxTypeRadio(content, 228, "2", "Exclusive");
                        content.AddMarkupContent(237, "\n");
                        AddTaxTypeRadio(content, 238, "3", "None");
                        content.CloseElement();
                    }));
                    builder.CloseComponent();
                }
            }

            // Only type 28 shows these two fields. The retrieve date is always disabled, while the
            // frequency can be edited until the document is approved.
            if (DocumentTypeId == 28)
            {
                builder.OpenComponent<GridItem>(247);
                builder.AddAttribute(248, "Name", TranslateTxt("Retrieve Date"));
                builder.AddAttribute(249, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<SfDatePicker<DateTime?>>(250);
                    content.AddAttribute(251, "Enabled", false);
                    content.AddAttribute(252, "Value", Header.RetrieveDate);
                    content.AddAttribute(253, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => { Header.RetrieveDate = value; }));
                    content.AddAttribute(254, "ValueExpression", (Expression<Func<DateTime?>>)(() => Header.RetrieveDate));
                    content.CloseComponent();
                }));
                builder.CloseComponent();
                builder.AddMarkupContent(255, "\n");

                builder.OpenComponent<GridItem>(256);
                builder.AddAttribute(257, "Name", TranslateTxt("Frequency (In Days)"));
                builder.AddAttribute(258, "ChildContent", (RenderFragment)(content =>
                {
                    // Binding to byte? limits the frequency to whole numbers from 0 to 255.
                    // Clearing the box gives null.
                    content.OpenComponent<SfNumericTextBox<byte?>>(259);
                    content.AddAttribute(260, "Enabled", !IsApproved);
                    content.AddAttribute(261, "Value", Header.Frequency);
                    content.AddAttribute(262, "ValueChanged", EventCallback.Factory.Create<byte?>(this, value => { Header.Frequency = value; }));
                    content.AddAttribute(263, "ValueExpression", (Expression<Func<byte?>>)(() => Header.Frequency));
                    content.CloseComponent();
                }));
                builder.CloseComponent();
            }

            // Delivery orders get the two source radios. Their string values "false" and "true"
            // stand for the bool IsInternal, which drives the branch at the top of this method.
            if (IsDeliveryOrder)
            {
                builder.OpenComponent<GridItem>(264);
                builder.AddAttribute(265, "Name", TranslateTxt("Source"));
                builder.AddAttribute(266, "ChildContent", (RenderFragment)(content =>
                {
                    AddSourceRadio(content, 267, "false", "From Supplier");
                    content.AddMarkupContent(276, "\n");
                    AddSourceRadio(content, 277, "true", "From Internal Location");
                }));
                builder.CloseComponent();
            }

            // The discount controls are hidden for quotations and for delivery orders.
            if (!IsQoutation && !IsDeliveryOrder)
            {
                builder.OpenComponent<GridItem>(286);
                builder.AddAttribute(287, "Name", TranslateTxt("Discount Type"));
                builder.AddAttribute(288, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenElement(289, "div");
                    content.AddAttribute(290, "class", "d-flex align-items-center gap-4");
                    AddDiscountTypeRadio(content, 291, "false", "By Item");
                    content.AddMarkupContent(300, "\n");
                    AddDiscountTypeRadio(content, 301, "true", "By Invoice");

                    // The comparison with true is needed because IsDiscountByInvoice is bool?.
                    // Both null and false hide the percent box. Choosing "By Invoice" writes true
                    // through the radio's CheckedChanged callback, and the re-render that follows
                    // shows the box.
                    if (Header.IsDiscountByInvoice == true)
                    {
                        content.OpenComponent<SfNumericTextBox<double?>>(310);
                        content.AddAttribute(311, "Enabled", CheckEnableHeaderEdit());
                        // HeaderDisAmountCHange ignores the change args. The new value reaches
                        // Header.DiscountPercent through the separate ValueChanged binding.
                        content.AddAttribute(312, "OnChange", EventCallback.Factory.Create<UiChangeEventArgs>(this, new Func<Task>(HeaderDisAmountCHange)));
                        // The percent is limited to 0 through 100, and the spinner moves in steps
                        // of 5. For example, from 10 one step up gives 15.
                        content.AddAttribute(313, "Min", (double?)0d);
                        content.AddAttribute(314, "Max", (double?)100d);
                        content.AddAttribute(315, "Step", (double?)5d);
                        content.AddAttribute(316, "Width", "60px");
                        content.AddAttribute(317, "Value", Header.DiscountPercent);
                        content.AddAttribute(318, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => { Header.DiscountPercent = value; }));
                        content.AddAttribute(319, "ValueExpression", (Expression<Func<double?>>)(() => Header.DiscountPercent));
                        content.CloseComponent();
                        // The percent icon is emitted only together with the box, inside the same
                        // condition.
                        content.AddMarkupContent(320, "<i style=\"margin-left: 10px;\" class=\"fa-solid fa-percent\"></i>");
                    }
                    content.CloseElement();
                }));
                builder.CloseComponent();
            }

            // Both branches render SearchPurchaseRep bound to Header.RepresentiveId. They differ
            // only in the label and in the CallerId of 1, which only the sale branch passes.
            if (IsSaleQuotationOrSaleOrder())
            {
                builder.OpenComponent<GridItem>(321);
                builder.AddAttribute(322, "Name", TranslateTxt("Sale Representative"));
                builder.AddAttribute(323, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<SearchPurchaseRep>(324);
                    content.AddAttribute(325, "IsEditing", CheckEnableHeaderEdit());
                    content.AddAttribute(326, "CallerId", (int?)1);
                    content.AddAttribute(327, "EmployeeChosen", EventCallback.Factory.Create<EmployeeViewModel>(this, new Action<EmployeeViewModel>(EmployeeChosen)));
                    content.AddAttribute(328, "EmployeeIdValue", Header.RepresentiveId);
                    content.AddAttribute(329, "EmployeeIdValueChanged", EventCallback.Factory.Create<int?>(this, value => { Header.RepresentiveId = value; }));
                    content.CloseComponent();
                }));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<GridItem>(330);
                builder.AddAttribute(331, "Name", TranslateTxt("Purchase Representative"));
                builder.AddAttribute(332, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<SearchPurchaseRep>(333);
                    content.AddAttribute(334, "IsEditing", CheckEnableHeaderEdit());
                    content.AddAttribute(335, "EmployeeChosen", EventCallback.Factory.Create<EmployeeViewModel>(this, new Action<EmployeeViewModel>(EmployeeChosen)));
                    content.AddAttribute(336, "EmployeeIdValue", Header.RepresentiveId);
                    content.AddAttribute(337, "EmployeeIdValueChanged", EventCallback.Factory.Create<int?>(this, value => { Header.RepresentiveId = value; }));
                    content.CloseComponent();
                }));
                builder.CloseComponent();
            }

            // Only type 2 shows the Partial row. Its checkbox sits in the title template, next to
            // the label.
            if (DocumentTypeId == 2)
            {
                builder.OpenComponent<GridItem>(338);
                builder.AddAttribute(339, "Name", TranslateTxt("Partial"));
                builder.AddAttribute(340, "NameTemplate", (RenderFragment)(title =>
                {
                    title.AddContent(341, TranslateTxt("Partial"));
                    title.AddMarkupContent(342, "\n");
                    title.OpenComponent<SfCheckBox<bool?>>(343);
                    // Any change to the checkbox also sets IsChangesHappend, in addition to
                    // updating Header.IsPartial through CheckedChanged.
                    title.AddAttribute(344, "onchange", EventCallback.Factory.Create<UiChangeEventArgs>(this, () => { IsChangesHappend = true; }));
                    title.AddAttribute(345, "Disabled", !CheckEnableHeaderEdit());
                    title.AddAttribute(346, "Checked", Header.IsPartial);
                    title.AddAttribute(347, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, value => { Header.IsPartial = value; }));
                    title.AddAttribute(348, "CheckedExpression", (Expression<Func<bool?>>)(() => Header.IsPartial));
                    title.CloseComponent();
                }));
                builder.AddAttribute(349, "ChildContent", (RenderFragment)(content =>
                {
                    // The property pattern fails when Header or PurchaseOrderPivots is null, or
                    // when the list is empty. In each of those cases the button is left out and
                    // the cell stays empty.
                    if (Header?.PurchaseOrderPivots is { Count: > 0 })
                    {
                        content.OpenComponent<MdButton>(350);
                        // Only sets ShowPivot. The re-render triggered by the EventCallback lets
                        // markup elsewhere react to it.
                        content.AddAttribute(351, "OnClick", EventCallback.Factory.Create(this, () => { ShowPivot = true; }));
                        content.AddAttribute(352, "ChildContent", (RenderFragment)(label =>
                        {
                            label.AddContent(353, TranslateTxt("Prev GRNs"));
                        }));
                        content.CloseComponent();
                    }
                }));
                builder.CloseComponent();
            }

            builder.OpenComponent<GridItem>(354);
            builder.AddAttribute(355, "Name", TranslateTxt("Price Retrieve Method"));
            // This GridItem is always added to the tree. Visibility is handed to the component
            // through its Visible parameter, which is tied to NoPriceColumn().
            builder.AddAttribute(356, "Visible", !NoPriceColumn());
            builder.AddAttribute(357, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<PriceRetrieveMethodDropDown>(358);
                // Editability here comes from IsNullOrEmpty over Header.DocumentDetails, not from
                // the header edit checks used by the other fields. It is fully qualified by
                // namespace.
                content.AddAttribute(359, "Enabled", EldeLin.Application.Shared.Extensions.SystemClassesExtensions.IsNullOrEmpty<PurchaseOrderDetail>(Header.DocumentDetails));
                content.AddAttribute(360, "AllPriceRetrieveMethodList", AllPriceRetrieveMethodList);
                content.AddAttribute(361, "PODictionary", PODictionary);
                content.AddAttribute(362, "PriceRetrieveMethodId", Header.PriceRetrieveMethodId);
                content.AddAttribute(363, "PriceRetrieveMethodIdChanged", EventCallback.Factory.Create<byte?>(this, value => { Header.PriceRetrieveMethodId = value; }));
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(364, "\n\n\n");

            // SpanAll lets the Description cell take the whole row.
            builder.OpenComponent<GridItem>(365);
            builder.AddAttribute(366, "SpanAll", true);
            builder.AddAttribute(367, "Name", TranslateTxt("Description"));
            builder.AddAttribute(368, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<MdTextBox>(369);
                content.AddAttribute(370, "Enabled", !IsApproved);
                // Remarks are limited to 200 characters. Edits are locked only by IsApproved, not
                // by CheckEnableHeaderEdit().
                content.AddAttribute(371, "MaxLength", 200);
                content.AddAttribute(372, "Multiline", true);
                // ChangeInPOTerms runs on change and discards the event args. The text itself
                // reaches Header.Remarks through ValueChanged.
                content.AddAttribute(373, "OnChange", EventCallback.Factory.Create<UiChangeEventArgs>(this, new System.Action(ChangeInPOTerms)));
                content.AddAttribute(374, "Value", Header.Remarks);
                content.AddAttribute(375, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { Header.Remarks = value; }));
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Uses sequence through sequence+8, so callers set their bases ten apart and use the slot
        /// left over for separator markup. The shared Name "TaxTypeId" puts the three radios in one
        /// group. Checked is bound to Header.TaxType, so the radio whose Value matches it shows as
        /// selected.
        /// </summary>
        private void AddTaxTypeRadio(RenderTreeBuilder builder, int sequence, string value, string label)
        {
            builder.OpenComponent<SfRadioButton<byte?>>(sequence);
            builder.AddAttribute(sequence + 1, "Disabled", !CheckEnableHeaderEdit());
            builder.AddAttribute(sequence + 2, "Name", "TaxTypeId");
            builder.AddAttribute(sequence + 3, "Value", value);
            // TaxTypeChoose receives the change args. CheckedChanged writes Header.TaxType on its
            // own.
            builder.AddAttribute(sequence + 4, "ValueChange", EventCallback.Factory.Create<ChangeArgs<byte?>>(this, new Func<ChangeArgs<byte?>, Task>(TaxTypeChoose)));
            builder.AddAttribute(sequence + 5, "Label", TranslateTxt(label));
            builder.AddAttribute(sequence + 6, "Checked", Header.TaxType);
            builder.AddAttribute(sequence + 7, "CheckedChanged", EventCallback.Factory.Create<byte?>(this, checkedValue => { Header.TaxType = checkedValue; }));
            builder.AddAttribute(sequence + 8, "CheckedExpression", (Expression<Func<byte?>>)(() => Header.TaxType));
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds one radio in the Source group, using the same nine-number sequence layout as the
        /// tax helper. For example, the call with base 267 uses 267 to 275, and the call with base
        /// 277 uses 277 to 285.
        /// </summary>
        private void AddSourceRadio(RenderTreeBuilder builder, int sequence, string value, string label)
        {
            builder.OpenComponent<SfRadioButton<bool>>(sequence);
            // Disabled once the document is approved or while full header editing is off. This
            // differs from the CheckEnableHeaderEdit() gate used by the tax and discount radios.
            builder.AddAttribute(sequence + 1, "Disabled", IsApproved || !EnableFullHeaderEdit);
            builder.AddAttribute(sequence + 2, "Name", "Source");
            // SourceTypeChoose takes no arguments, so the ChangeArgs value is discarded.
            builder.AddAttribute(sequence + 3, "ValueChange", EventCallback.Factory.Create<ChangeArgs<bool>>(this, new Func<Task>(SourceTypeChoose)));
            builder.AddAttribute(sequence + 4, "Label", TranslateTxt(label));
            builder.AddAttribute(sequence + 5, "Value", value);
            builder.AddAttribute(sequence + 6, "Checked", IsInternal);
            // Writing IsInternal changes which partner branch renders. Choosing "true" on a
            // delivery order whose type is not 21, 25 or 31 replaces the supplier search with the
            // Source location dropdown on the next render.
            builder.AddAttribute(sequence + 7, "CheckedChanged", EventCallback.Factory.Create<bool>(this, checkedValue => { IsInternal = checkedValue; }));
            builder.AddAttribute(sequence + 8, "CheckedExpression", (Expression<Func<bool>>)(() => IsInternal));
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds one radio in the DiscountType group, using the same sequence layout. The bases
        /// 291 and 301 use 291 to 299 and 301 to 309, which leaves 310 free for the percent box.
        /// </summary>
        private void AddDiscountTypeRadio(RenderTreeBuilder builder, int sequence, string value, string label)
        {
            builder.OpenComponent<SfRadioButton<bool?>>(sequence);
            builder.AddAttribute(sequence + 1, "Disabled", !CheckEnableHeaderEdit());
            builder.AddAttribute(sequence + 2, "Name", "DiscountType");
            // DiscountTypeChanged receives the change args. It runs alongside the CheckedChanged
            // write below.
            builder.AddAttribute(sequence + 3, "ValueChange", EventCallback.Factory.Create<ChangeArgs<bool?>>(this, new Action<ChangeArgs<bool?>>(DiscountTypeChanged)));
            builder.AddAttribute(sequence + 4, "Value", value);
            builder.AddAttribute(sequence + 5, "Label", TranslateTxt(label));
            builder.AddAttribute(sequence + 6, "Checked", Header.IsDiscountByInvoice);
            // Writing IsDiscountByInvoice is what shows or hides the percent box in
            // BuildHeaderFields on the next render.
            builder.AddAttribute(sequence + 7, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, checkedValue => { Header.IsDiscountByInvoice = checkedValue; }));
            builder.AddAttribute(sequence + 8, "CheckedExpression", (Expression<Func<bool?>>)(() => Header.IsDiscountByInvoice));
            builder.CloseComponent();
        }
    }
}
