namespace EldeLin.Blazor.Shared.ViewModels
{
    public class USRMDashboardView
    {
    }
}
