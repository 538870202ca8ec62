/*
 * Pairs a user id with the role id to assign to it.
 */
namespace EldeLin.Blazor.Shared.RequestDto
{
    public class UpdateUserRoleDto
    {
        public int RoleId { get; set; }
        public int UserId { get; set; }
    }
}
