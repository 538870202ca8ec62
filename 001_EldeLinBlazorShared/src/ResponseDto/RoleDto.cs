/*
 * Role id and name only, without department or user count.
 */
namespace EldeLin.Blazor.Shared.ResponseDto
{
    public class RoleDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
