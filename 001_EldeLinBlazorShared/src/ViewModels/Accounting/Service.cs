/*
 * Holds a service with its code, name, prices, quantity and service type; Price is a double while
 * SellingPrice is a decimal.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class Service
    {
        public int? Id { get; set; }
        public string Code { get; set; }
        public bool IsDeleted { get; set; }
        public string Name { get; set; }
        public double Price { get; set; }
        public decimal SellingPrice { get; set; }
        public decimal Qty { get; set; }
        public int? ServiceTypeId { get; set; }
        public string ServiceTypeName { get; set; }
    }
}
