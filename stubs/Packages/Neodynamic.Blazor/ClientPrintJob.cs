// Stand-in for Neodynamic.Blazor's ClientPrintJob and client printers: a print job addressed to a printer of the user's machine.
namespace Neodynamic.Blazor.JSPrintManager
{
    public class ClientPrintJob
    {
        public string JobId { get; private set; }

        public ClientPrinter ClientPrinter { get; set; }

        /// <summary>Raw printer commands (for example ZPL) sent as they are.</summary>
        public string PrinterCommands { get; set; }

        public void GenerateUniqueId()
        {
            JobId = Guid.NewGuid().ToString("N");
        }
    }

    /// <summary>The printer a job goes to.</summary>
    public abstract class ClientPrinter
    {
    }

    /// <summary>The default printer of the user's machine.</summary>
    public class DefaultPrinter : ClientPrinter
    {
    }

    /// <summary>A printer installed on the user's machine, by name.</summary>
    public class InstalledPrinter : ClientPrinter
    {
        public string PrinterName { get; set; }
    }
}
