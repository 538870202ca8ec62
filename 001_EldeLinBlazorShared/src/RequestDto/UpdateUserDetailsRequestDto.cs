/*
 * Carries a user's id with a new display name, email, user name and IsPosUser flag.
 */
namespace EldeLin.Blazor.Shared.RequestDto
{
    public class UpdateUserDetailsRequestDto
    {
        public string DisplayName { get; set; }
        public string Email { get; set; }
        public bool IsPosUser { get; set; }
        public int UserId { get; set; }
        public string UserName { get; set; }
    }
}
