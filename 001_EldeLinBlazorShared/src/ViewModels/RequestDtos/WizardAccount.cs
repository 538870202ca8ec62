/*
 * An account code with its byte account type id.
 */
namespace EldeLin.Blazor.Shared.ViewModels.RequestDtos
{
    public class WizardAccount
    {
        public string AccountCode { get; set; }
        public byte accountTypeId { get; set; }
    }
}
