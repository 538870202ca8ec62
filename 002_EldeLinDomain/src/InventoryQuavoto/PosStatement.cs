/*
 * Records one amount against a POS payment type and a stock header, joined by PosPaymentTypeId and
 * StockHeaderId.
 */
using EldeLin.Domain.AccountingQuavoto.Setup;

namespace EldeLin.Domain.InventoryQuavoto;

public class PosStatement
{
    public int Id { get; set; }
    public byte PosPaymentTypeId { get; set; }
    public int StockHeaderId { get; set; }
    public double Amount { get; set; }
    public virtual PosPaymentType PosPaymentType { get; set; }
    public virtual StockHeader StockHeader { get; set; }
}
