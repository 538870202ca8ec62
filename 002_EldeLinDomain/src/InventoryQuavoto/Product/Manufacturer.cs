/*
 * A manufacturer with a required name of at most 50 characters, tied to one country through
 * CountryId. Its short Id matches ProductMaster.ManufacturerId.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using EldeLin.Domain.Entities;

namespace EldeLin.Domain.InventoryQuavoto.Product
{
    public class Manufacturer
    {
        public short Id { get; set; }
        [Required]
        [MaxLength(50)]
        public string ManufacturerName { get; set; }
        public byte CountryId { get; set; }
        public virtual Country Country { get; set; }
    }
}
