namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class PosInvoiceDesignerView
    {
        public PosInvoiceDesignerView Clone() => (PosInvoiceDesignerView)MemberwiseClone();
    }
}
