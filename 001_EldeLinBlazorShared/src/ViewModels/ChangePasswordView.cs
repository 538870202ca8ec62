namespace EldeLin.Blazor.Shared.ViewModels
{
    /// <summary>
    /// The signed-in user's own password change, as the change-password dialog sends it.
    /// </summary>
    public class ChangePasswordView
    {
        public string CurrentPassword { get; set; }
        public string NewPassWord { get; set; }
    }
}
