/*
 * A report field reduced to its id.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class ReportFieldView
    {
        public int Id { get; set; }
    }
}
