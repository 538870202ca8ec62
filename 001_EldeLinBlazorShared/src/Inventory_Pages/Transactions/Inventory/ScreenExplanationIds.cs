namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory
{
    /// <summary>
    /// Screen ids of the explanation panel (ScreenExplantionComp.Screenid), as the details pages
    /// pass them as numbers (231 the accounting GRN, 171 the delivery notes).
    /// </summary>
    public enum ScreensMdl
    {
        DeliveryNotes = 171,
        GRNAcc = 231,
        IssueDeliveryOrders = 233,
    }

    /// <summary>
    /// Custom explanation ids of the explanation panel (ScreenExplantionComp.Customid): one text
    /// per list (M) or details (D) page of a screen.
    /// </summary>
    public enum ExplanationCustomId
    {
        Acc_grn = 86,
        DnoteAcc = 135,
        IdoM = 303,
        IdoD = 304,
        DMR_ID = 305,
    }
}
