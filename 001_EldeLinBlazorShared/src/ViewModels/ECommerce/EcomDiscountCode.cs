namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    /// <summary>
    /// A store discount code: the percentage it takes off and the dates it is valid.
    /// </summary>
    public class EcomDiscountCode
    {
        public int Id { get; set; }
        /// <summary>Row key of the grid, so new codes (Id 0) stay apart.</summary>
        public Guid TempKey { get; set; } = Guid.NewGuid();
        public string Code { get; set; }
        public double Percentage { get; set; }
        public DateTime StartDate { get; set; } = DateTime.Today;
        public DateTime EndDate { get; set; } = DateTime.Today;
        public bool IsActive { get; set; }
    }
}
