/*
 * Backs a supplier statements list page by forwarding paging parameters to the injected
 * StatementService's vendor statement query and returning the paged result without further
 * filtering.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.ViewModels.Accounting;

namespace EldeLin.Blazor.Shared.AccountingPages.Suppliers
{
    public class SupplierStatementsBase : ComponentBase
    {
        [Inject] public StatementService statementService { get; set; }


        public async Task<PagedList<Statement>> GetStatements(PaginationParams paginationParams)
        {

            return await statementService.GetVendorStatements(paginationParams);
        }

    }
}
