/*
 * Counts of approved users and of user requests.
 */
namespace EldeLin.Blazor.Shared.ResponseDto
{
    public class UsersCount
    {
        public int ApprovedUsersCount { get; set; }
        public int UserRequestsCount { get; set; }
    }
}
