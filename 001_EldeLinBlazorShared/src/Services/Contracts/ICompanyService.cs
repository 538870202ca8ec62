/*
 * Declares the asynchronous company contract: plain and paged company listing, single-company
 * read, update and delete by byte id, logo retrieval and update, user-to-company links, main
 * currency change, and two parameterless lookups. AddCompany takes a WizardData and returns a
 * CompaniesView, so creation and update accept different input shapes. GetCompaniesV2 wraps
 * results in a PagedList driven by PaginationParams.
 */
using EldeLin.Domain.Entities;
using EldeLin.Domain.SeenCRM.Entities;
using UserCompanyView = EldeLin.Blazor.Shared.ViewModels.UserCompanyView;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using EldeLin.Blazor.Shared.ViewModels.RequestDtos;

namespace EldeLin.Blazor.Shared.Services.Contracts
{
    public interface ICompanyService
    {
        Task<IEnumerable<CompaniesView>> GetCompanies();
        Task<PagedList<CompaniesView>> GetCompaniesV2(PaginationParams paginationParams);
        Task<CompaniesView> GetCompany(byte id);
        Task<CompaniesView> AddCompany(WizardData companyView);
        Task<CompaniesView> UpdateCompany(CompaniesView companyView);
        Task<bool> DeleteCompany(byte id);
        Task<ProductImageBase64> GetBase64Logo(string path, byte companyId);
        /// <summary>
        /// UpdateLogo takes an int companyId while the other company methods use byte ids; a byte
        /// id converts implicitly to int here.
        /// </summary>
        Task<Company> UpdateLogo(int companyId, string imagePath);
        Task<IEnumerable<UserCompanyView>> GetUserCompanies(int UserId);
        Task<UserCompanyView> AddUserCompany(UserCompanyView View);
        Task<UserCompanyView> DeleteUserCompany(UserCompanyView userCompanyView);
        Task<UserCompanyView> ChangeMainCompany(UserCompanyView userCompanyView);
        /// <summary>
        /// MainCurrencyId is a nullable byte, so null is a legal argument; the result is only a
        /// bool.
        /// </summary>
        Task<bool> UpdateCompanyCurrency(byte id, byte? MainCurrencyId);
        Task<bool> HasEcommerce();
        Task<USRMDashboardView> GetUSRMDashboard();
    }
}
