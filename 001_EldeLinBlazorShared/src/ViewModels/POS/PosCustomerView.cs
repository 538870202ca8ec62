using EldeLin.Domain.POSQuavoto.PosCustomers;

namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class PosCustomerView
    {
        public string Barcode { get; set; }
        public string Contact { get; set; }
        public string? Email { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public ICollection<PosCustomerPts>? PosCustomersPts { get; set; }
        public DateTime RegistrationDate { get; set; }
        public short? RegistrationLocation { get; set; }
        public int RegistrationType { get; set; }
        public string RegistrationTypeName { get; set; }
        public int TotalRoyaltyPts { get; set; }
    }
}
