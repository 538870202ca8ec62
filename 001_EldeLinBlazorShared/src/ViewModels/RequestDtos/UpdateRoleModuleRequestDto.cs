/*
 * Request for a role's modules, carrying both a single code and a list of codes.
 */
namespace EldeLin.Blazor.Shared.ViewModels.RequestDtos
{
    public class UpdateRoleModuleRequestDto
    {
        public string ModuleCode { get; set; }
        public List<string> ModuleCodes { get; set; }
        public int RoleId { get; set; }
    }
}
