using EldeLin.Blazor.Shared.Components;
using System;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions
{
    /// <summary>
    /// Base for stock transaction list pages, restricting the shared transaction list to approved
    /// entries.
    /// </summary>
    public class StockHeadersComponentBase: TransactionHeadersParentComponentBase
    {
        protected override async Task OnInitializedAsync()
        {
            // A list given no address reads the stock documents of its type.
            if (string.IsNullOrEmpty(DataUrl))
                DataUrl = $"api/Grn/ListDocumentHeaders?typeId={DocumentTypeId}&callerId={CallerId}";
            await base.OnInitializedAsync();
            // Runs after base initialization so the approved-only filter applies to the already
            // configured list.
            FilterIsApprovedOnly();
        }
    }
}
