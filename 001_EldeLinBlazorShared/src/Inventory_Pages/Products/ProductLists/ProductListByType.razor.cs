/*
 * Code-behind for three Razor components. The first is a product list routed by a type segment.
 * The second is a quick-search page that records the chosen product id and then opens a detail
 * dialog. The third is a product grid whose data URL can be replaced and reloaded.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.QuickTransfers;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using Microsoft.AspNetCore.SignalR.Client;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using System.Runtime.CompilerServices;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductLists
{
    [Authorize]
    [Layout(typeof(InventoryLayout))]
    [Route("/Products/{TypeFilter}")]
    public partial class ProductListByType
    {
        /// <summary>
        /// Filled from the {TypeFilter} route segment, so /Products/Widget sets it to "Widget".
        /// </summary>
        [Parameter]
        public string TypeFilter { get; set; }
    }
    [Authorize]
    [Layout(typeof(QTLayout))]
    [Route($"/ProductQuickSearch")]
    public partial class ProductQuickSearch
    {
        public int SelectedProductId { get; set;}
        /// <summary>
        /// The id is stored before ShowAsync is awaited, so the dialog already holds the new
        /// selection when it opens. Being async void, callers cannot await it.
        /// </summary>
        public async void ProductSelected(int ProductId)
        {
            SelectedProductId= ProductId;
            await DetailDialog.ShowAsync();
        }
        public SfDialog DetailDialog { get; set; } = new SfDialog();
    }
    [Layout(typeof(InventoryLayout))]
    public partial class ProductsGridView
    {
        [Parameter]
        public Query CardQuery { get; set; }
        [Parameter]
        public Dictionary<string, string> Perms { get; set; }

        [Parameter]
        public EventCallback<Dictionary<string, string>> PermsChanged { get; set; }

        [Parameter]
        public EventCallback<string> AdaptorURLChanged { get; set; }
        /// <summary>
        /// Default data endpoint path, relative to the app's base address.
        /// </summary>
        [Parameter]
        public string AdaptorURL { get; set; } = "api/Product/ListProducts";
        public SfGrid<ProductListDto> ProductsGridCardView { get; set; } = new SfGrid<ProductListDto>();
        /// <summary>
        /// Points the grid's DataManager at newUrl and then refreshes the grid so it fetches rows
        /// from that address. AdaptorURL is not updated here.
        /// </summary>
        public async Task RefreshGrid(string newUrl)
        {
            ProductsGridCardView.DataManager.Url = newUrl;
            await ProductsGridCardView.Refresh();
        }
    }
}
