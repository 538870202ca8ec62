/*
 * Carries contact number, email, password and user name for registering a new user.
 */
namespace EldeLin.Blazor.Shared.RequestDto
{
    public class RegistrationRequestDto
    {
        public string ContactNo { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string UserName { get; set; }
    }
}
