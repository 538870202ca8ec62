/*
 * Client for the company-info endpoints under api/EcomCompanyInfo. The reads return the list of
 * info types and the list of info entries. Add, edit and delete all go through
 * HttpClientHelper.Update with the view model as the body, so every write returns the server's
 * copy of the entry. The class holds no state beyond the shared helper.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.ECommerce;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.ECommerce
{
    public class EComCompanyInfoService
    {
        private readonly HttpClientHelper httpClientHelper;

        public EComCompanyInfoService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<IEnumerable<EcomCompanyInfoTypeView>> GetAllEcomCompanyInfoTypes()
        {
            return await httpClientHelper.Get<IEnumerable<EcomCompanyInfoTypeView>>($"api/EcomCompanyInfo/GetAllTypes", true);
        }
        public async Task<IEnumerable<EcomCompanyInfoView>> GetAllEcomCompanyInfo()
        {
            return await httpClientHelper.Get<IEnumerable<EcomCompanyInfoView>>($"api/EcomCompanyInfo/AllCompanyInfo", true);
        }
        public async Task<EcomCompanyInfoView> AddEcomCompanyInfo(EcomCompanyInfoView CompanyInfo)
        {
            return await httpClientHelper.Update<EcomCompanyInfoView, EcomCompanyInfoView>("api/EcomCompanyInfo/AddCompanyInfo", CompanyInfo, true);
        }
        public async Task<EcomCompanyInfoView> EditEcomCompanyInfo(EcomCompanyInfoView CompanyInfo)
        {
            return await httpClientHelper.Update<EcomCompanyInfoView, EcomCompanyInfoView>("api/EcomCompanyInfo/UpdateCompanyInfo", CompanyInfo, true);
        }
        /// <summary>
        /// CompanyInfo must not be null, because its Id is read to build the route; the whole
        /// object is still sent as the body as well.
        /// </summary>
        public async Task<EcomCompanyInfoView> DeleteEcomCompanyInfo(EcomCompanyInfoView CompanyInfo)
        {
            return await httpClientHelper.Update<EcomCompanyInfoView, EcomCompanyInfoView>($"api/EcomCompanyInfo/DeleteCompanyInfo/{CompanyInfo.Id}", CompanyInfo, true);
        }
    }
}
