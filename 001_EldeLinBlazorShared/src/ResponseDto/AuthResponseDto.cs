/*
 * Result of an auth call: a success flag and a message.
 */
namespace EldeLin.Blazor.Shared.ResponseDto
{
    public class AuthResponseDto
    {
        public bool IsSuccessfull { get; set; }
        public string Message { get; set; }
    }
}
