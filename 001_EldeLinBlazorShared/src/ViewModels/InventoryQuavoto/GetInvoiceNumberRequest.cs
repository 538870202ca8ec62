namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    /// <summary>Asks for the next numbers of a document table: its name and the column of its serial numbers.</summary>
    public class GetInvoiceNumberRequest
    {
        public string TableName { get; set; }
        public string SerialColumnName { get; set; }
    }

    /// <summary>The serial number the next document takes and the reference number shown for it.</summary>
    public class InvoiceNumber
    {
        public int SerialNumber { get; set; }
        public string ReferenceNumber { get; set; }
    }
}
