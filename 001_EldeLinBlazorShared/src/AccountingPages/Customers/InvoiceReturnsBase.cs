/*
 * Supplies the invoice-returns list page. GetInvoiceReturns passes the paging parameters straight
 * to the injected InvoiceReturnService and returns the page of return vouchers it produces.
 */
using Microsoft.AspNetCore.Components;


using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;

using System;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.AccountingPages.Customers
{
  public class InvoiceReturnsBase : ComponentBase
  {
    [Inject]public InvoiceReturnService InvoiceService { get; set; }

    public async Task<PagedList<Voucher>> GetInvoiceReturns(PaginationParams Params)
    {
      return await InvoiceService.GetInvoiceReturns(Params);
    }
  }
}
