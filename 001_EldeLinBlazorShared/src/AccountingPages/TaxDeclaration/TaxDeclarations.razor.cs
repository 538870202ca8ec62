/*
 * Code-behind for the tax declaration list page, which renders inside the accounts layout. Each
 * paging request goes straight to the injected tax declaration service, and the page returns the
 * service's result.
 */
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;

namespace EldeLin.Blazor.Shared.AccountingPages.TaxDeclaration
{
    [Layout(typeof(AccountsLayout))]
    public partial class TaxDeclarations : ComponentBase
    {
        [Inject]
        public TaxDeclarationService taxDeclarationService { get; set; }

        /// <summary>
        /// The paging parameters pass through unchanged and the service's PagedList is returned as
        /// it comes, with no filtering or mapping here.
        /// </summary>
        public async Task<PagedList<TaxDeclarationDto>> GetItems(PaginationParams paginationParams)
        {
            return await taxDeclarationService.GetTaxDeclaration(paginationParams);
        }
    }
}
