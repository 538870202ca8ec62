/*
 * Pairs a location with an asset goods-received detail for showing the latest stock at each
 * location.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;

namespace EldeLin.Blazor.Shared.AccountingPages.Products;

public class LocationsLatestStockDetail
{
    public LocationViewModel Location { get; set; }
    public AssetsGrnDetail Detail { get; set; }
}
