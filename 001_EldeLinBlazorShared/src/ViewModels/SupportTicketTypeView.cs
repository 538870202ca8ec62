/*
 * A support ticket type by byte id, with its name and foreign name.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class SupportTicketTypeView
    {
        public string ForeignTicketTypeName { get; set; }
        public byte Id { get; set; }
        public string TicketTypeName { get; set; }
    }
}
