namespace EldeLin.Blazor.Shared.Pages.HR
{
    /// <summary>
    /// The module a shared HR form is opened from, as the help panel's CallerId takes it.
    /// </summary>
    public enum FormCaller
    {
        AccountingHRSetup = 1,
        HRSetup = 4
    }
}
