/*
 * Carries the email and password sent to log in.
 */
namespace EldeLin.Blazor.Shared.RequestDto
{
    public class LogInRequestDto
    {
        public string Email { get; set; }
        public string Password { get; set; }
    }
}
