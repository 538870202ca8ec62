/*
 * Holds one user's session on a shift. Start and end dates are nullable, so either may be unset.
 */
namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class PosUserSessionView
    {
        public int Id { get; set; }

        public int UserId { get; set; }

        public int ShiftId { get; set; }

        public int ShiftUserId { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }

    }
}
