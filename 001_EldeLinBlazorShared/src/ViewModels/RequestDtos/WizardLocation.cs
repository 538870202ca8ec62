/*
 * A location name with an optional byte type.
 */
namespace EldeLin.Blazor.Shared.ViewModels.RequestDtos
{
    public class WizardLocation
    {
        public string Name { get; set; }
        public byte? Type { get; set; }
    }
}
