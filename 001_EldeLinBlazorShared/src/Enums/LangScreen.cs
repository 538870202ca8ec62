namespace EldeLin.Blazor.Shared.Enums
{
    /// <summary>
    /// Screens whose word dictionary and explanations a page loads, by screen id.
    /// </summary>
    public enum LangScreen
    {
        AccChart = 63,
    }
}
