/*
 * Supplies grid cell templates for the purchase order batch grid: two numeric editors bound to a
 * row's discount amount and tax percentage, and three footers that format an aggregate sum. Both
 * editors call CalculateValues on the row before rendering, write typed values back through
 * ValueChanged, and on change call CalculateTaxAmount and set IsChangesHappend. The footers differ
 * only in format string and sequence numbers.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Grids;
namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{

    public partial class PurchaseOrdersDetailsBatch : PurchaseOrdersDetailsBatchBase
    {
        private RenderFragment<object> DiscountAmountTemplate => context => builder =>
        {
            // A context that is not a PurchaseOrderDetail falls back to an empty detail, so the
            // editor still renders.
            var poDetail = context as PurchaseOrderDetail ?? new PurchaseOrderDetail();
            CalculateValues(poDetail);
            string elementId = poDetail.GetElementId("DiscountAmount");
            builder.OpenComponent<GridComponents.MdNumericTextBox<double?>>(822);
            builder.AddAttribute(823, "ID", elementId);
            builder.AddAttribute(824, "Min", 0d);
            // The discount is capped at 99% of the line amount: an Amount of 200 gives a Max of
            // 198.
            builder.AddAttribute(825, "Max", poDetail.Amount * 99 / 100);
            // Editing is only enabled once the row has a product.
            builder.AddAttribute(826, "Enabled", poDetail.HasProduct);
            builder.AddAttribute(827, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, async () =>
            {
                // The percentage is derived from the amount: DevideByZeroCheck on the discount and
                // the amount, times 100. A cleared discount resets the percentage to 0.
                poDetail.DiscountPercentage = poDetail.DiscountAmount.HasValue
                    ? DevideByZeroCheck(poDetail.DiscountAmount, poDetail.Amount) * 100
                    : 0;
                // Runs after the percentage is updated, so the tax calculation sees the new
                // discount values.
                CalculateTaxAmount(poDetail);
                // Marks the batch as having unsaved edits.
                IsChangesHappend = true;
            }));
            builder.AddAttribute(828, "Value", poDetail.DiscountAmount);
            // Writes the edited value straight into the row object that the OnChange handler
            // reads.
            builder.AddAttribute(829, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => poDetail.DiscountAmount = value));
            builder.CloseComponent();
        };

        private RenderFragment<object> TaxPercentageTemplate => context => builder =>
        {
            var poDetail = context as PurchaseOrderDetail;
            CalculateValues(poDetail);
            builder.OpenComponent<GridComponents.MdNumericTextBox<double?>>(850);
            // Every row gets its own ID.
            builder.AddAttribute(851, "ID", poDetail.GetElementId("TaxPercentage"));
            builder.AddAttribute(852, "Enabled", poDetail.HasProduct);
            builder.AddAttribute(853, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, async () =>
            {
                CalculateTaxAmount(poDetail);
                IsChangesHappend = true;
            }));
            builder.AddAttribute(854, "Value", poDetail.TaxPercentage);
            builder.AddAttribute(855, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => poDetail.TaxPercentage = value));
            builder.CloseComponent();
        };

        private RenderFragment<object> CurrencySumFooterTemplate => context => builder =>
        {
            // Convert.ToDecimal returns 0 for null, so a missing aggregate context shows as zero.
            decimal sum = Convert.ToDecimal((context as AggregateTemplateContext)?.Sum);
            // UserCurrencyFormat is used as a composite format string, so it must contain a {0}
            // placeholder.
            string text = string.Format(UserCurrencyFormat, sum);
            builder.OpenElement(517, "div");
            builder.OpenElement(518, "span");
            builder.AddContent(519, text);
            builder.CloseElement();
            builder.CloseElement();
        };

        private RenderFragment<object> FirstNumberSumFooterTemplate => context => builder =>
        {
            decimal sum = Convert.ToDecimal((context as AggregateTemplateContext)?.Sum);
            // Same as the currency footer, but uses NumberFormatString.
            string text = string.Format(NumberFormatString, sum);
            builder.OpenElement(525, "div");
            builder.OpenElement(526, "span");
            builder.AddContent(527, text);
            builder.CloseElement();
            builder.CloseElement();
        };

        private RenderFragment<object> SecondNumberSumFooterTemplate => context => builder =>
        {
            decimal sum = Convert.ToDecimal((context as AggregateTemplateContext)?.Sum);
            // Identical to the first number footer apart from its sequence numbers, so each can be
            // attached to a different column.
            string text = string.Format(NumberFormatString, sum);
            builder.OpenElement(533, "div");
            builder.OpenElement(534, "span");
            builder.AddContent(535, text);
            builder.CloseElement();
            builder.CloseElement();
        };
    }
}
