namespace EldeLin.Blazor.Shared.Enums
{
    /// <summary>
    /// The screens' word dictionaries, by the id of the screen they belong to.
    /// </summary>
    public enum Dictionary
    {
        Currency = 65,
        FinancialTemplate = 68,
        FinancialPeriods = 71,
    }
}
