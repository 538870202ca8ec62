/*
 * A product operation request: its reference, type and status codes as ints, who made it and when,
 * the latest status change, total cost, and its lines and locations.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class ProductOperationRequestVM
    {
        public byte? CompanyId { get; set; }
        public int Id { get; set; }
        public int ProductId { get; set; }
        public string ReferenceNumber { get; set; }
        public DateTime RequestDate { get; set; }
        public int RequestType { get; set; }
        public int RequestStatus { get; set; }
        public string RequestUserName { get; set; }
        /// <summary>
        /// StatusUpdateDate is nullable, unlike RequestDate, which always holds a value.
        /// </summary>
        public DateTime? StatusUpdateDate { get; set; }
        public string StatusUpdateUserName { get; set; }
        public double TotalCost { get; set; }
        /// <summary>
        /// Holds the location names as a single string next to the location list.
        /// </summary>
        public string LocationsNames { get; set; }
        public List<ProductOperationRequestDetailVM> ProductOperationRequestDetails { get; set; }
        public List<ProductOperationRequestLocationVM> ProductOperationRequestLocations { get; set; }
    }
}
