/*
 * Carries a token and its refresh token for a token refresh request.
 */
namespace EldeLin.Blazor.Shared.RequestDto
{
    public class RefreshTokenRequestDto
    {
        public string RefreshToken { get; set; }
        public string Token { get; set; }
    }
}
