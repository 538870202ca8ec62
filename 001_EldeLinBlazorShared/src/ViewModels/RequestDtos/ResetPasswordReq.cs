/*
 * Request carrying a reset token, the new password and its confirmation.
 */
namespace EldeLin.Blazor.Shared.ViewModels.RequestDtos
{
    public class ResetPasswordReq
    {
        public string ConfirmPassword { get; set; }
        public string Password { get; set; }
        public string ResetToken { get; set; }
    }
}
