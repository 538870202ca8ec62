/*
 * Pairs one optional module code with the plan type identified by PlanTypeId.
 */
namespace EldeLin.Domain.Catalog;

public class TenantPlanTypesModule
{
    public string? ModuleCode { get; set; }
    public byte PlanTypeId { get; set; }

    //Navigation properties
    public virtual TenantPlanType? PlanType { get; set; }
}
