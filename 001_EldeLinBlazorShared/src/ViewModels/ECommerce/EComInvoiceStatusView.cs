/*
 * Pairs an e-commerce invoice status's id with its name.
 */
namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    public class EComInvoiceStatusView
    {
        public int Id { get; set; }
        public string StatusName { get; set; }
    }
}
