/*
 * Reads and writes departments for the Blazor client through HttpClientHelper, with one request
 * per method and no cached state. Two models are used. Plain Department lists can be filtered by
 * company, branch or location. DepartmentsView is used for listing, reading, adding, updating and
 * deleting single departments.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Services
{
    /// <summary>
    /// Client for api/Department: departments of the company, of a branch or of a location.
    /// </summary>
    public class DepartmentService : IDepartmentService
    {
        private readonly HttpClientHelper httpClientHelper;

        public DepartmentService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<IEnumerable<Department>> GetDepartments()
        {
            return await httpClientHelper.Get<IEnumerable<Department>>("api/Department/All", true);
        }

        /// <summary>
        /// The company id goes into the query string of the same api/Department/All route that the
        /// parameterless overload calls unfiltered. For example, 3 gives
        /// api/Department/All?CompanyId=3. Because the parameter is a byte, ids are limited to
        /// 0–255.
        /// </summary>
        public async Task<IEnumerable<Department>> GetDepartments(byte CompanyId)
        {
            return await httpClientHelper.Get<IEnumerable<Department>>($"api/Department/All?CompanyId={CompanyId}", true);
        }

        public async Task<IEnumerable<Department>> GetBranchDepartments(int BranchId)
        {
            return await httpClientHelper.Get<IEnumerable<Department>>($"api/Department/Branch/{BranchId}", true);
        }

        /// <summary>
        /// The BranchId argument is placed in the Location route segment, e.g. 7 gives
        /// api/Department/Location/7.
        /// </summary>
        public async Task<IEnumerable<Department>> GetLocationDepartments(int BranchId)
        {
            return await httpClientHelper.Get<IEnumerable<Department>>($"api/Department/Location/{BranchId}", true);
        }

        /// <summary>
        /// Returns DepartmentsView rows from the bare api/Department route. GetDepartments instead
        /// returns Department objects from api/Department/All.
        /// </summary>
        public async Task<IEnumerable<DepartmentsView>> GetDepartmentss()
        {
            return await httpClientHelper.Get<IEnumerable<DepartmentsView>>("api/Department", true);
        }

        public async Task<DepartmentsView> GetDepartment(int id)
        {
            return await httpClientHelper.Get<DepartmentsView>($"api/Department/{id}", true);
        }

        public async Task<DepartmentsView> AddDepartment(DepartmentsView departments)
        {
            return await httpClientHelper.Add<DepartmentsView, DepartmentsView>("api/Department", departments, true);
        }

        public async Task<DepartmentsView> UpdateDepartment(DepartmentsView departments)
        {
            // The route id is taken from the object itself, so departments.Id must already be set.
            // An Id of 0 would address api/Department/0.
            return await httpClientHelper.Update<DepartmentsView, DepartmentsView>($"api/Department/{departments.Id}", departments, true);
        }

        /// <summary>
        /// A department still in use is refused with a message the screen translates.
        /// </summary>
        public async Task<bool> DeleteDepartment(int id)
        {
            // Delete<bool> yields the server's answer as a bool. The untyped Delete used elsewhere
            // completes without a value.
            return await httpClientHelper.Delete<bool>($"api/Department/{id}", true);
        }
    }
}
