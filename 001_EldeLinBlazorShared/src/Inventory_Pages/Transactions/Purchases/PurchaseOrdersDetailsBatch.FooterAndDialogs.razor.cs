/*
 * Builds the footer of a purchase order batch details page by hand with RenderTreeBuilder: a block
 * of totals rows, a block of terms, and a dialog whose grid lists Header.PurchaseOrderPivots.
 * RenderFooterTotals and RenderFooterTerms output nothing unless CheckShowFooter returns true, and
 * both read their values from Header when the child content runs. Most amounts are formatted with
 * NumberFormatString and labelled with ChoosenCurrency; the maximum and net amounts use
 * UserCurrencyFormat and UserCurrency instead. RenderFooterTotals calls
 * SetDiscountPercentageFromAmount during rendering, so that state is recomputed on every render.
 * The remaining small methods cast the objects they receive into component reference fields, set
 * ShowPivot, or forward the pending supplier to ChangeSupplier.
 */
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.JSInterop;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;
using Syncfusion.Blazor.Notifications;
using System.Data;
using System.Text.Json;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts;
using EldeLin.Blazor.Shared.Components.CommonUI;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;

public partial class PurchaseOrdersDetailsBatch : PurchaseOrdersDetailsBatchBase
{
    /// <summary>
    /// Emits the totals as a fixed sequence of TableItem rows. Each row has a translated Label and
    /// a ChildContent fragment that writes the formatted amount and then the currency name in two
    /// spans. Most rows are always added and hidden through their Visible attribute. The discount
    /// rows are added only when their conditions hold.
    /// </summary>
    private void RenderFooterTotals(RenderTreeBuilder builder)
    {
        if (CheckShowFooter())
        {
            // Blazor diffs the render tree by these hard-coded sequence numbers. They must stay
            // unique and in increasing source order. Reusing one across the conditional branches
            // below would make the diff match the wrong frames.
            builder.OpenComponent<TableItem>(988);
            builder.AddAttribute(989, "Label", TranslateTxt("Total"));
            // Total and Tax are hidden for a services-only document because their values come from
            // product lines. The Services rows further down cover that case.
            builder.AddAttribute(990, "Visible", !ServicesOnly);
            builder.AddAttribute(991, "ChildContent", (RenderFragment)(itemBuilder =>
            {
                // The string is formatted inside the fragment, so Header.SubTotal is read when
                // TableItem renders its child content, not when this method builds the attribute.
                string subTotal = string.Format(NumberFormatString, Header.SubTotal);
                itemBuilder.OpenElement(992, "span");
                itemBuilder.AddContent(993, subTotal);
                itemBuilder.CloseElement();
                // This whitespace markup reproduces the spacing between the amount span and the
                // currency span.
                itemBuilder.AddMarkupContent(994, "\n\t\t\t\t\t\t\t\t");
                itemBuilder.OpenElement(995, "span");
                itemBuilder.AddContent(996, ChoosenCurrency.CurrencyFullName);
                itemBuilder.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<TableItem>(997);
            builder.AddAttribute(998, "Label", TranslateTxt("Tax"));
            builder.AddAttribute(999, "Visible", !ServicesOnly);
            builder.AddAttribute(1000, "ChildContent", (RenderFragment)(itemBuilder =>
            {
                string taxAmount = string.Format(NumberFormatString, Header.ProductsTaxAmount);
                itemBuilder.OpenElement(1001, "span");
                itemBuilder.AddContent(1002, taxAmount);
                itemBuilder.CloseElement();
                itemBuilder.AddMarkupContent(1003, "\n\t\t\t\t\t\t\t\t");
                itemBuilder.OpenElement(1004, "span");
                itemBuilder.AddContent(1005, ChoosenCurrency.CurrencyFullName);
                itemBuilder.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<TableItem>(1006);
            builder.AddAttribute(1007, "Label", TranslateTxt("FxNet Inc. Tax"));
            // The FX row appears only when the chosen currency differs from the user's currency,
            // compared by Id, and the document is not services-only. For example, chosen Id 2 with
            // user Id 1 shows it, and equal Ids hide it.
            builder.AddAttribute(1008, "Visible", ChoosenCurrency.Id != UserCurrency.Id && !ServicesOnly);
            builder.AddAttribute(1009, "ChildContent", (RenderFragment)(itemBuilder =>
            {
                string fxTotal = string.Format(NumberFormatString, Header.FxTotalAmount);
                itemBuilder.OpenElement(1010, "span");
                itemBuilder.AddContent(1011, fxTotal);
                itemBuilder.CloseElement();
                itemBuilder.AddMarkupContent(1012, "\n\t\t\t\t\t\t\t\t\t");
                itemBuilder.OpenElement(1013, "span");
                itemBuilder.AddContent(1014, ChoosenCurrency.CurrencyFullName);
                itemBuilder.CloseElement();
            }));
            builder.CloseComponent();

            // && binds tighter than ||, so this means ServicesOnly || (list not null && list has
            // items). With ServicesOnly false and a null list the result is false, and Any is
            // never called.
            bool hasServices = ServicesOnly || Header.DocumentServiceDetails != null && Header.DocumentServiceDetails.Any();

            builder.OpenComponent<TableItem>(1015);
            builder.AddAttribute(1016, "Label", TranslateTxt("Services"));
            builder.AddAttribute(1017, "Visible", hasServices);
            builder.AddAttribute(1018, "ChildContent", (RenderFragment)(itemBuilder =>
            {
                string serviceNet = string.Format(NumberFormatString, Header.ServiceNetSum);
                itemBuilder.OpenElement(1019, "span");
                itemBuilder.AddContent(1020, serviceNet);
                itemBuilder.CloseElement();
                itemBuilder.AddMarkupContent(1021, "\n\t\t\t\t\t\t\t\t");
                itemBuilder.OpenElement(1022, "span");
                itemBuilder.AddContent(1023, ChoosenCurrency.CurrencyFullName);
                itemBuilder.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<TableItem>(1024);
            builder.AddAttribute(1025, "Label", TranslateTxt("Services Tax"));
            builder.AddAttribute(1026, "Visible", hasServices);
            builder.AddAttribute(1027, "ChildContent", (RenderFragment)(itemBuilder =>
            {
                string serviceTax = string.Format(NumberFormatString, Header.ServiceTax);
                itemBuilder.OpenElement(1028, "span");
                itemBuilder.AddContent(1029, serviceTax);
                itemBuilder.CloseElement();
                itemBuilder.AddMarkupContent(1030, "\n\t\t\t\t\t\t\t\t");
                itemBuilder.OpenElement(1031, "span");
                itemBuilder.AddContent(1032, ChoosenCurrency.CurrencyFullName);
                itemBuilder.CloseElement();
            }));
            builder.CloseComponent();

            // Unlike the rows above, this row has no Visible attribute. It is left out of the tree
            // entirely unless IsDiscountByInvoice is not false and DiscountAmount is nonzero, so a
            // zero discount shows no row at all.
            if (Header.IsDiscountByInvoice != false && Header.DiscountAmount != 0)
            {
                builder.OpenComponent<TableItem>(1033);
                builder.AddAttribute(1034, "Label", TranslateTxt("Discount"));
                builder.AddAttribute(1035, "ChildContent", (RenderFragment)(itemBuilder =>
                {
                    string discount = string.Format(NumberFormatString, Header.DiscountAmount);
                    itemBuilder.OpenElement(1036, "span");
                    itemBuilder.AddContent(1037, discount);
                    itemBuilder.CloseElement();
                    itemBuilder.AddMarkupContent(1038, "\n\t\t\t\t\t\t\t\t\t");
                    itemBuilder.OpenElement(1039, "span");
                    itemBuilder.AddContent(1040, ChoosenCurrency.CurrencyFullName);
                    itemBuilder.CloseElement();
                }));
                builder.CloseComponent();
            }

            // The call refreshes DiscountPercentageFromAmount before the next line reads it.
            // Without it, the percentage shown and the > 0 test would use whatever value the
            // previous call left behind.
            SetDiscountPercentageFromAmount();
            // The text is formatted once here, outside the fragment, so the indicator shows the
            // value computed during this render.
            string discountPercentage = string.Format(NumberFormatString, DiscountPercentageFromAmount);
            // Only a positive percentage adds the row. A zero or negative value adds nothing.
            if (DiscountPercentageFromAmount > 0)
            {
                builder.OpenComponent<TableItem>(1041);
                builder.AddAttribute(1042, "Label", TranslateTxt("Discount") + " % ");
                builder.AddAttribute(1043, "ChildContent", (RenderFragment)(itemBuilder =>
                {
                    itemBuilder.OpenComponent<InvalidDataIndicator>(1044);
                    // The indicator marks the percentage invalid whenever ValidDiscountPercentage
                    // returns false.
                    itemBuilder.AddAttribute(1045, "Invalid", !ValidDiscountPercentage());
                    itemBuilder.AddAttribute(1046, "ChildContent", (RenderFragment)(indicatorBuilder =>
                    {
                        indicatorBuilder.AddContent(1047, discountPercentage);
                    }));
                    itemBuilder.CloseComponent();
                    // For sale quotations and orders that have a price list, the limit from
                    // ChoosenPriceList.DiscountPercentage is appended in parentheses after the
                    // percentage. The ?? 0 gives 0 when that value is null.
                    if (IsSaleQuotationOrSaleOrder() && ChoosenPriceList != null)
                    {
                        double maxDiscount = ChoosenPriceList?.DiscountPercentage ?? 0;
                        string maxDiscountText = string.Format(NumberFormatString, maxDiscount);
                        itemBuilder.OpenElement(1048, "span");
                        itemBuilder.AddContent(1049, " (");
                        itemBuilder.AddContent(1050, TranslateTxt("Maximum Discount %"));
                        itemBuilder.AddContent(1051, maxDiscountText);
                        itemBuilder.AddContent(1052, ")");
                        itemBuilder.CloseElement();
                    }
                }));
                builder.CloseComponent();
            }

            builder.OpenComponent<TableItem>(1053);
            builder.AddAttribute(1054, "Label", TranslateTxt("Maximum Amount"));
            // The row shows only when MaximumAllowedAmount has a value. It is formatted with
            // UserCurrencyFormat and labelled with UserCurrency, not ChoosenCurrency.
            builder.AddAttribute(1055, "Visible", MaximumAllowedAmount.HasValue);
            builder.AddAttribute(1056, "ChildContent", (RenderFragment)(itemBuilder =>
            {
                string maximumAmount = string.Format(UserCurrencyFormat, MaximumAllowedAmount);
                itemBuilder.OpenComponent<InvalidDataIndicator>(1057);
                // MaximumAllowedAmount is nullable, so this lifted comparison is false when it is
                // null, and the indicator is then not flagged.
                itemBuilder.AddAttribute(1058, "Invalid", Header.TotalAmount > MaximumAllowedAmount);
                itemBuilder.AddAttribute(1059, "ChildContent", (RenderFragment)(indicatorBuilder =>
                {
                    indicatorBuilder.AddContent(1060, maximumAmount);
                }));
                itemBuilder.CloseComponent();
                itemBuilder.AddMarkupContent(1061, "\n\t\t\t\t\t\t\t\t");
                itemBuilder.OpenElement(1062, "span");
                itemBuilder.AddContent(1063, UserCurrency.CurrencyFullName);
                itemBuilder.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(1064, "\n\t\t\t\t\t");

            builder.OpenComponent<TableItem>(1065);
            builder.AddAttribute(1066, "Label", TranslateTxt("Net Inc. Tax"));
            builder.AddAttribute(1067, "ChildContent", (RenderFragment)(itemBuilder =>
            {
                // Only the service amount is multiplied by CurrencyRate, which is cast to double
                // for the arithmetic, while TotalAmount is added as it is. The sum is then
                // labelled with UserCurrency. For example, TotalAmount 100, ServiceNetAmount 10
                // and CurrencyRate 1.5 give 115.
                double? netAmount = Header.TotalAmount + Header.ServiceNetAmount * (double)CurrencyRate;
                string netText = string.Format(UserCurrencyFormat, netAmount);
                itemBuilder.OpenComponent<InvalidDataIndicator>(1068);
                // The net row is flagged by the same test as the Maximum Amount row: TotalAmount
                // against MaximumAllowedAmount. The scaled service amount added above is not part
                // of that check.
                itemBuilder.AddAttribute(1069, "Invalid", Header.TotalAmount > MaximumAllowedAmount);
                itemBuilder.AddAttribute(1070, "ChildContent", (RenderFragment)(indicatorBuilder =>
                {
                    indicatorBuilder.AddContent(1071, netText);
                }));
                itemBuilder.CloseComponent();
                itemBuilder.AddMarkupContent(1072, "\n\t\t\t\t\t\t\t\t");
                itemBuilder.OpenElement(1073, "span");
                itemBuilder.AddContent(1074, UserCurrency.CurrencyFullName);
                itemBuilder.CloseElement();
            }));
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Writes three div blocks in a fixed order: payment terms, additional terms and the voucher
    /// link. The first and third divs are emitted even when their GridItem is skipped, so the
    /// surrounding layout keeps its slots.
    /// </summary>
    private void RenderFooterTerms(RenderTreeBuilder builder)
    {
        if (CheckShowFooter())
        {
            builder.OpenElement(1076, "div");
            // A null PaymentTerms list skips the GridItem, but an empty list still renders one
            // with an empty span.
            if (Header.PaymentTerms != null)
            {
                builder.OpenComponent<GridItem>(1077);
                builder.AddAttribute(1078, "SpanAll", true);
                builder.AddAttribute(1079, "Name", TranslateTxt("Payment Terms"));
                builder.AddAttribute(1080, "ChildContent", (RenderFragment)(itemBuilder =>
                {
                    // Descriptions are joined with a bare comma and no space. For example, two
                    // terms A and B show as "A,B".
                    string paymentTerms = string.Join(',', Header.PaymentTerms.Select(x => x.PaymentTermDescription));
                    itemBuilder.OpenElement(1081, "div");
                    itemBuilder.OpenElement(1082, "span");
                    itemBuilder.AddContent(1083, paymentTerms);
                    itemBuilder.CloseElement();
                    itemBuilder.CloseElement();
                }));
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.AddMarkupContent(1084, "\n\t\t\t\t\t");

            builder.OpenElement(1085, "div");
            builder.OpenComponent<GridItem>(1086);
            builder.AddAttribute(1087, "SpanAll", true);
            builder.AddAttribute(1088, "Name", TranslateTxt("Additional Terms"));
            builder.AddAttribute(1089, "ChildContent", (RenderFragment)(itemBuilder =>
            {
                itemBuilder.OpenComponent<MdTextBox>(1090);
                // Additional terms stay editable only while the document is not approved. Their
                // length is capped at MaxTermsLength.
                itemBuilder.AddAttribute(1091, "Enabled", !IsApproved);
                itemBuilder.AddAttribute(1092, "Multiline", true);
                itemBuilder.AddAttribute(1093, "MaxLength", MaxTermsLength);
                // Both callbacks are created with this as the receiver, so the component
                // re-renders after each one runs. OnChange calls ChangeInPOTerms, while
                // ValueChanged writes the new text into Header.DocumentTerms.
                itemBuilder.AddAttribute(1094, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, ChangeInPOTerms));
                itemBuilder.AddAttribute(1095, "Value", Header.DocumentTerms);
                itemBuilder.AddAttribute(1096, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Header.DocumentTerms = value));
                itemBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(1097, "\n\t\t\t\t\t");

            builder.OpenElement(1098, "div");
            // The voucher link is rendered only when VoucherRefId has a value. The href is built
            // from the Id and the visible text is VoucherRefCode.
            if (Header.VoucherRefId.HasValue)
            {
                builder.OpenComponent<GridItem>(1099);
                builder.AddAttribute(1100, "SpanAll", true);
                builder.AddAttribute(1101, "Name", TranslateTxt("Voucher Reference Number"));
                builder.AddAttribute(1102, "ChildContent", (RenderFragment)(itemBuilder =>
                {
                    itemBuilder.OpenElement(1103, "a");
                    itemBuilder.AddAttribute(1104, "href", $"/BillEntries/{Header.VoucherRefId}");
                    itemBuilder.AddContent(1105, Header.VoucherRefCode);
                    itemBuilder.CloseElement();
                }));
                builder.CloseComponent();
            }
            builder.CloseElement();
        }
    }

    /// <summary>
    /// A plain setter for ShowPivot that can be passed where a bool callback is expected.
    /// </summary>
    private void SetShowPivot(bool value)
    {
        ShowPivot = value;
    }

    /// <summary>
    /// Fills a DialogTemplates component. Its Header is the translated "Prev GRNs" text, and its
    /// Content is a read-only SfGrid over Header.PurchaseOrderPivots with four columns and summed
    /// footers for Amount and ReceivedQty.
    /// </summary>
    private void RenderPivotDialogTemplates(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DialogTemplates>(1116);
        builder.AddAttribute(1117, "Header", (RenderFragment)(headerBuilder =>
        {
            headerBuilder.AddContent(1118, TranslateTxt("Prev GRNs"));
        }));
        builder.AddAttribute(1119, "Content", (RenderFragment)(contentBuilder =>
        {
            contentBuilder.OpenComponent<SfGrid<PurchaseOrderPivotView>>(1120);
            contentBuilder.AddAttribute(1121, "DataSource", Header.PurchaseOrderPivots);
            // The grid is given the fixed element ID POPivot.
            contentBuilder.AddAttribute(1122, "ID", "POPivot");
            contentBuilder.AddAttribute(1123, "AllowGrouping", true);
            contentBuilder.AddAttribute(1124, "ChildContent", (RenderFragment)(gridBuilder =>
            {
                gridBuilder.OpenComponent<GridEditSettings>(1125);
                // Editing is turned off, so the grid only displays the pivot rows.
                gridBuilder.AddAttribute(1126, "AllowEditing", false);
                gridBuilder.CloseComponent();
                gridBuilder.AddMarkupContent(1127, "\n\t\t\t\t");

                gridBuilder.OpenComponent<GridColumns>(1128);
                gridBuilder.AddAttribute(1129, "ChildContent", (RenderFragment)(columnsBuilder =>
                {
                    columnsBuilder.OpenComponent<MdGridColumn>(1130);
                    columnsBuilder.AddAttribute(1131, "Field", "GrnRefNo");
                    columnsBuilder.AddAttribute(1132, "HeaderText", TranslateTxt("Ref"));
                    columnsBuilder.CloseComponent();
                    columnsBuilder.AddMarkupContent(1133, "\n\t\t\t\t\t");
                    columnsBuilder.OpenComponent<MdGridColumn>(1134);
                    columnsBuilder.AddAttribute(1135, "Field", "ProductName");
                    columnsBuilder.AddAttribute(1136, "HeaderText", TranslateTxt("Product Name"));
                    columnsBuilder.CloseComponent();
                    columnsBuilder.AddMarkupContent(1137, "\n\t\t\t\t\t");
                    columnsBuilder.OpenComponent<MdGridColumn>(1138);
                    columnsBuilder.AddAttribute(1139, "Field", "ReceivedQty");
                    // Grouping is on at grid level, but Qty and Total are excluded, so users can
                    // group only by Ref and Product Name.
                    columnsBuilder.AddAttribute(1140, "AllowGrouping", false);
                    columnsBuilder.AddAttribute(1141, "HeaderText", TranslateTxt("Qty"));
                    columnsBuilder.CloseComponent();
                    columnsBuilder.AddMarkupContent(1142, "\n\t\t\t\t\t");
                    columnsBuilder.OpenComponent<MdGridColumn>(1143);
                    columnsBuilder.AddAttribute(1144, "Field", "Amount");
                    columnsBuilder.AddAttribute(1145, "AllowGrouping", false);
                    columnsBuilder.AddAttribute(1146, "HeaderText", TranslateTxt("Total"));
                    columnsBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();
                gridBuilder.AddMarkupContent(1147, "\n\t\t\t\t");

                gridBuilder.OpenComponent<GridAggregates>(1148);
                gridBuilder.AddAttribute(1149, "ChildContent", (RenderFragment)(aggregatesBuilder =>
                {
                    aggregatesBuilder.OpenComponent<GridAggregate>(1150);
                    aggregatesBuilder.AddAttribute(1151, "ChildContent", (RenderFragment)(aggregateBuilder =>
                    {
                        aggregateBuilder.OpenComponent<GridAggregateColumns>(1152);
                        aggregateBuilder.AddAttribute(1153, "ChildContent", (RenderFragment)(aggregateColumnsBuilder =>
                        {
                            aggregateColumnsBuilder.OpenComponent<GridAggregateColumn>(1154);
                            aggregateColumnsBuilder.AddAttribute(1155, "Field", "Amount");
                            aggregateColumnsBuilder.AddAttribute(1156, "Type", AggregateType.Sum);
                            // The footer template receives the aggregate context as object and
                            // casts it to AggregateTemplateContext to read Sum. It then converts
                            // Sum to decimal before formatting it with NumberFormatString.
                            aggregateColumnsBuilder.AddAttribute(1157, "FooterTemplate", (RenderFragment<object>)(context => footerBuilder =>
                            {
                                decimal sum = Convert.ToDecimal((context as AggregateTemplateContext).Sum);
                                string sumText = string.Format(NumberFormatString, sum);
                                footerBuilder.OpenElement(1158, "div");
                                footerBuilder.OpenElement(1159, "span");
                                footerBuilder.AddContent(1160, sumText);
                                footerBuilder.CloseElement();
                                footerBuilder.CloseElement();
                            }));
                            aggregateColumnsBuilder.CloseComponent();
                            aggregateColumnsBuilder.AddMarkupContent(1161, "\n\t\t\t\t\t\t\t");
                            aggregateColumnsBuilder.OpenComponent<GridAggregateColumn>(1162);
                            aggregateColumnsBuilder.AddAttribute(1163, "Field", "ReceivedQty");
                            aggregateColumnsBuilder.AddAttribute(1164, "Type", AggregateType.Sum);
                            // Same footer as the Amount column, applied to the summed ReceivedQty.
                            // Quantities are therefore shown with the same number format as money
                            // amounts.
                            aggregateColumnsBuilder.AddAttribute(1165, "FooterTemplate", (RenderFragment<object>)(context => footerBuilder =>
                            {
                                decimal sum = Convert.ToDecimal((context as AggregateTemplateContext).Sum);
                                string sumText = string.Format(NumberFormatString, sum);
                                footerBuilder.OpenElement(1166, "div");
                                footerBuilder.OpenElement(1167, "span");
                                footerBuilder.AddContent(1168, sumText);
                                footerBuilder.CloseElement();
                                footerBuilder.CloseElement();
                            }));
                            aggregateColumnsBuilder.CloseComponent();
                        }));
                        aggregateBuilder.CloseComponent();
                    }));
                    aggregatesBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();
            }));
            contentBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Stores a component reference received as object. The direct cast throws InvalidCastException
    /// if an instance of another type is passed.
    /// </summary>
    private void SetSearchModalRef(object value)
    {
        SearchModal = (SearchProductComponent)value;
    }

    private void SetAddProductReferenceRef(object value)
    {
        AddProductReferenceComp = (AddProductReference)value;
    }

    /// <summary>
    /// Uses NewSupplierId, so that field must be set before this runs. Both values are forwarded
    /// unchanged to ChangeSupplier.
    /// </summary>
    private async Task ConfirmSupplierChange()
    {
        await ChangeSupplier(NewSupplierId, 2);
    }

    /// <summary>
    /// Same cast-and-store pattern, here for the multiple product reference component.
    /// </summary>
    private void SetAddMultipleProductReferenceRef(object value)
    {
        AddMultipleProductReferenceComp = (AddMultipleProductReference)value;
    }

    /// <summary>
    /// Keeps the CreateProductDialog instance in CreateProductDialogRef.
    /// </summary>
    private void SetCreateProductDialogRef(object value)
    {
        CreateProductDialogRef = (CreateProductDialog)value;
    }

    /// <summary>
    /// Keeps the TransactionDetailsModal instance. The this qualifier is needed because the
    /// property has the same name as its type.
    /// </summary>
    private void SetTransactionDetailsModalRef(object value)
    {
        this.TransactionDetailsModal = (TransactionDetailsModal)value;
    }
}
