/*
 * Links a report template to one of its hidden report fields.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class ReportTemplateHiddenFieldView
    {
        public int Id { get; set; }
        public int ReportFieldId { get; set; }
        public int ReportTemplateId { get; set; }
    }
}
