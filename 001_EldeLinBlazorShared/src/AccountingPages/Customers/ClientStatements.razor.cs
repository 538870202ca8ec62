/*
 * Code-behind for the client statements list. GetStatements passes paging parameters to
 * StatementService's client-statement query and returns the paged result unchanged.
 */
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using Microsoft.AspNetCore.Components;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.AccountingPages.Customers
{
    using ViewModels = EldeLin.Blazor.Shared.ViewModels.Accounting;
    public class ClientStatementsBase : ComponentBase
    {
        [Inject] public StatementService statementService { get; set; }

        public async Task<PagedList<ViewModels.Statement>> GetStatements(PaginationParams paginationParams)
        {
            return await statementService.GetClientStatements(paginationParams);
        }

    }

}
