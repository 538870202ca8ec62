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

            await base.OnInitializedAsync();
            // Runs after base initialization so the approved-only filter applies to the already
            // configured list.
            FilterIsApprovedOnly();
        }
    }
}
