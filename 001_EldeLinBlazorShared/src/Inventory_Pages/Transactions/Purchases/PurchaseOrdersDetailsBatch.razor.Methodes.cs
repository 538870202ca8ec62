using EldeLin.Application.Shared.Extensions;
using EldeLin.Application.Shared.ViewModels.Finance;
using EldeLin.Application.Shared.ViewModels.Responses;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Helpers;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts;
using EldeLin.Blazor.Shared.ViewModels.Finance;
using Microsoft.AspNetCore.Components;
using System.Net.Http.Json;
using static EldeLin.Blazor.Shared.Helpers.Enums;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    public partial class PurchaseOrdersDetailsBatch
    {
        /// <summary>
        /// In-progress and error states both set the tax type to 2; other states leave it
        /// unchanged.
        /// </summary>
        private void REAAPPE()

        {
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
