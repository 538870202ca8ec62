// Stand-in for Neodynamic.Blazor's JSPrintManager: the link to the print service installed on the user's machine.
namespace Neodynamic.Blazor.JSPrintManager
{
    /// <summary>
    /// Plain stand-in for the client of the local print service (a device this build cannot
    /// reach). It reports its status honestly: no print service runs here, so a start ends in
    /// <see cref="JSPMWSStatus.Closed"/>, no printers are listed and no job can be sent.
    /// </summary>
    public class JSPrintManager
    {
        public JSPMWSStatus Status { get; private set; } = JSPMWSStatus.Closed;

        /// <summary>Names of the printers installed on the client; empty until a service lists them.</summary>
        public string[] Printers { get; private set; } = Array.Empty<string>();

        public event Action OnStatusChanged;

        public event Action OnGetPrinters;

        /// <summary>
        /// Tries to reach the print service at host:port, with the given licence address. There is
        /// none to reach, so the status is Closed and OnStatusChanged is raised.
        /// </summary>
        public void Start(string licenseUrl, int port, string host, bool autoReconnect)
        {
            Status = JSPMWSStatus.Closed;
            OnStatusChanged?.Invoke();
        }

        /// <summary>Asks for the installed printers. Without a service there are none.</summary>
        public void TryGetPrinters()
        {
            Printers = Array.Empty<string>();
            OnGetPrinters?.Invoke();
        }

        /// <summary>Sends a job to the print service; fails while no service is connected.</summary>
        public void SendClientPrintJob(ClientPrintJob clientPrintJob)
        {
            if (Status != JSPMWSStatus.Open)
            {
                throw new InvalidOperationException("No print service is connected: the print job was not sent.");
            }
        }
    }

    public enum JSPMWSStatus
    {
        Open,
        Closed,
        Blocked
    }
}
