/*
 * Builds the header section of a stock document form by hand with a RenderTreeBuilder, emitting
 * one GridItem cell per header field. Most editable controls are two-way bound to a property of
 * Header through a value/changed callback pair. Most take their enabled state from
 * CheckEnableHeaderEdit(). Which cells appear depends on IsDeliveryNoteOrSaleReturn(), which
 * switches between a supplier/purchase layout and a customer/sales layout, and on DocumentTypeId,
 * which adds two extra cells when it equals 3. The small static and instance helpers wrap each
 * cell or option in its own render region, so their inner sequence numbers can restart at 0
 * without clashing with the caller's numbering.
 */
namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    using System;
    using System.Linq.Expressions;
    using GridComponents;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Authorization;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Http.Connections.Client;
    using Blazored.LocalStorage;
    using Blazored.Toast.Services;
    using Components;
    using Extensions;
    using Microsoft.AspNetCore.SignalR.Client;
    using ViewModels;
    using EldeLin.Blazor.Shared.Components.Cards;
    using EldeLin.Blazor.Shared.ViewModels.Accounting;
    using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
    using EldeLin.Domain.Entities;
    using Syncfusion.Blazor.Buttons;
    using Syncfusion.Blazor.DropDowns;
    using Syncfusion.Blazor.Inputs;
    using Syncfusion.Blazor.Layouts;

    public partial class GrnDetailsComponent : GrnDetailsBase
    {
        /// <summary>
        /// Top-level sequence numbers are fixed literals from 0 to 23, and each branch of an
        /// if/else uses its own distinct range (0–2 versus 3–5, 11 versus 12–13). This lets
        /// Blazor's diff tell the branches apart when the document kind changes. Reusing a number
        /// across branches could make the renderer patch one component into another instead of
        /// replacing it.
        /// </summary>
        private void BuildHeaderFields(RenderTreeBuilder builder)
        {
            // Only one partner picker is ever rendered. Both branches read and write the same
            // Header.SupplierId field, so a customer chosen in the sales layout ends up in
            // SupplierId as well.
            if (!IsDeliveryNoteOrSaleReturn())
            {
                builder.OpenComponent<GridItem>(0);
                builder.AddAttribute(1, "NameTemplate", RequiredLabel(TranslateTxt("Supplier")));
                builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<SearchSuppliers>(0);
                    content.AddAttribute(1, "IsEditing", CheckEnableHeaderEdit());
                    content.AddAttribute(2, "SupplierIdValue", Header.SupplierId);
                    // Supplier id changes go through SupplierChanged rather than a direct
                    // assignment. The customer branch below assigns Header.SupplierId inline
                    // instead.
                    content.AddAttribute(3, "SupplierIdValueChanged", EventCallback.Factory.Create<int?>(this, SupplierChanged));
                    content.AddAttribute(4, "OnSupplierSelected", EventCallback.Factory.Create<bool>(this, PartnerIsSelected));
                    content.AddAttribute(5, "SupplierChosen", EventCallback.Factory.Create<SearchSuppliers.SupplierDTO>(this, SupplierChosen));
                    content.CloseComponent();
                }));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<GridItem>(3);
                builder.AddAttribute(4, "NameTemplate", RequiredLabel(TranslateTxt("Customer")));
                builder.AddAttribute(5, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<SearchCustomers>(0);
                    content.AddAttribute(1, "IsEditing", CheckEnableHeaderEdit());
                    content.AddAttribute(2, "CustomerChosen", EventCallback.Factory.Create<SearchCustomers.CustomerDTO>(this, CustomerChosen));
                    content.AddAttribute(3, "OnCustomerSelected", EventCallback.Factory.Create<bool>(this, PartnerIsSelected));
                    content.AddAttribute(4, "CustomerIdValue", Header.SupplierId);
                    // The customer id is written straight into Header.SupplierId with no extra
                    // handler, so any follow-up work for a customer change happens only through
                    // CustomerChosen and PartnerIsSelected.
                    content.AddAttribute(5, "CustomerIdValueChanged", EventCallback.Factory.Create<int?>(this, customerId => Header.SupplierId = customerId));
                    content.CloseComponent();
                }));
                builder.CloseComponent();
            }

            // PartnerCurrencies gets Header.SupplierId as PartnerId, so the currency choices
            // follow whichever supplier or customer was picked in the cell above. The chosen
            // currency comes back through ChangeInCurrency.
            AddNamedItem(builder, 6, TranslateTxt("Currency"), content =>
            {
                content.OpenComponent<PartnerCurrencies>(0);
                content.AddAttribute(1, "IsEditing", CheckEnableHeaderEdit());
                content.AddAttribute(2, "PartnerId", Header.SupplierId);
                content.AddAttribute(3, "CurrencyId", Header.CurrencyId);
                content.AddAttribute(4, "CurrencySelected", EventCallback.Factory.Create<Currencies>(this, ChangeInCurrency));
                content.CloseComponent();
            });

            // The three options share one radio group bound to Header.TaxType, and each option
            // passes its Value as a string ("1", "2" or "3"). Even sequence numbers hold the
            // buttons and odd ones hold the newline markup between them.
            AddNamedItem(builder, 7, TranslateTxt("Tax"), content =>
            {
                AddTaxTypeOption(content, 0, "1", TranslateTxt("Inclusive"));
                content.AddMarkupContent(1, "\n");
                AddTaxTypeOption(content, 2, "2", TranslateTxt("Exclusive"));
                content.AddMarkupContent(3, "\n");
                AddTaxTypeOption(content, 4, "3", TranslateTxt("None"));
            });

            AddNamedItem(builder, 8, TranslateTxt("Target Location"), content =>
            {
                // The location list is keyed by a short LocationId. Two handlers are wired to it:
                // ValueChanged calls DocumentLocationChange, and the nested DropDownListEvents
                // ValueChange calls changesInLocation. The field settings map
                // UserLocationAccessView.LocationName to the display text and LocationId to the
                // value.
                content.OpenComponent<SfDropDownList<short, UserLocationAccessView>>(0);
                content.AddAttribute(1, "Enabled", CheckEnableHeaderEdit());
                content.AddAttribute(2, "DataSource", UserLocations);
                content.AddAttribute(3, "Value", Header.TargetLocationId);
                content.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<short>(this, DocumentLocationChange));
                content.AddAttribute(5, "ChildContent", (RenderFragment)(settings =>
                {
                    settings.OpenComponent<DropDownListEvents<short, UserLocationAccessView>>(0);
                    settings.AddAttribute(1, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<short, UserLocationAccessView>>(this, changesInLocation));
                    settings.CloseComponent();
                    settings.AddMarkupContent(2, "\n");
                    settings.OpenComponent<DropDownListFieldSettings>(3);
                    settings.AddAttribute(4, "Text", "LocationName");
                    settings.AddAttribute(5, "Value", "LocationId");
                    settings.CloseComponent();
                }));
                content.CloseComponent();
            });

            AddNamedItem(builder, 9, TranslateTxt("Discount Type"), content =>
            {
                AddDiscountTypeOption(content, 0, "false", TranslateTxt("By Item"));
                content.AddMarkupContent(1, "\n");
                AddDiscountTypeOption(content, 2, "true", TranslateTxt("By Invoice"));
                // The percent box is rendered only when IsDiscountByInvoice is exactly true. Null
                // and false both hide it, so picking "By Invoice" makes the box appear on the next
                // render.
                if (Header.IsDiscountByInvoice == true)
                {
                    // The input is limited to 0–100 in steps of 5 with IsFloat false. ValueChange
                    // notifies HeaderDisAmountChange, while ValueChanged separately stores the
                    // number in Header.DiscountPercent.
                    content.OpenComponent<SfNumericTextBox<double?>>(3);
                    content.AddAttribute(4, "Enabled", CheckEnableHeaderEdit());
                    content.AddAttribute(5, "ValueChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, HeaderDisAmountChange));
                    content.AddAttribute(6, "Min", (double?)0);
                    content.AddAttribute(7, "Max", (double?)100);
                    content.AddAttribute(8, "Step", (double?)5);
                    content.AddAttribute(9, "Width", "60px");
                    content.AddAttribute(10, "IsFloat", false);
                    content.AddAttribute(11, "Value", Header.DiscountPercent);
                    content.AddAttribute(12, "ValueChanged", EventCallback.Factory.Create<double?>(this, percent => Header.DiscountPercent = percent));
                    content.AddAttribute(13, "ValueExpression", (Expression<Func<double?>>)(() => Header.DiscountPercent));
                    content.CloseComponent();
                }
            }, 3);

            AddNamedItem(builder, 10, TranslateTxt("Date"), content =>
            {
                content.OpenComponent<InvDatePicker<DateTime?>>(0);
                content.AddAttribute(1, "Enabled", CheckEnableHeaderEdit());
                content.AddAttribute(2, "Value", Header.DocumentDate);
                content.AddAttribute(3, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, DocumentDateChange));
                content.CloseComponent();
            });

            // Both layouts use the same SearchPurchaseRep picker. The purchase layout passes no
            // caller id, so the CallerId attribute is omitted, while the sales layout passes 1.
            if (!IsDeliveryNoteOrSaleReturn())
            {
                AddRepresentativeItem(builder, 11, TranslateTxt("Purchase Representative"), null);
            }
            else
            {
                AddRepresentativeItem(builder, 12, TranslateTxt("Sales Representative"), 1);
                AddNamedItem(builder, 13, TranslateTxt("Price List"), content =>
                {
                    content.OpenComponent<SfComboBox<int?, PriceListView>>(0);
                    content.AddAttribute(1, "DataSource", PriceLists);
                    content.AddAttribute(2, "Autofill", true);
                    content.AddAttribute(3, "AllowFiltering", true);
                    // Enabled is hard-coded to false, so users cannot change the price list here.
                    // The value only moves when Header.PriceGroupId is set elsewhere, and
                    // SetChoosenPriceList is attached to the combo's ValueChange event.
                    content.AddAttribute(4, "Enabled", false);
                    content.AddAttribute(5, "Value", Header.PriceGroupId);
                    content.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create<int?>(this, priceGroupId => Header.PriceGroupId = priceGroupId));
                    content.AddAttribute(7, "ValueExpression", (Expression<Func<int?>>)(() => Header.PriceGroupId));
                    content.AddAttribute(8, "ChildContent", (RenderFragment)(settings =>
                    {
                        settings.OpenComponent<ComboBoxFieldSettings>(0);
                        settings.AddAttribute(1, "Text", "PriceListName");
                        settings.AddAttribute(2, "Value", "Id");
                        settings.CloseComponent();
                        settings.AddMarkupContent(3, "\n");
                        settings.OpenComponent<ComboBoxEvents<int?, PriceListView>>(4);
                        settings.AddAttribute(5, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, PriceListView>>(this, SetChoosenPriceList));
                        settings.CloseComponent();
                    }));
                    content.CloseComponent();
                });
            }

            // The Partial cell is always emitted, and its visibility is left to the GridItem's
            // Visible flag from ShowPartialPO(). The checkbox is bound to
            // ReferencedPOHeader.IsPartial rather than Header, and it is enabled only when isNew
            // is false.
            builder.OpenComponent<GridItem>(14);
            builder.AddAttribute(15, "Name", TranslateTxt("Partial"));
            builder.AddAttribute(16, "Visible", ShowPartialPO());
            builder.AddAttribute(17, "NameTemplate", (RenderFragment)(template =>
            {
                template.AddContent(0, TranslateTxt("Partial"));
                template.AddMarkupContent(1, "\n");
                template.OpenComponent<SfCheckBox<bool?>>(2);
                template.AddAttribute(3, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, ChangeHappened));
                template.AddAttribute(4, "Enabled", !isNew);
                template.AddAttribute(5, "Checked", ReferencedPOHeader.IsPartial);
                template.AddAttribute(6, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, isPartial => ReferencedPOHeader.IsPartial = isPartial));
                template.AddAttribute(7, "CheckedExpression", (Expression<Func<bool?>>)(() => ReferencedPOHeader.IsPartial));
                template.CloseComponent();
            }));
            builder.CloseComponent();

            // These two cells exist only for DocumentTypeId 3.
            if (DocumentTypeId == 3)
            {
                builder.OpenComponent<GridItem>(18);
                builder.AddAttribute(19, "Column", (int?)3);
                builder.AddAttribute(20, "NameTemplate", (RenderFragment)(template =>
                {
                    template.AddContent(0, TranslateTxt("Supplier Products Only"));
                    template.AddMarkupContent(1, "\n");
                    template.OpenComponent<SfCheckBox<bool?>>(2);
                    // The checkbox is disabled as soon as Header.StockDetails holds at least one
                    // row, so the supplier-only filter can only be set before any lines are added.
                    template.AddAttribute(3, "Disabled", Header.StockDetails.Count > 0);
                    template.AddAttribute(4, "Checked", Header.SupplierProductsOnly);
                    template.AddAttribute(5, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, supplierOnly => Header.SupplierProductsOnly = supplierOnly));
                    template.AddAttribute(6, "CheckedExpression", (Expression<Func<bool?>>)(() => Header.SupplierProductsOnly));
                    template.CloseComponent();
                }));
                builder.CloseComponent();

                AddNamedItem(builder, 21, TranslateTxt("Invoice Number"), content =>
                {
                    content.OpenComponent<SfTextBox>(0);
                    content.AddAttribute(1, "Value", Header.PartnerDocumentRefNumber);
                    content.AddAttribute(2, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, ChangeHappened));
                    // The entered text is trimmed before it is stored, so " INV-7 " is saved as
                    // "INV-7". ChangeHappened is also notified through OnChange.
                    content.AddAttribute(3, "ValueChanged", EventCallback.Factory.Create<string>(this, (string e) =>
                    {
                        e = e.Trim();
                        Header.PartnerDocumentRefNumber = e;
                    }));
                    content.AddAttribute(4, "Enabled", CheckEnableHeaderEdit());
                    content.CloseComponent();
                });
            }

            AddNamedItem(builder, 22, TranslateTxt("Price Retrieve Method"), content =>
            {
                content.OpenComponent<PriceRetrieveMethodDropDown>(0);
                // The dropdown is enabled only when isNew, DisablePriceRetrieveMethod and
                // CheckEnableHeaderEdit() are all true. On an existing document it is always
                // read-only.
                content.AddAttribute(1, "Enabled", isNew && DisablePriceRetrieveMethod && CheckEnableHeaderEdit());
                content.AddAttribute(2, "AllPriceRetrieveMethodList", AllPriceRetrieveMethodList);
                content.AddAttribute(3, "PODictionary", PODictionary);
                content.AddAttribute(4, "PriceRetrieveMethodId", Header.PriceRetrieveMethodId);
                content.AddAttribute(5, "PriceRetrieveMethodIdChanged", EventCallback.Factory.Create<byte?>(this, methodId => Header.PriceRetrieveMethodId = methodId));
                content.CloseComponent();
            }, 3);

            // A multiline remarks box with the element id "Remarks". Each change both updates
            // Header.Remarks through ValueChanged and notifies ChangeHappened through OnChange.
            AddNamedItem(builder, 23, TranslateTxt("Description"), content =>
            {
                content.OpenComponent<SfTextBox>(0);
                content.AddAttribute(1, "Multiline", true);
                content.AddAttribute(2, "ID", "Remarks");
                content.AddAttribute(3, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, ChangeHappened));
                content.AddAttribute(4, "Enabled", CheckEnableHeaderEdit());
                content.AddAttribute(5, "Value", Header.Remarks);
                content.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create<string>(this, remarks => Header.Remarks = remarks));
                content.AddAttribute(7, "ValueExpression", (Expression<Func<string>>)(() => Header.Remarks));
                content.CloseComponent();
            });
        }

        /// <summary>
        /// Returns a label fragment made of a flex div containing the text followed by a red
        /// asterisk. Because it is static, the fragment captures only the given text and no
        /// component state.
        /// </summary>
        private static RenderFragment RequiredLabel(string text) => label =>
        {
            label.OpenElement(0, "div");
            label.AddAttribute(1, "class", "d-flex align-content-center gap-3");
            label.AddContent(2, text);
            label.AddMarkupContent(3, "\n");
            label.AddMarkupContent(4, "<div style=\"color: #f30000;\">\n    *\n</div>");
            label.CloseElement();
        };

        /// <summary>
        /// OpenRegion(sequence) gives the GridItem its own sequence space, so its inner numbers 0–3
        /// cannot collide with the caller's numbers. When column is null, sequence 2 is simply
        /// skipped, which is allowed because sequence numbers only have to increase.
        /// </summary>
        private static void AddNamedItem(RenderTreeBuilder builder, int sequence, string name, RenderFragment content, int? column = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<GridItem>(0);
            builder.AddAttribute(1, "Name", name);
            if (column.HasValue)
            {
                builder.AddAttribute(2, "Column", column);
            }
            builder.AddAttribute(3, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Each tax option gets its own region at the caller's sequence number. All options share
        /// the Name "TaxTypeId" and are bound to Header.TaxType, so they behave as one group, and
        /// each selection also triggers TaxTypeChoose. Disabled is the inverse of
        /// CheckEnableHeaderEdit().
        /// </summary>
        private void AddTaxTypeOption(RenderTreeBuilder builder, int sequence, string value, string label)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfRadioButton<byte?>>(0);
            builder.AddAttribute(1, "Disabled", !CheckEnableHeaderEdit());
            builder.AddAttribute(2, "Name", "TaxTypeId");
            builder.AddAttribute(3, "Value", value);
            builder.AddAttribute(4, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeArgs<byte?>>(this, TaxTypeChoose));
            builder.AddAttribute(5, "Label", label);
            builder.AddAttribute(6, "Checked", Header.TaxType);
            builder.AddAttribute(7, "CheckedChanged", EventCallback.Factory.Create<byte?>(this, taxType => Header.TaxType = taxType));
            builder.AddAttribute(8, "CheckedExpression", (Expression<Func<byte?>>)(() => Header.TaxType));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// This follows the same pattern as AddTaxTypeOption, but for the "DiscountType" group
        /// bound to Header.IsDiscountByInvoice. The option values are the strings "false" and
        /// "true", and DiscountTypeChanged receives each change.
        /// </summary>
        private void AddDiscountTypeOption(RenderTreeBuilder builder, int sequence, string value, string label)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfRadioButton<bool?>>(0);
            builder.AddAttribute(1, "Disabled", !CheckEnableHeaderEdit());
            builder.AddAttribute(2, "Name", "DiscountType");
            builder.AddAttribute(3, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeArgs<bool?>>(this, DiscountTypeChanged));
            builder.AddAttribute(4, "Value", value);
            builder.AddAttribute(5, "Label", label);
            builder.AddAttribute(6, "Checked", Header.IsDiscountByInvoice);
            builder.AddAttribute(7, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, byInvoice => Header.IsDiscountByInvoice = byInvoice));
            builder.AddAttribute(8, "CheckedExpression", (Expression<Func<bool?>>)(() => Header.IsDiscountByInvoice));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Wraps a SearchPurchaseRep picker in a named cell. The picker is bound to
        /// Header.RepresentiveId, EmployeeChosen receives the chosen employee, and selection events
        /// go to ChangeHappened rather than PartnerIsSelected.
        /// </summary>
        private void AddRepresentativeItem(RenderTreeBuilder builder, int sequence, string name, int? callerId)
        {
            AddNamedItem(builder, sequence, name, content =>
            {
                content.OpenComponent<SearchPurchaseRep>(0);
                // CallerId is added only when a value is given. With null, the picker keeps its
                // own default for that parameter.
                if (callerId.HasValue)
                {
                    content.AddAttribute(1, "CallerId", callerId);
                }
                content.AddAttribute(2, "IsEditing", CheckEnableHeaderEdit());
                content.AddAttribute(3, "EmployeeChosen", EventCallback.Factory.Create<EmployeeViewModel>(this, EmployeeChosen));
                content.AddAttribute(4, "OnEmployeeSelected", EventCallback.Factory.Create<bool>(this, ChangeHappened));
                content.AddAttribute(5, "EmployeeIdValue", Header.RepresentiveId);
                content.AddAttribute(6, "EmployeeIdValueChanged", EventCallback.Factory.Create<int?>(this, id => Header.RepresentiveId = id));
                content.CloseComponent();
            });
        }
    }
}
