/*
 * A product for the point of sale with its price, its tax and tax id, and an IsTaxInclusive flag.
 */
namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class PosProductV2View
    {
        public int Id { get; set; }
        public bool IsTaxInclusive { get; set; }
        public double Price { get; set; }
        public string ProductName { get; set; }
        public string ProductName2 { get; set; }
        public double Tax { get; set; }
        public byte? TaxId { get; set; }
    }
}
