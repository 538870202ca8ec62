namespace EldeLin.Blazor.Shared.ViewModels
{
    public class EmailTypesView
    {
    }
}
