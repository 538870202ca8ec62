/*
 * Holds the open state, product id or SKU, master flag and location for a product history view. A
 * parent that holds a reference to the component sets them through Open or OpenWithSku.
 */
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components;
using System.Threading.Tasks;
using Syncfusion.Blazor.Inputs;

namespace EldeLin.Blazor.Shared.Inventory_Pages
{
    public class ProductHistoryComponentBase<TItem> : ComponentBase
    {

        [Parameter] public bool IsMaster { get; set; }
        [Parameter] public string? Sku { get; set; }
        [Parameter] public EventCallback OnProductSelected { get; set; }


        public int? ProductId { get; set; }
        protected short? LocationId { get; set; }

        public bool Show { get; set; }



        /// <summary>
        /// The body only awaits a re-render request on the renderer's dispatcher. A null productId is
        /// stored as it is.
        /// </summary>
        public async Task Open(int? productId, bool isMaster = false, short? locationId = null)
        {
            Show = true;
            ProductId = productId;
            IsMaster = isMaster;
            LocationId = locationId;
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Unlike Open, sets state without requesting a re-render and leaves ProductId as it was,
        /// so an earlier id stays alongside the new SKU.
        /// </summary>
        public async Task OpenWithSku(string sku, short? locationId = null)
        {
            Show = true;
            IsMaster = false;
            LocationId = locationId;
            Sku = sku;
        }



    }
}
