/*
 * Holds a template id and the two account ids that a switch request names.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class SwitchTemplateAccountsDto
    {
        public int TemplateId { get; set; }
        public int AccountId1 { get; set; }
        public int AccountId2 { get; set; }
    }
}
