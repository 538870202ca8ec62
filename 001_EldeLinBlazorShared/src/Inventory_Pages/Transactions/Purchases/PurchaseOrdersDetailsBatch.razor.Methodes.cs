/*
 * When the page state is InProgress or Error, TaxTypeId is set to 2. Any other state leaves it
 * unchanged.
 */
using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.Components.Utilities;
using Microsoft.AspNetCore.Components;
using System.Net.Http.Json;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    public partial class PurchaseOrdersDetailsBatch
    {
        private void SetTaxTypeByState()

        {
            // Both branches assign the same value, so the two states behave alike here.
            if (State == TransactionState.InProgress)
            {
                TaxTypeId = 2;
            }
            else if (State == TransactionState.Error)
            {
                TaxTypeId = 2;
            }
        }
    }
}
