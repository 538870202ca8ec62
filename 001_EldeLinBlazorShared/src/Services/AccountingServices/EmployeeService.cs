/*
 * Wraps the employee endpoints: single, per-company and paged lookups, create, update and two
 * kinds of delete, the links between employees and departments, and an email lookup. Every call
 * builds a relative URL and hands it to the shared HttpClientHelper, so no state is kept between
 * calls.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

/// <summary>
/// Client for api/Employee: employees (partners of an employee partner type) and their
/// departments.
/// </summary>
public class EmployeeService : IEmployeeService
{
    private readonly HttpClientHelper httpClientHelper;

    public EmployeeService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }

    public async Task<EmployeeViewModel> GetEmployee(int id)
    {
        return await httpClientHelper.Get<EmployeeViewModel>($"api/Employee/{id}", true);
    }

    public async Task<IEnumerable<EmployeeViewModel>> GetEmployees(byte companyId, byte partnertype)
    {
        // Both ids are bytes, so they format as plain decimal numbers from 0 to 255 and need no
        // escaping.
        return await httpClientHelper.Get<IEnumerable<EmployeeViewModel>>($"api/Employee?CompanyId={companyId}&PartnerType={partnertype}", true);
    }

    public async Task<PagedList<EmployeeViewModel>> GetEmployeesPagedList(byte partnertype, PaginationParams paginationParams)
    {
        // The partner type goes first in the query, then the escaped search text. A null search is
        // sent as an empty SearchString because Uri.EscapeDataString rejects null.
        return await httpClientHelper.Get<PagedList<EmployeeViewModel>>($"api/Employee/Paged?PartnerType={partnertype}&SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}", true);
    }

    public async Task<EmployeeViewModel> AddEmployee(EmployeeViewModel employee)
    {
        return await httpClientHelper.Add<EmployeeViewModel, EmployeeViewModel>("api/Employee", employee, true);
    }

    public async Task<EmployeeViewModel> UpdateEmolpyee(EmployeeViewModel employee)
    {
        // The employee's own Id picks the route, so it must be set; a default Id of 0 would
        // address api/Employee/0.
        return await httpClientHelper.Update<EmployeeViewModel, EmployeeViewModel>($"api/Employee/{employee.Id}", employee, true);
    }

    public async Task DeleteEmployee(int id)
    {
        // Returns nothing, so a caller cannot learn the outcome from this method. DeleteEmployeeV2
        // hands back the server's answer as a bool.
        await httpClientHelper.Delete($"api/Employee/{id}", true);
    }

    public async Task<bool> DeleteEmployeeV2(int id)
    {
        return await httpClientHelper.Delete<bool>($"api/Employee/V2/{id}", true);
    }

    public async Task<IEnumerable<EmployeeDepartmentView>> GetApplicationUsers()
    {
        return await httpClientHelper.Get<IEnumerable<EmployeeDepartmentView>>("api/Employee/ApplicationUsers", true);
    }

    public async Task<PartnerDepartmentDto> AddEmployeeDepartment(PartnerDepartmentDto employeeDepartment)
    {
        return await httpClientHelper.Add<PartnerDepartmentDto, PartnerDepartmentDto>("api/Employee/Department", employeeDepartment, true);
    }

    public async Task<IEnumerable<PartnerDepartmentDto>> GetEmployeeDepartmentList()
    {
        return await httpClientHelper.Get<IEnumerable<PartnerDepartmentDto>>("api/Employee/Department", true);
    }

    public async Task<PartnerDepartmentDto> UpdateEmployeeDepartment(int id, PartnerDepartmentDto partnerDepartment)
    {
        return await httpClientHelper.Update<PartnerDepartmentDto, PartnerDepartmentDto>($"api/Employee/Department/{id}", partnerDepartment, true);
    }

    /// <summary>
    /// The department link of an employee, of a department, or of both; a null id leaves that
    /// filter out.
    /// </summary>
    public async Task<PartnerDepartmentDto> GetDepartment(int? PartnerId, int? DepartmentId)
    {
        // An interpolated null int? formats as empty text. So GetDepartment(5, null) asks for
        // PartnerId=5&DepartmentId= with an empty department value.
        return await httpClientHelper.Get<PartnerDepartmentDto>($"api/Employee/Department/Find?PartnerId={PartnerId}&DepartmentId={DepartmentId}", true);
    }

    public async Task<bool> EmailExists(string Email)
    {
        // The address is escaped so that a plus sign in it is not read as a space in the query. A
        // null address is sent as an empty Email value.
        return await httpClientHelper.Get<bool>($"api/Employee/EmailExists?Email={Uri.EscapeDataString(Email ?? string.Empty)}", true);
    }
}
