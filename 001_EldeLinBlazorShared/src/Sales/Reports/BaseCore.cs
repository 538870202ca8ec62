namespace EldeLin.Blazor.Shared.Sales.Reports
{
    public static class BaseCore
    {
        /// <summary>
        /// The module a page belongs to, as the caller id of its explanation panel (which colours
        /// the panel after the module): the sales reports are in the sales module.
        /// </summary>
        public enum ScreenEnum
        {
            SalesReportM = 7,
        }
    }
}
