using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;

namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll
{
    /// <summary>
    /// A payslip batch made from an attendance record, with its employees' payslips. The payslip
    /// screens also inject it to read, store, post and pay the batches through api/Payslip.
    /// </summary>
    public class PayslipHeaderView
    {
        private readonly HttpClientHelper httpClientHelper;

        public PayslipHeaderView()
        {
        }

        public PayslipHeaderView(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public int Id { get; set; }
        public string PayslipCode { get; set; }
        public int AttendanceHeaderId { get; set; }
        public string AttendanceCode { get; set; }
        public string CostCentreName { get; set; }
        public byte? Month { get; set; }
        public short? Year { get; set; }
        public byte? StatusId { get; set; }
        public string StatusName { get; set; }
        public List<PayslipView> PayslipBatchDetails { get; set; } = new();

        public async Task<PayslipHeaderView> Get(int Id)
        {
            return await httpClientHelper.Get<PayslipHeaderView>($"api/Payslip/{Id}", true);
        }

        public async Task<PagedList<PayslipHeaderView>> GetAll(PaginationParams paginationParams)
        {
            return await httpClientHelper.Get<PagedList<PayslipHeaderView>>($"api/Payslip/Paged?SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}", true);
        }

        public async Task<PayslipHeaderView> AddPayslip(PayslipHeaderView payslip)
        {
            return await httpClientHelper.Add<PayslipHeaderView, PayslipHeaderView>("api/Payslip", payslip, true);
        }

        /// <summary>
        /// Posts (2) or unposts (1) the batch.
        /// </summary>
        public async Task ChangeStatus(byte StatusId, int Id)
        {
            await httpClientHelper.Update<PayslipHeaderView>($"api/Payslip/{Id}/Status?StatusId={StatusId}", true);
        }

        /// <summary>
        /// Pays the batch from the request's fund account; the batch becomes paid.
        /// </summary>
        public async Task Pay(PaySlipRequest request)
        {
            await httpClientHelper.Add<PayslipHeaderView, PaySlipRequest>("api/Payslip/Pay", request, true);
        }
    }
}
