namespace EldeLin.Blazor.Shared.ViewModels
{
    /// <summary>
    /// A signature line on a screen's reports: the role that signs and the name printed.
    /// </summary>
    public class ReportsSignatureViewModel
    {
        public short Id { get; set; }
        public int? RoleId { get; set; }
        public string ScreenCode { get; set; }
        public string SignatureName { get; set; }
    }
}
