/*
 * One chart row that pairs a location name with an asset quantity and a value.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class AssetsByLocationView
    {
        public string LocationName { get; set; }
        public int Qty { get; set; }
        public double Value { get; set; }
    }
}
