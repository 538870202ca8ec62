namespace EldeLin.ViewModels.Identity
{
    /// <summary>
    /// Which module hosts a shared screen (the CallerId the help panel and shared lists take).
    /// </summary>
    public enum CallerConstants
    {
        AccountingScreen = 1
    }
}
