/*
 * Describes one quotation line: product identifiers and descriptions, price, quantity, tax and
 * amount, tied to its header by PosQuotationHeaderid. Amount, Tax and DiscountAmount are stored as
 * given; nothing here derives them from Price and Quantity.
 */
namespace EldeLin.Domain.POSQuavoto.PosQuotation;
public class PosQuotationDetail
{
    public int Id { get; set; }
    public int PosQuotationHeaderid { get; set; }
    public int ProductBarcodeId { get; set; }
    public string? ProductCode { get; set; }
    public string? ProductDescription { get; set; }
    public string? ProductDescription2 { get; set; }
    public double Price { get; set; }
    public double Quantity { get; set; }
    /// <summary>
    /// A byte, so tax ids run from 0 to 255, with null left for no id set.
    /// </summary>
    public byte? TaxId { get; set; }
    public double Tax { get; set; }
    public double Amount { get; set; }
    public double? DiscountAmount { get; set; }
    public double? TaxPercentage { get; set; }

    public virtual PosQuotationHeader? PosQuotationHeader { get; set; }
}
