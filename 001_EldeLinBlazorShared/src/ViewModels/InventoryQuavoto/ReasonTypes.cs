/*
 * Data model for a reason type whose defaults are set on construction: Qty and Cost start false,
 * Stock and AllowVoucherCreation start true, AccountsShownId is 3 and ReasonTypeCategoryId is 1.
 */
using System.ComponentModel.DataAnnotations;

namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    public class ReasonTypes
    {
        public byte Id { get; set; }

        [Required]
        [StringLength(64)]
        public string Reason { get; set; }


        public int? CreditAccount { get; set; }

        public bool? Qty { get; set; } = false;


        public bool? Cost { get; set; } = false;


        public bool? Stock { get; set; } = true;


        public byte? AccountsShownId { get; set; } = 3;


        public bool AllowVoucherCreation { get; set; } = true;


        public bool IsSystemGenerated { get; set; }

        public byte ReasonTypeCategoryId { get; set; } = 1;


    }
}
