/*
 * Holds a retrieval reason type's id and its name, which starts empty.
 */
namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class ReportRetrivalRznTypeView
    {
        public int Id { get; set; }
        public string ReasonName { get; set; } = string.Empty;
    }
}
