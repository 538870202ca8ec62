namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class ProductAccountSetupView
    {
        public int? AccountId { get; set; }
        public byte? AccountSetupTypeId { get; set; }
        public int CategoryId { get; set; }
        public bool IsAsset { get; set; }
        public int Id { get; set; }
    }
}
