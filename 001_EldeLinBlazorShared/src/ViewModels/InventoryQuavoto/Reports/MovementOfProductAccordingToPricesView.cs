/*
 * Holds one row of the movement-by-price report. Difference, Rate and Total are plain settable
 * values and are not computed here.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports
{
    /// <summary>A document line of a product with its price against the comparative price.</summary>
    public class MovementOfProductAccordingToPricesView
    {
        public string ProductName { get; set; }
        public string ReferenceNumber { get; set; }
        public DateTime DocumentDate { get; set; }
        public string PartnerName { get; set; }
        public double Qty { get; set; }
        public double Price { get; set; }
        public double ComparativePrice { get; set; }
        public double Difference { get; set; }
        public double Rate { get; set; }
        public double Total { get; set; }
        /// <summary>
        /// The currency name and format string are set on each row, so every row carries its own
        /// currency.
        /// </summary>
        public string CurrencyName { get; set; }
        public string CurrencyFormat { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// MovementType is a free string naming the kind of movement for the row.
        /// </summary>
        public string MovementType { get; set; }
    }
}
