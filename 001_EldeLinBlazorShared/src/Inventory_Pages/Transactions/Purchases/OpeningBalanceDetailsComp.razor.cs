using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Inventory_Pages.Products;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Navigations;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    [Layout(typeof(InventoryLayout))]
    public partial class OpeningBalanceDetailsComp : OpeningBalanceDetailsBase
    {
    }
}
