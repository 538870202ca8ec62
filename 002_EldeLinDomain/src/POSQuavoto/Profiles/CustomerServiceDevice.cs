/*
 * Lists a named device by IP address string under a POS profile, keyed by short ids.
 */
namespace EldeLin.Domain.POSQuavoto.Profiles;
public class CustomerServiceDevice
{
    public short Id { get; set; }
    public short PosProfileId { get; set; }
    public string? DeviceIpAddress { get; set; }
    public string? DeviceName { get; set; }
}
