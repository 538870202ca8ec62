/*
 * Holds one row of the stock turnover report. The quantities and the ratio are all stored values;
 * none of them is derived in this class.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports
{
    /// <summary>A product's stock turnover: opening, incoming, outgoing, sales and closing, and the turnover ratio.</summary>
    public class TurnnoverReportView
    {
        public string Category { get; set; }
        public string SKU { get; set; }
        public string ProductName { get; set; }
        public string Unit { get; set; }
        public string LocationName { get; set; }
        public double Opening { get; set; }
        /// <summary>
        /// In and Incoming are separate fields, as are Out and Sales, and each one is set on its
        /// own.
        /// </summary>
        public double In { get; set; }
        public double Incoming { get; set; }
        public double Out { get; set; }
        public double Sales { get; set; }
        public double Closing { get; set; }
        public double TurnnoverRatio { get; set; }
        /// <summary>
        /// ProductMasterId ties the row back to its product.
        /// </summary>
        public int ProductMasterId { get; set; }
    }
}
