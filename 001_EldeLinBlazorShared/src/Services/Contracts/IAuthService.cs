/*
 * Declares the asynchronous authentication contract. Register and Login both return an
 * AuthResponseDto, while Logout, ResetPassword and ForgotPassword return a bare Task. Menu and
 * permission lookups return a UserMenuViewModel list or string-to-string dictionaries, keyed by a
 * module code or a screen name.
 */
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.RequestDtos;

namespace EldeLin.Blazor.Shared.Services.Contracts
{
    public interface IAuthService
    {
        Task<AuthResponseDto> Register(RegistrationRequestDto registrationRequestDto);
        Task<AuthResponseDto> Login(LogInRequestDto logInRequestDto);
        Task Logout();
        Task<List<UserMenuViewModel>> GetUserMenus();
        Task<Dictionary<string,string>> GetViewableModuleScreen(string ModuleCode);
        Task<Dictionary<string, string>> GetUserScreenPerms(string userScreenName);
        Task ResetPassword(ResetPasswordReq resetPassword);
        Task ForgotPassword(string Email, string urifromheader);
        Task<bool> IsAdmin();
    }
}
