/*
 * Redirects a pending-transfer route to the transfers address for the same integer id, once the
 * component has rendered.
 */
using EldeLin.Blazor.Shared.Components;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory
{
    [Route("/TransferPending/{POId:int}")]
    [Layout(typeof(InventoryLayout))]
    public class InternalTransfersComp : ComponentBase
    {
        [Parameter] public int POId { get; set; } = 1;
        [Inject] public NavigationManager NavigationManager { get; set; }

        protected override void OnAfterRender(bool firstRender)
        {
            // Runs on every render, first or not; the two false flags ask for no full reload and
            // keep the current history entry.
            NavigationManager.NavigateTo("/Transfers/" + POId.ToString(),false,false);
        }
    }
}
