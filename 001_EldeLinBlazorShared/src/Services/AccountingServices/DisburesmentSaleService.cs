using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

/// <summary>
/// Receipt (sale) disbursements: the disbursement routes with the sale voucher count.
/// </summary>
public class DisburesmentSaleService : DisbursementService
{
    public DisburesmentSaleService(HttpClientHelper httpClientHelper) : base(httpClientHelper, "api/Disburesment/SaleCount")
    {
    }
}
