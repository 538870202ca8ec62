/*
 * Supplies a supplier statement page with a supplier's bills over a date range and that supplier's
 * name, each fetched by id. GetBills goes through StatementService and GetName through
 * ISupplierService. The two calls share no state, so a page may issue them in either order.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.AccountingPages.Customers;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Grid;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.AccountingPages.Suppliers
{
    public class SupplierStatementbase : ComponentBase
    {
        [Inject] public StatementService StatementService { get; set; }
        [Inject] public ISupplierService SupplierService { get; set; }


        [Parameter]
        public int Id { get; set; }

        public async Task<IEnumerable<StatementVoucher>> GetBills(int Id, DateTime From, DateTime To, PaginationParams paginationParams, bool ShowDrafts)
        {

            // Passes false as the final argument after ShowDrafts, then ToList turns the awaited
            // sequence into a list before returning.
            return (await StatementService.GetPartnerBills(Id, From, To, paginationParams, ShowDrafts, false)).ToList();
        }


        public async Task<string> GetName(int Id)
        {
            return (await SupplierService.GetSupplier(Id)).SupplierName;
        }
    }
}
