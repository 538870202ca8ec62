namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class TaxDeclarationHeaderDto
    {
        public string Code { get; set; }
        public string Description { get; set; }
        public List<TaxDeclarationDetailDto> Details { get; set; } = new();
        public DateTime DocumentDate { get; set; } = DateTime.Today;
        public DateTime FromDate { get; set; } = DateTime.Today;
        public int Id { get; set; }
        public double PrevPeriodAdjustment { get; set; }
        public double PrevTaxPaid { get; set; }
        public int StatusId { get; set; }
        public string StatusName { get; set; }
        public DateTime ToDate { get; set; } = DateTime.Today;

        /// <summary>
        /// A copy to restore when an edit is discarded; its lists are new lists, so edits to
        /// the original's lists do not reach it.
        /// </summary>
        public TaxDeclarationHeaderDto Clone()
        {
            var copy = (TaxDeclarationHeaderDto)MemberwiseClone();
            copy.Details = Details?.ToList();
            return copy;
        }
    }
}
