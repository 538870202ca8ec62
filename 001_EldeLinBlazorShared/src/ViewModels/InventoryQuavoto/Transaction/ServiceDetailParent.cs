namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction
{
    /// <summary>
    /// A service line of a document: the service, quantity and price, the discount, and the tax
    /// worked out by CalculateValues.
    /// </summary>
    public class ServiceDetailParent
    {
        public int Id { get; set; }
        public Guid TempKey { get; set; } = Guid.NewGuid();
        public int? ServiceId { get; set; }
        public string Description { get; set; }
        public double Qty { get; set; }
        public double Price { get; set; }
        public double DiscountAmount { get; set; }
        public double DiscountPercentage { get; set; }
        public byte? TaxType { get; set; }
        public byte? TaxId { get; set; }
        public double TaxAmount { get; set; }
        public double TaxPercentage { get; set; }
        public double TotalAmount { get; set; }

        /// <summary>
        /// Works out the tax and the total from price, quantity and discount under the document's
        /// tax type: 1 the price holds the tax, 2 the tax is added, 3 no tax. Example: price 50,
        /// qty 4, discount 20 and 10% added tax give tax 18 and total 198.
        /// </summary>
        public void CalculateValues(byte taxType, double taxPercentage)
        {
            var amount = Price * Qty - DiscountAmount;
            TaxPercentage = taxType == 3 ? 0 : taxPercentage;
            switch (taxType)
            {
                case 1:
                    TaxAmount = amount - amount / (1 + TaxPercentage / 100);
                    TotalAmount = amount;
                    break;
                case 2:
                    TaxAmount = amount * TaxPercentage / 100;
                    TotalAmount = amount + TaxAmount;
                    break;
                default:
                    TaxAmount = 0;
                    TotalAmount = amount;
                    break;
            }
        }
    }
}
