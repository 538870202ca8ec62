/*
 * Supports building a quotation at the POS. It reads company info, a product by code and the
 * quotation settings, saves a new quotation header, and fetches a saved quotation by code, each
 * through one HttpClientHelper call.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.POS;


namespace EldeLin.Blazor.Shared.Services.POSServices
{
    public class PosQuotationService
    {
        private readonly HttpClientHelper httpClientHelper;
        public PosQuotationService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }
        public async Task<CompanyInfoView> GetCompanyInfo()
        {
            return await httpClientHelper.Get<CompanyInfoView>("api/PosDownloads/CompanyInfo", true);
        }
        public async Task<PosProductV2View> GetProduct(string productCode)
        {
            // The product code is appended to the path unchanged, so P100 gives
            // api/PosProducts/GetProduct/P100.
            return await httpClientHelper.Get<PosProductV2View>("api/PosProducts/GetProduct/" + productCode, true);
        }
        public async Task<PosQuotationSettingView> GetPosQuotationSettings()
        {
            return await httpClientHelper.Get<PosQuotationSettingView>($"api/PosQuotationSettings/Settings", true);
        }
        public async Task<PosQuotationHeaderView> AddPosQuotation(PosQuotationHeaderView Quotation)
        {
            return await httpClientHelper.Update<PosQuotationHeaderView, PosQuotationHeaderView>("api/PosQuotation/Add", Quotation, true);
        }
        public async Task<string> GetPosQuotation(string Code)
        {
            // The QuotationPdf route's reply is deserialized as a single string rather than a view
            // model.
            return await httpClientHelper.Get<string>($"api/PosQuotation/QuotationPdf/" + Code, true);
        }
    }
}
