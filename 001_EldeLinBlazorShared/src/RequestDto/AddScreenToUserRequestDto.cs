/*
 * Carries a screen code and a user id for adding that screen to the user.
 */
namespace EldeLin.Blazor.Shared.RequestDto
{
    public class AddScreenToUserRequestDto
    {
        public string ScreenCode { get; set; }
        public int UserId { get; set; }
    }
}
