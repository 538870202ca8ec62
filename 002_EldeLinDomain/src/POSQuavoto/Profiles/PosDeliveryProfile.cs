/*
 * Holds one profile's delivery settings: a driver count, a start and end date, and a short
 * TimeSlot value, linked back to its profile by PosProfileId.
 */
namespace EldeLin.Domain.POSQuavoto.Profiles;

public class PosDeliveryProfile
{
    public short Id { get; set; }
    public short PosProfileId { get; set; }
    public short DriverCount { get; set; }
    public DateTime DeliveryStartDate { get; set; }
    public DateTime DeliveryEndDate { get; set; }
    public short TimeSlot { get; set; }

    public PosProfile? PosProfile { get; set; }
}
