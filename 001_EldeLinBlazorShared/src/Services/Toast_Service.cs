namespace EldeLin.Blazor.Shared.Services
{
    /// <summary>
    /// Registered beside Blazored's IToastService, which the screens call directly with a
    /// Toast_Level's matching method; it has no members yet.
    /// </summary>
    public class Toast_Service
    {
    }
}
