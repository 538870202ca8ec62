/*
 * A support ticket priority by byte id, with its name and foreign name.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class SupportTicketPriorityStatusView
    {
        public string ForeignPriorityName { get; set; }
        public byte Id { get; set; }
        public string PriorityName { get; set; }
    }
}
