namespace EldeLin.Blazor.Shared.ViewModels
{
    /// <summary>
    /// Module codes a document names for its attachments and help texts.
    /// </summary>
    public static class Modules
    {
        public const string Accounts = "ACC";
    }
}
