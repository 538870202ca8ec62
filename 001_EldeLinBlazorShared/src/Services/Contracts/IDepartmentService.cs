/*
 * Declares asynchronous department operations over two shapes. Department lists can be fetched
 * unfiltered, by byte CompanyId, by branch or by location, while DepartmentsView carries
 * single-record read, add, update and delete keyed by int id.
 */
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;

namespace EldeLin.Blazor.Shared.Services.Contracts
{
    public interface IDepartmentService
    {
        Task<IEnumerable<Department>> GetDepartments();
        /// <summary>
        /// Overloads the parameterless GetDepartments with a byte CompanyId filter; both overloads
        /// return the same Department sequence type.
        /// </summary>
        Task<IEnumerable<Department>> GetDepartments(byte CompanyId);

        Task<IEnumerable<Department>> GetBranchDepartments(int BranchId);
        Task<IEnumerable<Department>> GetLocationDepartments(int BranchId);
        Task<IEnumerable<DepartmentsView>> GetDepartmentss();
        Task<DepartmentsView> GetDepartment(int id);
        Task<DepartmentsView> AddDepartment(DepartmentsView departments);
        Task<DepartmentsView> UpdateDepartment(DepartmentsView departments);
        Task<bool> DeleteDepartment(int id);
    }
}
