/*
 * Administers quotation settings. It reads company info and the current quotation settings, and
 * saves settings to either the base route or the Add route, each through one HttpClientHelper
 * call.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.POS;

namespace EldeLin.Blazor.Shared.Services.POSServices
{
    public class PosQuotationSettingsService
    {
        private readonly HttpClientHelper httpClientHelper;
        public PosQuotationSettingsService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }
        public async Task<CompanyInfoView> GetCompanyInfo()
        {
            return await httpClientHelper.Get<CompanyInfoView>("api/PosDownloads/CompanyInfo", true);
        }

        public async Task<PosQuotationSettingView> GetPosQuotationSettings()
        {
            return await httpClientHelper.Get<PosQuotationSettingView>($"api/PosQuotationSettings/Settings", true);
        }
        /// <summary>
        /// Both save methods call the helper's Update with the same view type in and out. Only the
        /// route separates updating existing settings from adding new ones.
        /// </summary>
        public async Task<PosQuotationSettingView> UpdatePosQuotationSettings(PosQuotationSettingView Settings)
        {
            return await httpClientHelper.Update<PosQuotationSettingView, PosQuotationSettingView>("api/PosQuotationSettings", Settings, true);
        }
        public async Task<PosQuotationSettingView> AddPosQuotationSettings(PosQuotationSettingView Settings)
        {
            return await httpClientHelper.Update<PosQuotationSettingView, PosQuotationSettingView>("api/PosQuotationSettings/Add", Settings, true);
        }
    }
}
