/*
 * Groups Policy rows under a named feature with a display type; the constructor starts Policies as
 * an empty set.
 */
namespace EldeLin.Domain.InventoryQuavoto;

public class FeaturesPolicy
{
    public FeaturesPolicy()
    {
        Policies = new HashSet<Policy>();
    }
    public byte Id { get; set; }
    public string? PolicyName { get; set; }
    public byte DisplayType { get; set; }

    public virtual ICollection<Policy> Policies { get; set; }
}
