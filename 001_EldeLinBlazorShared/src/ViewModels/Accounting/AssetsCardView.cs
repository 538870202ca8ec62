/*
 * Summary figures for the assets card: the number of fixed assets, their original value and their
 * net value.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class AssetsCardView
    {
        public double NetAssetsValue { get; set; }
        public int NumberOfFixedAssets { get; set; }
        public double OriginalFixedAssetsValue { get; set; }
    }
}
