/*
 * Authorized purchase page taking POId and a query-string reference number; it can also be shown
 * as a modal.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;
using EldeLin.Blazor.Shared.Components;

namespace EldeLin.Blazor.Shared.Purchase;

[Authorize]
[Layout(typeof(PurchaseLayout))]
public partial class PAssetsGrnDetails : ComponentBase
{
    [Parameter]
    public int POId { get; set; }
    [Parameter]
    public bool IsModal { get; set; }
    bool ShowModal { get; set; }
    [SupplyParameterFromQuery,Parameter]
    public string RetrieveReferenceNumber { get; set; }

    /// <summary>
    /// Overwrites any POId supplied as a parameter with entryId, then flags the modal as shown.
    /// </summary>
    public void OpenAsModal(int entryId)
    {
        POId = entryId;
        ShowModal = true;
    }
}
