/*
 * Keeps product-history state for a host component that holds a reference to the history
 * component. Open records the product id, master flag and location and sets Show, but fetches
 * nothing.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Inventory_Pages
{
    public class AssetsProductHistoryComponentBase<TItem> : ComponentBase
    {
        [Parameter]
        public EventCallback OnProductSelected { get; set; }

        public AssetsProductHistoryComp Comp_ProductHistoryComp { get; set; }
        public int? ProductId { get; set; }

        [Parameter]
        public bool IsMaster { get; set; }

        protected short? LocationId { get; set; }

        [Parameter]
        public string Sku { get; set; }

        /// <summary>
        /// Only assigns state and awaits nothing, so the returned task is already complete.
        /// </summary>
        public async Task Open(int? productId, bool isMaster = false, short? locationId = null)
        {
            Show = true;
            ProductId = productId;
            IsMaster = isMaster;
            LocationId = locationId;
        }

        public bool Show { get; set; }
    }
}
