namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    /// <summary>
    /// A product type a POS profile may sell.
    /// </summary>
    public class PosProfileProductView
    {
        public PosProfileProductView Clone() => (PosProfileProductView)MemberwiseClone();
        public short PosProfileId { get; set; }
        public string ProductTypeName { get; set; }
        public bool IsActive { get; set; }
    }
}
