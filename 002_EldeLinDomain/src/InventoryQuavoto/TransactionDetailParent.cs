/*
 * Line fields shared by document lines: unit, product code and code type, quantity, discount, tax,
 * free-of-cost amount, price, net in local and foreign currency, and unit cost.
 */
namespace EldeLin.Domain.InventoryQuavoto
{
    public class TransactionDetailParent
    {
        public int Id { get; set; }
        public byte UnitOfMeasuresId { get; set; }
        public string ProductCode { get; set; }
        /// <summary>
        /// Qty and UnitCost are plain numbers that are never null, while the money fields are
        /// nullable and stay null until set.
        /// </summary>
        public double Qty { get; set; }
        public double? DiscountAmount { get; set; }
        public double? TaxAmount { get; set; }
        public double? FreeOfCost { get; set; }
        public bool? ExactQty { get; set; }
        public double? Price { get; set; }
        public byte? TaxId { get; set; }
        public double? Net { get; set; }
        public double? FxNet { get; set; }
        public double UnitCost { get; set; }
        public byte ProductCodeTypeId { get; set; }
    }
}
