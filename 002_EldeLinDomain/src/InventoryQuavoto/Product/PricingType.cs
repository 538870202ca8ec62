/*
 * A pricing type lookup with a byte Id, which PricingEntryHeader.PricingTypeId refers to, and a
 * required name that starts empty.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using EldeLin.Domain.Entities;

namespace EldeLin.Domain.InventoryQuavoto.Product
{
     public class PricingType
     {
          public byte Id { get; set; }
          [Required]
          public string PricingTypeName { get; set; } = string.Empty;
     }
}
