namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class GroupedInvoicePaymentDto
    {
        public int TypeId { get; set; }
    }
}
