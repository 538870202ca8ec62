/*
 * Screen code and user id of a screen to remove from a user.
 */
namespace EldeLin.Blazor.Shared.RequestDto
{
    public class RemoveScreenFromUserRequestDto
    {
        public string ScreenCode { get; set; }
        public int userId { get; set; }
    }
}
