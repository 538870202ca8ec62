/*
 * Describes one customer tenant with contact details, sign-up token and hash, activation and
 * renewal flags, user and device limits and an optional expiry date. PlanTypeId and BillingCycleId
 * are bytes matching the byte IDs of TenantPlanType and TenantBillingCycle, and the collections
 * hold connection settings, terminations and charges that refer back to this tenant.
 */
namespace EldeLin.Domain.Catalog;

public class Tenant
{
    public int ID { get; set; }
    public string Name { get; set; } = string.Empty;
    public string BusinessName { get; set; } = string.Empty;
    public string BusinessEmail { get; set; } = string.Empty;
    public string PhoneNumber { get; set; } = string.Empty;
    public string CountryCode { get; set; } = string.Empty;
    public string Token { get; set; } = string.Empty;
    public string SignUpHash { get; set; } = string.Empty;
    public DateTime CreatedDate { get; set; }
    public bool Active { get; set; }
    public byte PlanTypeId { get; set; }
    public byte BillingCycleId { get; set; }
    /// <summary>
    /// Null means no user count was recorded, unlike NumberOfDevices, which is a plain int and so
    /// defaults to 0.
    /// </summary>
    public int? NumberOfUsers { get; set; }
    public bool IsPosRequired { get; set; }
    public int NumberOfDevices { get; set; }
    public bool IsAccountActivated { get; set; }
    public bool AutoRenewal { get; set; }
    public DateTime? ExpiryDate { get; set; }

    //Navigation properties
    public ICollection<SqlServerSetting> SqlServerSettings { get; set; } = new List<SqlServerSetting>();
    public ICollection<TenantTermination> TenantTerminations { get; set; } = new List<TenantTermination>();
    public TenantPlanType? PlanType { get; set; }
    public TenantBillingCycle? BillingCycle { get; set; }
    public ICollection<TenantCharge> TenantCharges { get; set; } = new List<TenantCharge>();
}
