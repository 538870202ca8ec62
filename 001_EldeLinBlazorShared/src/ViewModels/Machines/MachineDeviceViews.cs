/*
 * Describe a machine and the devices attached to it. MachineDeviceView holds one device's type,
 * port, connection state, screen size, print margins and printer id. MachineView holds the
 * machine's name, remarks and optional device list.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Machines
{
    public class MachineDeviceView
    {
        public int MachineId { get; set; }
        public byte DeviceTypeId { get; set; }
        public int Port { get; set; }
        public int Number { get; set; }//No of Devices
        public string DeviceName { get; set; }
        public string Message { get; set; }
        public bool IsConnected { get; set; }
        public short? Screenheight { get; set; }
        public short? ScreenWidth { get; set; }
        public bool IsExtended { get; set; }
        public string? DeviceTypeName { get; set; }
        public short? LeftMargin { get; set; }
        public short? TopMargin { get; set; }
        public short? LinesPerPage { get; set; }
        public byte? PrinterId { get; set; }

        /// <summary>
        /// Memberwise copy; every member is a value or a string, so the copy can be edited without
        /// touching the original.
        /// </summary>
        public MachineDeviceView Clone()
        {
            return (MachineDeviceView)this.MemberwiseClone();
        }
    }

    public class MachineView
    {
        public int Id { get; set; }

        public string MachineName { get; set; }

        public string Remarks { get; set; } = string.Empty;

        public List<MachineDeviceView>? MachineDevices { get; set; }

        /// <summary>
        /// Memberwise copy: MachineDevices is shared with the original, so changes to the list or
        /// its devices show in both.
        /// </summary>
        public MachineView Clone()
        {
            return (MachineView)this.MemberwiseClone();
        }
    }
}
