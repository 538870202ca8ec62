/*
 * A printer at one location for one company, with a required name and address, a connection type
 * string and a default flag. The byte Id allows values up to 255.
 */
using System.ComponentModel.DataAnnotations;

namespace EldeLin.Domain.InventoryQuavoto.Setup
{
    public class LocationPrinter
    {
        public byte Id { get; set; }
        public short LocationId { get; set; }
        [Required]
        public string PrinterName { get; set; }
        [Required]
        public string PrinterIpAdress { get; set; }
        public bool IsDefault { get; set; }
        public byte CompanyId { get; set; }
        public string ConnectionType { get; set; }
    }
}
