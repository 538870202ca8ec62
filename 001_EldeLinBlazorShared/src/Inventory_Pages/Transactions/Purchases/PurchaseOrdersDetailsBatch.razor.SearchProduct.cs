/*
 * After a product is picked from search, its references are fetched only while PODictionary is
 * still empty.
 */
using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    public partial class PurchaseOrdersDetailsBatch
    {
        private async Task SaveSearchedProduct(ProductForSearch searchProduct)
        {
            // Once the dictionary has any entries, later picks do not refetch.
            if (PODictionary.Count() == 0)
                await GetProductReferenceByProductId(searchProduct.ProructId);
        }
    }
}
