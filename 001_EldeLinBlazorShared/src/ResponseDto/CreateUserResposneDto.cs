/*
 * Success flag together with the created user's UserDto.
 */
namespace EldeLin.Blazor.Shared.ResponseDto
{
    public class CreateUserResposneDto
    {
        public bool Success { get; set; }
        public UserDto User { get; set; }
    }
}
