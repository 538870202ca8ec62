namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    /// <summary>
    /// A loyalty customer of the point of sale: contact, registration and points with their history.
    /// </summary>
    public class PosCustomerView
    {
        public string Barcode { get; set; }
        public string Contact { get; set; }
        public string CountryCode { get; set; }
        public string? Email { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public List<PosCustomerPtsView>? PosCustomersPts { get; set; }
        public DateTime RegistrationDate { get; set; }
        public short? RegistrationLocation { get; set; }
        public string RegistrationLocationName { get; set; }
        public int RegistrationType { get; set; }
        public string RegistrationTypeName { get; set; }
        public double TotalRoyaltyPts { get; set; }
    }

    /// <summary>
    /// Points a customer received (or spent, when negative) on an invoice or as a bonus.
    /// </summary>
    public class PosCustomerPtsView
    {
        public int Id { get; set; }
        public int PosCustomersId { get; set; }
        public string InvoiceHeaderGuid { get; set; }
        public string InvoiceCode { get; set; }
        public string InvoiceBarcode { get; set; }
        public int CashierId { get; set; }
        public string CashierName { get; set; }
        public DateTime TransactionDate { get; set; }
        public string LocationName { get; set; }
        public short? PosProfileId { get; set; }
        public double NetAmount { get; set; }
        public double PtsReceived { get; set; }
        public string Description { get; set; }
    }
}
