/*
 * A ticket status text paired with a color for showing it.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class TicketStatusView
    {
        public string Color { get; set; }
        public string Status { get; set; }
    }
}
