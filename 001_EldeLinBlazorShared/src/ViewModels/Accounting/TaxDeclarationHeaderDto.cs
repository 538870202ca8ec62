namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class TaxDeclarationHeaderDto
    {
        public string Code { get; set; }
        public List<TaxDeclarationDetailDto> Details { get; set; }
        public DateTime? FromDate { get; set; }
        public int Id { get; set; }
        public double PrevPeriodAdjustment { get; set; }
        public double PrevTaxPaid { get; set; }
        public DateTime? ToDate { get; set; }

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
