/*
 * Holds one transaction line for display and editing, and derives its net values from Amount,
 * DiscountAmount, TaxAmount, HeaderTaxType and CurrencyRate. The private _Net does the core work:
 * when HeaderTaxType is 1, tax is left out, otherwise TaxAmount is added to Amount, and the
 * discount is then subtracted. FxNet returns _Net unchanged, while Net scales it by CurrencyRate,
 * and FxNetAfterDiscount ignores tax entirely. The derived properties have empty setters, so any
 * value assigned to them is discarded and they are always recomputed from their inputs.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    public class TransactionDetailParentView
    {
        #region Properties
        public int Id { get; set; }

        public int Index { get; set; }

        public byte UnitOfMeasuresId { get; set; }

        public string UnitName { get; set; } = string.Empty;

        public int ProductId { get; set; }

        public string ProductCode { get; set; }

        public double? FreeOfCost { get; set; } = 0;

        public bool? ExactQty { get; set; } = false;

        public double Qty { get; set; }

        public double? Price { get; set; } = 0;

        public double UnitCost { get; set; }

        public double? Cost { get; set; }


        public double? Retail { get; set; }

        public byte? HeaderTaxType { get; set; }

        public double? LineNumber { get; set; }

        public double? DiscountAmount { get; set; }

        public double? DiscountPercentage { get; set; }

        public double? TaxAmount { get; set; }

        public double? TaxPercentage { get; set; }

        public double? Amount { get; set; }

        public byte? TaxId { get; set; }

        public byte ProductCodeTypeId { get; set; }

        /// <summary>
        /// Each new instance gets its own Guid, so two lines with the same Id or LineNumber still
        /// differ by TempKey.
        /// </summary>
        public Guid TempKey { get; set; } = Guid.NewGuid();

        public decimal CurrencyRate { get; set; } = 1;

        public bool HasProduct { get; set; } = true;
        #endregion
        #region FX

        public double? FxNetAfterDiscount
        {
            get
            {
                // A null or zero discount returns Amount unchanged, and a null Amount yields null
                // either way; Amount 100 with discount 15 gives 85.
                return DiscountAmount != null && DiscountAmount != 0 ? Amount - DiscountAmount : Amount;
            }
            set { }
        }

        public double? FxNet
        {
            get
            {
                return _Net;
            }
            set { }
        }
        #endregion
        #region Locale
        private double? _Net
        {
            get
            {
                double? value;
                double DiscountAmountValue;
                double TaxAmountValue = TaxAmount.GetValueOrDefault();

                // Amount 100, TaxAmount 10 and discount 5 give 95 when HeaderTaxType is 1 and 105
                // otherwise; a null Amount makes the result null.
                if (HeaderTaxType == 1)
                {
                    value = Amount;
                    DiscountAmountValue = DiscountAmount.GetValueOrDefault();
                }
                else
                {
                    value = Amount + TaxAmountValue;
                    DiscountAmountValue = DiscountAmount.GetValueOrDefault();
                }
                return value - DiscountAmountValue;
            }
            set { }

        }
        #endregion
        #region Exposed Properties        
        public double? Net
        {
            get
            {
                // CurrencyRate is a decimal and is cast to double before scaling, so rate 2 with
                // _Net 105 gives 210, while a null _Net stays null.
                return (double)CurrencyRate * _Net;
            }
            set { }
        }
        #endregion
        #region Constants
        public string ProductName { get; set; }


        public string CategoryName { get; }
        #endregion
        #region Methods
        public string GetElementId(string feildName)
        {
            // A null LineNumber leaves only the field name and the underscore, for example "Qty_".
            return feildName + "_" + LineNumber;
        }
        #endregion
    }
}
