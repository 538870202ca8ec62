/*
 * An account type, given as an id and two names.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class AccountTypesView
    {
        public int Id { get; set; }
        public string TypeName { get; set; }
        public string TypeName2 { get; set; }
    }
}
