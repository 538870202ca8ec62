/*
 * Declares asynchronous report signature operations: listing per-screen signatures, fetching one
 * screen report, adding and updating signatures, deleting by short Id, and listing department
 * roles as RoleDto.
 */
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Services.Contracts
{
    public interface IReportsSignatureService
    {
        Task<IEnumerable<ScreenSignaturesViewModel>> GetAllReports();
        /// <summary>
        /// GetScreenReport takes no argument, so the caller passes no screen selector.
        /// </summary>
        Task<ScreenSignaturesViewModel> GetScreenReport();
        Task<ReportsSignatureViewModel> AddNewSignature(ReportsSignatureViewModel newSignature);
        Task<ReportsSignatureViewModel> UpdatePORetriveDate(ReportsSignatureViewModel updatedSignature);
        Task DeletePOHeader(short Id);
        Task<IEnumerable<RoleDto>> GetDepartmentRoles();
    }
}
