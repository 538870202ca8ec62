/*
 * A division, identified only by its Id.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class DivisionView
    {
        public int Id { get; set; }
    }
}
