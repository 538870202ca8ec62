/*
 * Where an asset stands on a date: its quantity, a mode, and an optional partner.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class AssetPositionView
    {
        public int AssetId { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// Although MemberwiseClone is a shallow copy, every member here is a value type, so the
        /// clone shares nothing with the source.
        /// </summary>
        public AssetPositionView GetClone() => (AssetPositionView)MemberwiseClone();
        public int Id { get; set; }
        public int Mode { get; set; }
        public int? PartnerId { get; set; }
        public double Qty { get; set; }
    }
}
