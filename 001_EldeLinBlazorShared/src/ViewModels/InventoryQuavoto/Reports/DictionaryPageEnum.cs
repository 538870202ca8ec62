namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports
{
    /// <summary>
    /// Screen dictionary ids of the inventory reports (the words each report page shows), beside
    /// the ids the other report pages pass as numbers (215 product earning, 217 stagnant products...).
    /// </summary>
    public enum DictionaryPageEnum
    {
        InventoryReport = 207,
        DeterminationOfProductAging = 213,
        DeterminationOfProductAgingDetails = 214,
        InvoicingProfit = 216,
        MostActiveProduct = 218,
        MovementAccordingToCustomers = 220,
        MovementOfProductAccordingToPrices = 221,
    }
}
