namespace EldeLin.Blazor.Shared.PointofSales
{
    /// <summary>
    /// Screen ids of the point-of-sale screens, as the explanation panel and the dictionaries take them.
    /// </summary>
    public static class ScreenId
    {
        public const int ConcilReport = 244;
    }

    /// <summary>
    /// Caller id the point-of-sale screens give the explanation panel.
    /// </summary>
    public static class ScreenCaller
    {
        public const int ScreenId = 5;
    }

    /// <summary>
    /// Caller kinds the explanation panel takes; a point-of-sale screen calls it as a screen.
    /// </summary>
    public enum CallerEnum
    {
        screen = 5,
    }

    public enum Screens
    {
        PosInvoiceLookup = 1334,
    }

    /// <summary>
    /// Dictionary ids of the point-of-sale screens' words.
    /// </summary>
    public enum Languages
    {
        POS_InvoiceLookupScreen = 1334,
    }

    public enum DictonaryBlazor
    {
        Pos_Invoice_Fields_Name = 1337,
    }
}
