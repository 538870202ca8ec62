namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    /// <summary>
    /// A customer service device of a POS profile, by name and IP address.
    /// </summary>
    public class CustomerServiceDeviceView
    {
        public CustomerServiceDeviceView Clone() => (CustomerServiceDeviceView)MemberwiseClone();
        public short Id { get; set; }
        public short PosProfileId { get; set; }
        public string DeviceIpAddress { get; set; }
        public string DeviceName { get; set; }
    }
}
