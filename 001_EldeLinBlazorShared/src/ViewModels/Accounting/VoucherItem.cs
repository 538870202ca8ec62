/*
 * Holds one item line of a voucher: the product, quantity, unit cost, discount, tax and amount,
 * with the account it posts to.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class VoucherItem
    {
        public string AccountCode { get; set; }
        public int? AccountId { get; set; }
        public string AccountName { get; set; }
        public double Amount { get; set; }
        public string Description { get; set; }
        public double DiscountAmount { get; set; }
        /// <summary>
        /// An int, while the discount amount is a double.
        /// </summary>
        public int DiscountPercent { get; set; }
        public double? LandingCost { get; set; }
        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public double Qty { get; set; }
        public double TaxAmount { get; set; }
        /// <summary>
        /// The only decimal amount here, and nullable; the other amounts are doubles.
        /// </summary>
        public decimal? TaxPercentage { get; set; }
        public Guid TempKey { get; set; }
        public double UnitCost { get; set; }
        public int VouhcreItemTypeId { get; set; }
        public int Id { get; set; }
    }
}
