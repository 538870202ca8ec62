/*
 * Links an account to a report template by their ids.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class TemplateAccount
    {
        public int AccountId { get; set; }
        public int ReportTemplateId { get; set; }
    }
}
