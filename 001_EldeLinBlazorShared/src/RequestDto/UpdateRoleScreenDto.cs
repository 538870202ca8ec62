/*
 * Pairs a role id with a screen code for a role-screen update.
 */
namespace EldeLin.Blazor.Shared.RequestDto
{
    public class UpdateRoleScreenDto
    {
        public int RoleId { get; set; }
        public string ScreenCode { get; set; }
    }
}
