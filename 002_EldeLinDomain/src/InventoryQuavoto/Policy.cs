/*
 * A named on/off policy under a feature; the constructor creates a fresh PolicyBatch, so every new
 * Policy carries one.
 */
namespace EldeLin.Domain.InventoryQuavoto;

public class Policy
{
    public Policy()
    {
        PolicyBatch = new PolicyBatch();
    }   
    public byte Id { get; set; }
    public string? PolicyName { get; set; }
    public string? PolicyForeignName { get; set; }
    public bool PolicyValue { get; set; }
    public byte FeatureId { get; set; }

    public FeaturesPolicy? Feature { get; set; }
    public PolicyBatch PolicyBatch { get; set; }
}
