/*
 * A tax percentage with an optional byte type.
 */
namespace EldeLin.Blazor.Shared.ViewModels.RequestDtos
{
    public class WizardTax
    {
        public byte? Type { get; set; }
        public decimal Percentage { get; set; }
    }
}
