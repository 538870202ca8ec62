/*
 * Role with id, name, optional department id and the number of users holding it.
 */
namespace EldeLin.Blazor.Shared.ResponseDto
{
    public class DetailedRoleDto
    {
        public int? DepartmentId { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public int UsersCount { get; set; }
    }
}
