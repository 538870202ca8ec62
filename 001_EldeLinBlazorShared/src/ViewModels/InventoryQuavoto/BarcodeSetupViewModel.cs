/*
 * Holds a barcode generation rule for the setup screens, keeping the selected barcode type and
 * encoding both as byte ids and as optional nested lookup objects.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text;

namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    public class BarcodeSetupViewModel
    {
        public int Id { get; set; }
        public string RuleName { get; set; } = string.Empty;
        public byte BarcodeTypeId { get; set; } = 1;
        public string BarcodeTypeName { get; set; } = string.Empty;
        public BarcodeTypeDto BarcodeTypeDto { get; set; }
        public string Encoding { get; set; } = string.Empty;
        public byte BarcodeEncodingId { get; set; } = 1;
        public BarcodeEncodingDto BarcodeEncodingDto { get; set; }
        /// <summary>
        /// Starts at 1; nothing in these classes advances it, and BarcodeTypeId and
        /// BarcodeEncodingId are not kept in step with their nested DTOs.
        /// </summary>
        public int NextSequence { get; set; } = 1;
        public string BarcodePattern { get; set; } = string.Empty;
    }

    public class BarcodeTypeDto
    { 
        public byte Id { get; set; }
        public string TypeName { get; set; } = string.Empty;
        public string BarcodePrintType { get; set; } = string.Empty;
    }
    public class BarcodeEncodingDto
    {
        public byte Id { get; set; }
        public string EncodingMethod { get; set; } = string.Empty;
    }

}
