namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class PosPaymentSetupView
    {
        public int Id { get; set; }
        public int LocationId { get; set; }
    }
}
