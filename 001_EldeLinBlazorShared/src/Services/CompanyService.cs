/*
 * Wraps the company endpoints: listing companies whole or paged, reading, creating from wizard
 * data, updating and deleting one company, reading and replacing its logo, setting its main
 * currency, and the links between users and companies. Creation sends a WizardData and gets back a
 * CompaniesView, so the request and response shapes differ. Removing a user from a company and
 * changing a user's main company are both updates on sub-routes, not deletes. The alias makes
 * UserCompanyView mean the view model rather than a type of that name from the domain namespaces.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using EldeLin.Blazor.Shared.ViewModels.RequestDtos;
using EldeLin.Domain.Entities;
using EldeLin.Domain.SeenCRM.Entities;
using UserCompanyView = EldeLin.Blazor.Shared.ViewModels.UserCompanyView;

namespace EldeLin.Blazor.Shared.Services
{
    /// <summary>
    /// Client for api/Company: the companies of the tenant, their logos and currency, and which
    /// users work in which company.
    /// </summary>
    public class CompanyService : ICompanyService
    {
        private readonly HttpClientHelper httpClientHelper;

        public CompanyService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<IEnumerable<CompaniesView>> GetCompanies()
        {
            return await httpClientHelper.Get<IEnumerable<CompaniesView>>("api/Company", true);
        }

        public async Task<PagedList<CompaniesView>> GetCompaniesV2(PaginationParams paginationParams)
        {
            // The search is escaped, and a null search is sent as an empty value, since
            // Uri.EscapeDataString throws on null.
            return await httpClientHelper.Get<PagedList<CompaniesView>>($"api/Company/V2?SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}", true);
        }

        public async Task<CompaniesView> GetCompany(byte id)
        {
            // The id is a byte, so the company ids handled here run from 0 to 255.
            return await httpClientHelper.Get<CompaniesView>($"api/Company/{id}", true);
        }

        /// <summary>
        /// Creates a company with everything the set-up wizard collected.
        /// </summary>
        public async Task<CompaniesView> AddCompany(WizardData companyView)
        {
            return await httpClientHelper.Add<CompaniesView, WizardData>("api/Company", companyView, true);
        }

        public async Task<CompaniesView> UpdateCompany(CompaniesView companyView)
        {
            return await httpClientHelper.Update<CompaniesView, CompaniesView>($"api/Company/{companyView.Id}", companyView, true);
        }

        public async Task<bool> DeleteCompany(byte id)
        {
            return await httpClientHelper.Delete<bool>($"api/Company/{id}", true);
        }

        public async Task<ProductImageBase64> GetBase64Logo(string path, byte companyId)
        {
            // The path is escaped so that slashes and spaces stay inside the one path value, and a
            // null path is sent empty. The company id goes alongside it as a plain number.
            return await httpClientHelper.Get<ProductImageBase64>($"api/Company/Logo?path={Uri.EscapeDataString(path ?? string.Empty)}&companyId={companyId}", true);
        }

        public async Task<Company> UpdateLogo(int companyId, string imagePath)
        {
            // companyId is an int here, while the other company methods take a byte.
            return await httpClientHelper.Update<Company>($"api/Company/Logo/{companyId}?imagePath={Uri.EscapeDataString(imagePath ?? string.Empty)}", true);
        }

        public async Task<IEnumerable<UserCompanyView>> GetUserCompanies(int UserId)
        {
            return await httpClientHelper.Get<IEnumerable<UserCompanyView>>($"api/Company/UserCompanies/{UserId}", true);
        }

        public async Task<UserCompanyView> AddUserCompany(UserCompanyView View)
        {
            return await httpClientHelper.Add<UserCompanyView, UserCompanyView>("api/Company/UserCompanies", View, true);
        }

        public async Task<UserCompanyView> DeleteUserCompany(UserCompanyView userCompanyView)
        {
            // This goes out as an update to the Remove route rather than as a delete, with the
            // link in the body. The link comes back as the server returns it.
            return await httpClientHelper.Update<UserCompanyView, UserCompanyView>("api/Company/UserCompanies/Remove", userCompanyView, true);
        }

        /// <summary>
        /// Makes the company the user's main one.
        /// </summary>
        public async Task<UserCompanyView> ChangeMainCompany(UserCompanyView userCompanyView)
        {
            // Like removal, this sends the whole link to a sub-route, and the server's copy of the
            // link is returned.
            return await httpClientHelper.Update<UserCompanyView, UserCompanyView>("api/Company/UserCompanies/Main", userCompanyView, true);
        }

        public async Task<bool> UpdateCompanyCurrency(byte id, byte? MainCurrencyId)
        {
            // A null MainCurrencyId formats as empty text, sending MainCurrencyId= with no value.
            // For id 3 and currency 7, the request is api/Company/3/Currency?MainCurrencyId=7.
            return await httpClientHelper.Update<bool>($"api/Company/{id}/Currency?MainCurrencyId={MainCurrencyId}", true);
        }

        public async Task<bool> HasEcommerce()
        {
            return await httpClientHelper.Get<bool>("api/Company/HasEcommerce", true);
        }

        public async Task<USRMDashboardView> GetUSRMDashboard()
        {
            return await httpClientHelper.Get<USRMDashboardView>("api/Company/USRMDashboard", true);
        }
    }
}
