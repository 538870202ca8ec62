/*
 * Holds an optional batch size for one Policy, linked by PolicyId.
 */
namespace EldeLin.Domain.InventoryQuavoto;

public class PolicyBatch
{
    public byte Id { get; set; }
    public byte PolicyId { get; set; }
    public double? BatchSize { get; set; }

    public Policy Policy { get; set; }
}
