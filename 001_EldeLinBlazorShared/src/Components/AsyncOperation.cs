namespace EldeLin.Blazor.Shared.Components
{
    /// <summary>
    /// Renders nothing: it only runs AsyncOpertaion after its first render (AsyncOpration.razor.cs).
    /// </summary>
    public partial class AsyncOperation : ComponentBase
    {
    }
}
