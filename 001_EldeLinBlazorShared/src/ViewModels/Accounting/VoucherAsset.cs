namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>
    /// An asset as the asset search box lists it.
    /// </summary>
    public class VoucherAsset
    {
        public int Id { get; set; }
        public string AssetName { get; set; }
    }
}
