/*
 * A shipment method lookup with a byte Id and a required policy text.
 */
using System.ComponentModel.DataAnnotations;

namespace EldeLin.Domain.InventoryQuavoto.Setup
{
     public class ShipmentMethod
     {
          public byte Id { get; set; }
          [Required]
          public string ShipmentPolicy { get; set; }
     }
}
