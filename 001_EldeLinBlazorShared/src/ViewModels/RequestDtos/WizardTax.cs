namespace EldeLin.Blazor.Shared.ViewModels.RequestDtos
{
    public class WizardTax
    {
        public string Type { get; set; }
    }
}
