namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>A tax declaration as the declarations list shows it.</summary>
    public class TaxDeclarationDto
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public byte StatusId { get; set; }
        public string StatusName { get; set; }
    }
}
