namespace EldeLin.Blazor.Shared.Enums
{
    /// <summary>
    /// Screens by their id in the system's screen list.
    /// </summary>
    public enum NSystem
    {
        TaxDeclaration = 313,
    }

    /// <summary>
    /// Which kind of screen explanation a page shows (the explanation's custom id); Approval shows
    /// the screen's own explanations.
    /// </summary>
    public enum EnumApprovalType
    {
        Approval,
    }

    /// <summary>
    /// The edition that shows a screen explanation, which gives the explanation its colours.
    /// </summary>
    public enum EnumExplainationCaller
    {
        Edition = 1,
    }
}
