namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    /// <summary>
    /// One cashier's sales statement for a shift: opening balance, cash and foreign-currency
    /// sales, discounts and returns.
    /// </summary>
    public class ConcilReportView
    {
        public int Id { get; set; }
        public int? UserId { get; set; }
        public int? UserShiftId { get; set; }
        public string UserName { get; set; }
        public double OpeningBalance { get; set; }
        public double Cash { get; set; }
        public double FX { get; set; }
        public double Discount { get; set; }
        public double Returns { get; set; }
    }
}
