/*
 * Lookup of termination reasons named in two languages, each carrying a ShowInRefunding flag;
 * TenantTermination rows refer to it by TerminationReasonId.
 */
namespace EldeLin.Domain.Catalog;

public class TenantTerminationReason
{
    public byte Id { get; set; }
    public string TerminationReason { get; set; }  = string.Empty;
    public string TerminationReasonForeign { get; set; }

    public bool ShowInRefunding { get; set; }

    public ICollection<TenantTermination> TenantTerminations { get; set; } = new List<TenantTermination>();
}
