/*
 * A support ticket category by id, with its name and foreign name.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class SupportTicketCategoryStatusView
    {
        public string ForeignSupportCategoryName { get; set; }
        public int Id { get; set; }
        public string SupportCategoryName { get; set; }
    }
}
