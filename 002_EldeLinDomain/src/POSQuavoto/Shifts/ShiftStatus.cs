/*
 * Names a shift user status by byte Id and gathers the shift users holding it in a get-only list
 * created empty.
 */
namespace EldeLin.Domain.POSQuavoto.Shifts;

public class ShiftStatus
{
    public byte Id { get; set; }
    public string? StatusName { get; set; }

    // Navigation properties
    public virtual ICollection<ShiftUser> ShiftUsers { get; } = new List<ShiftUser>();
}
