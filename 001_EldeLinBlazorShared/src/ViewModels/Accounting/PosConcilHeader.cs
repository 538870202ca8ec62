namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class PosConcilHeader
    {
        public double Amount { get; set; }
        public string Comments { get; set; }
        public DateTime Date { get; set; }
        public string Description { get; set; }
        public List<PosConcilDetail> Details { get; set; }
        public int? DocumentId { get; set; }
        public string ExternalCode { get; set; }
        public int Id { get; set; }
        public bool IsPosted { get; set; }
        public int StatusId { get; set; }
        public string StatusName { get; set; }
        public string VoucherCode { get; set; }
        public List<VoucherDetail> VoucherDetails { get; set; }

        /// <summary>
        /// A copy to restore when an edit is discarded; its lists are new lists, so edits to
        /// the original's lists do not reach it.
        /// </summary>
        public PosConcilHeader Clone()
        {
            var copy = (PosConcilHeader)MemberwiseClone();
            copy.Details = Details?.ToList();
            copy.VoucherDetails = VoucherDetails?.ToList();
            return copy;
        }
    }
}
