/*
 * Whether a module, given by its code, is active for a role.
 */
namespace EldeLin.Blazor.Shared.ViewModels.ResponseDtos
{
    public class RoleModuleDto
    {
        public bool Active { get; set; }
        public string ModuleCode { get; set; }
        public int RoleId { get; set; }
    }
}
