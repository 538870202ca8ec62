/*
 * A chart template, given as an id and a name.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class ChartTemplateType
    {
        public int Id { get; set; }
        public string TemplateName { get; set; }
    }
}
