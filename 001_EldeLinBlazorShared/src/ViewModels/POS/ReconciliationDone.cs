/*
 * Two optional user ids, either of which may be null.
 */
namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class ReconciliationDone
    {
        public int? ShiftUserId { get; set; }
        public int? UserId { get; set; }
    }
}
