/*
 * Code-behind for a single client's statement. GetInvoices asks StatementService for the partner's
 * bills between From and To, using the given paging and draft flag. GetName looks up the
 * customer's name through ICustomerService.
 */
using EldeLin.Blazor.Shared.Services.AccountingServices;
using Microsoft.AspNetCore.Components;
using System.Threading.Tasks;
using System.Collections.Generic;
using EldeLin.Blazor.Shared.RequestDto;
using System;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using System.Linq;

namespace EldeLin.Blazor.Shared.AccountingPages.Customers
{
    using ViewModels = EldeLin.Blazor.Shared.ViewModels.Accounting;
    public class ClientStatementBase : ComponentBase
    {
		[Inject]
        public StatementService StatementService {get;set;}

        [Parameter]
        public int Id {get; set;}

		[Inject]
		public ICustomerService customerService { get; set; }

		public async Task<IEnumerable<ViewModels.StatementVoucher>> GetInvoices(int Id,DateTime From, DateTime To, PaginationParams paginationParams, bool ShowDrafts)
		{
			// The trailing true is a fixed argument to GetPartnerBills. ToList materializes the
			// returned sequence before it is handed back.
			return (await StatementService.GetPartnerBills(Id,From,To , paginationParams, ShowDrafts , true)).ToList();
		}
        public async Task<string> GetName(int Id)
		{
            return (await customerService.GetCustomer(Id)).CustomerName;
		}
	}
}
