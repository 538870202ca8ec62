/*
 * One row of the movement-by-customer report: a product and a customer, with a quantity and a
 * price.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports
{
    public class MovementOfProductAccordingToCustomersView
    {
        public string ProductName { get; set; }
        public string CustomerName { get; set; }
        public double Qty { get; set; }
        public double Price { get; set; }
    }
}
