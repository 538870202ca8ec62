namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    /// <summary>
    /// A pricing entry as it is saved: the header with its lines, and the attached file's bytes.
    /// </summary>
    public class PricingEntryMasterRecord
    {
        public PricingEntryHeaderView Header { get; set; }
        public byte[]? UploadedAttachment { get; set; }
    }
}
