/*
 * Shows a voucher's line items in a paged, resizable Syncfusion grid whose rows are loaded through
 * a custom data adaptor. The adaptor's route is built from the voucher Id, and IsStock picks the
 * stock-details or document-details endpoint. Column headers come from LangDictionary, money
 * amounts are rounded to the voucher's DecimalPlaces and followed by its CurrencyName, and the tax
 * column shows only when the voucher applies tax. Footer aggregates sum the tax and total columns.
 * The rendered grid's reference is captured so that each later parameter set can ask that grid to
 * refresh.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.Accounting;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.AccountingPages.Components;

public class VoucherStockGrid : ComponentBase
{

    /// <summary>
    /// Supplies the Id for the data route and the DecimalPlaces, CurrencyName and TaxApplicable
    /// values used by the columns; a new empty header is used when no value is passed.
    /// </summary>
    [Parameter]
    public BillHeader voucherHeader { get; set; } = new();

    [Parameter]
    public Dictionary<string, string> LangDictionary { get; set; }
    /// <summary>
    /// True routes the adaptor to StockDetails and false routes it to DocumentDetails.
    /// </summary>
    [Parameter]
    public bool IsStock { get; set; }

    /// <summary>
    /// Assigned by the reference capture at the end of BuildRenderTree, and null until the grid has
    /// rendered once.
    /// </summary>
    public SfGrid<VoucherStockDetailView> SfGrid { get; set; }

    [Inject]
    public LanguageHelper _languageHelper { get; set; }



    /// <summary>
    /// On the first parameter set no grid exists yet and it loads when it first renders; later
    /// sets, such as a change of voucherHeader, call Refresh on the existing grid.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        if (SfGrid is not null)
            await SfGrid.Refresh();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed literals, one per source position, so the renderer's diff can
        // match frames between renders; the nested fragments continue the same numbering.
        builder.OpenComponent<SfGrid<VoucherStockDetailView>>(0);
        builder.AddAttribute(1, "AllowResizing", true);
        builder.AddAttribute(2, "AllowPaging", true);
        builder.AddAttribute(3, "EnableRtl", _languageHelper.IsRTL);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<GridPageSettings>(5);
            grid.AddAttribute(6, "PageSize", 10);
            grid.CloseComponent();

            grid.OpenComponent<SfDataManager>(7);
            // CustomAdaptor makes the SfDataManager hand its data reads to the adaptor component
            // nested inside it.
            grid.AddAttribute(8, "Adaptor", Adaptors.CustomAdaptor);
            grid.AddAttribute(9, "ChildContent", (RenderFragment)(manager =>
            {
                manager.OpenComponent<CustomAdapterV2<VoucherStockDetailView>>(10);
                // For voucher Id 25 this gives api/AdvancedVoucher/25/StockDetails when IsStock is
                // true, and api/AdvancedVoucher/25/DocumentDetails otherwise.
                manager.AddAttribute(11, "URl", $"api/AdvancedVoucher/{voucherHeader.Id}/{(IsStock ? "StockDetails" : "DocumentDetails")}");
                manager.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<GridColumns>(12);
            grid.AddAttribute(13, "ChildContent", (RenderFragment)(columns =>
            {
                columns.OpenComponent<GridColumn>(14);
                columns.AddAttribute(15, "Width", "15%");
                columns.AddAttribute(16, "Field", "ProductId");
                // Header texts are looked up by fixed English keys such as "Product", "Quantity"
                // and "Tax Amount", so LangDictionary needs these exact spellings to localize
                // them.
                columns.AddAttribute(17, "HeaderText", DictionaryExtension.GetValueOrDefault(LangDictionary, "Product"));
                // The Product column is bound to ProductId for the grid's field handling, but its
                // template displays ProductName; each template receives the row as object and
                // casts it back to VoucherStockDetailView.
                columns.AddAttribute(18, "Template", (RenderFragment<object>)(context => span =>
                {
                    var detail = context as VoucherStockDetailView;
                    span.OpenElement(19, "span");
                    span.AddContent(20, detail.ProductName);
                    span.CloseElement();
                }));
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(21);
                columns.AddAttribute(22, "Width", "11%");
                // Qty and UnitOfMeasureName have no template, so the grid shows their values as
                // given, without rounding or a currency name.
                columns.AddAttribute(23, "Field", "Qty");
                columns.AddAttribute(24, "HeaderText", DictionaryExtension.GetValueOrDefault(LangDictionary, "Quantity"));
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(25);
                columns.AddAttribute(26, "Width", "11%");
                columns.AddAttribute(27, "Field", "UnitOfMeasureName");
                columns.AddAttribute(28, "HeaderText", DictionaryExtension.GetValueOrDefault(LangDictionary, "UOM"));
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(29);
                columns.AddAttribute(30, "Width", "11%");
                columns.AddAttribute(31, "Field", "ActualPriceOfUnit");
                columns.AddAttribute(32, "HeaderText", DictionaryExtension.GetValueOrDefault(LangDictionary, "Price"));
                columns.AddAttribute(33, "Template", (RenderFragment<object>)(context => span =>
                {
                    var detail = context as VoucherStockDetailView;
                    span.OpenElement(34, "span");
                    // Math.Round rounds midpoints to even, so with DecimalPlaces 2 an amount of
                    // 0.125 shows as 0.12 and 0.375 as 0.38; a negative DecimalPlaces throws
                    // ArgumentOutOfRangeException.
                    span.AddContent(35, Math.Round(detail.ActualPriceOfUnit, voucherHeader.DecimalPlaces));
                    span.AddContent(36, " ");
                    span.AddContent(37, voucherHeader.CurrencyName);
                    span.CloseElement();
                }));
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(38);
                columns.AddAttribute(39, "Width", "11%");
                columns.AddAttribute(40, "Field", "DiscountAmount");
                columns.AddAttribute(41, "HeaderText", DictionaryExtension.GetValueOrDefault(LangDictionary, "Discount Amount"));
                columns.AddAttribute(42, "Template", (RenderFragment<object>)(context => span =>
                {
                    var detail = context as VoucherStockDetailView;
                    span.OpenElement(43, "span");
                    span.AddContent(44, Math.Round(detail.DiscountAmount, voucherHeader.DecimalPlaces));
                    span.AddContent(45, " ");
                    span.AddContent(46, voucherHeader.CurrencyName);
                    span.CloseElement();
                }));
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(47);
                columns.AddAttribute(48, "Width", "10%");
                // Visible follows TaxApplicable, which hides the tax column for vouchers that do
                // not apply tax.
                columns.AddAttribute(49, "Visible", voucherHeader.TaxApplicable);
                columns.AddAttribute(50, "Field", "TaxAmount");
                columns.AddAttribute(51, "HeaderText", DictionaryExtension.GetValueOrDefault(LangDictionary, "Tax Amount"));
                columns.AddAttribute(52, "Template", (RenderFragment<object>)(context => span =>
                {
                    var detail = context as VoucherStockDetailView;
                    span.OpenElement(53, "span");
                    span.AddContent(54, Math.Round(detail.TaxAmount, voucherHeader.DecimalPlaces).ToString());
                    span.AddContent(55, " ");
                    span.AddContent(56, voucherHeader.CurrencyName);
                    span.CloseElement();
                }));
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(57);
                columns.AddAttribute(58, "Width", "10%");
                // The Total header shows each line's FxNet, rounded and followed by the currency
                // name in the same way as the price.
                columns.AddAttribute(59, "Field", "FxNet");
                columns.AddAttribute(60, "HeaderText", DictionaryExtension.GetValueOrDefault(LangDictionary, "Total"));
                columns.AddAttribute(61, "Template", (RenderFragment<object>)(context => span =>
                {
                    var detail = context as VoucherStockDetailView;
                    span.OpenElement(62, "span");
                    span.AddContent(63, Math.Round(detail.FxNet, voucherHeader.DecimalPlaces).ToString());
                    span.AddContent(64, " ");
                    span.AddContent(65, voucherHeader.CurrencyName);
                    span.CloseElement();
                }));
                columns.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<GridAggregates>(66);
            grid.AddAttribute(67, "ChildContent", (RenderFragment)(aggregates =>
            {
                aggregates.OpenComponent<GridAggregate>(68);
                aggregates.AddAttribute(69, "ChildContent", (RenderFragment)(aggregate =>
                {
                    aggregate.OpenComponent<GridAggregateColumns>(70);
                    aggregate.AddAttribute(71, "ChildContent", (RenderFragment)(aggregateColumns =>
                    {
                        aggregateColumns.OpenComponent<GridAggregateColumn>(72);
                        aggregateColumns.AddAttribute(73, "Field", "TaxAmount");
                        // Each footer aggregate is a Sum over its field, and the grid computes it
                        // over the rows it receives from the adaptor.
                        aggregateColumns.AddAttribute(74, "Type", AggregateType.Sum);
                        aggregateColumns.AddAttribute(75, "Format", "0.000");
                        aggregateColumns.AddAttribute(76, "FooterTemplate", (RenderFragment<object>)(context => footer =>
                        {
                            // The footer converts the aggregate's Sum to decimal, rounds it to
                            // DecimalPlaces and appends the currency name, so a summed value of
                            // 10.456 with DecimalPlaces 2 shows as 10.46.
                            var sum = Convert.ToDecimal((context as AggregateTemplateContext).Sum);
                            footer.OpenElement(77, "div");
                            footer.AddContent(78, Math.Round(sum, voucherHeader.DecimalPlaces));
                            footer.AddContent(79, " ");
                            footer.AddContent(80, voucherHeader.CurrencyName);
                            footer.CloseElement();
                        }));
                        aggregateColumns.CloseComponent();

                        aggregateColumns.OpenComponent<GridAggregateColumn>(81);
                        // This aggregate totals FxNet in the Total column's footer, using the same
                        // conversion and rounding as the tax footer above.
                        aggregateColumns.AddAttribute(82, "Field", "FxNet");
                        aggregateColumns.AddAttribute(83, "Type", AggregateType.Sum);
                        aggregateColumns.AddAttribute(84, "Format", "0.000");
                        aggregateColumns.AddAttribute(85, "FooterTemplate", (RenderFragment<object>)(context => footer =>
                        {
                            var sum = Convert.ToDecimal((context as AggregateTemplateContext).Sum);
                            footer.OpenElement(86, "div");
                            footer.AddContent(87, Math.Round(sum, voucherHeader.DecimalPlaces));
                            footer.AddContent(88, " ");
                            footer.AddContent(89, voucherHeader.CurrencyName);
                            footer.CloseElement();
                        }));
                        aggregateColumns.CloseComponent();
                    }));
                    aggregate.CloseComponent();
                }));
                aggregates.CloseComponent();
            }));
            grid.CloseComponent();
        }));
        // Stores the grid instance in SfGrid after it renders, for OnParametersSetAsync to
        // refresh; the capture must come after the component's attributes and before
        // CloseComponent.
        builder.AddComponentReferenceCapture(90, value => SfGrid = (SfGrid<VoucherStockDetailView>)value);
        builder.CloseComponent();
    }



}
