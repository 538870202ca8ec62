/*
 * Carries a list of user ids in the property UserId.
 */
namespace EldeLin.Blazor.Shared.RequestDto
{
    public class UpdateUserActivityDto
    {
        public List<int> UserId { get; set; }
    }
}
