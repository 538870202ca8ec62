namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    /// <summary>
    /// Delivery settings of a POS profile: drivers, time slot and the daily delivery hours.
    /// </summary>
    public class PosDeliveryProfileView
    {
        public PosDeliveryProfileView Clone() => (PosDeliveryProfileView)MemberwiseClone();
        public short Id { get; set; }
        public short PosProfileId { get; set; }
        public short DriverCount { get; set; }
        public short TimeSlot { get; set; }
        public DateTime DeliveryStartDate { get; set; }
        public DateTime DeliveryEndDate { get; set; }
    }
}
