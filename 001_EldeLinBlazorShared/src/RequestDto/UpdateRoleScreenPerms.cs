/*
 * Request type with no members; an instance serializes as an empty JSON object.
 */
namespace EldeLin.Blazor.Shared.RequestDto
{
    public class UpdateRoleScreenPerms
    {
    }
}
