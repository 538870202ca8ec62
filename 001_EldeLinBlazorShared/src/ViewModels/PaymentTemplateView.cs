namespace EldeLin.Blazor.Shared.ViewModels
{
    public class PaymentTemplateView
    {
        public int Id { get; set; }
    }
}
