/*
 * Request to rename a role, with an optional department id.
 */
namespace EldeLin.Blazor.Shared.ViewModels.RequestDtos
{
    public class UpdateRoleDetailsDto
    {
        public int? DepartmentId { get; set; }
        public int RoleId { get; set; }
        public string RoleName { get; set; }
    }
}
