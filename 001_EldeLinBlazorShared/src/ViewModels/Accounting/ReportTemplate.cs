namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class ReportTemplate
    {
        public bool Default { get; set; }
        public short Id { get; set; }
        public string Name { get; set; }
        public byte? ReportTypeId { get; set; }

        /// <summary>
        /// A copy to restore when an edit is discarded.
        /// </summary>
        /// </summary>
        public ReportTemplate Clone() => (ReportTemplate)MemberwiseClone();
    }
}
