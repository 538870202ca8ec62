/*
 * A tenant with its contact details, plan and billing cycle, user and device counts, renewal and
 * expiry, its connection strings and its termination records.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class TenantView
    {
        public bool Active { get; set; }
        public bool AutoRenewal { get; set; }
        public byte BillingCycleId { get; set; }
        public string BillingCycleName { get; set; }
        public string BusinessEmail { get; set; }
        public string BusinessName { get; set; }
        /// <summary>
        /// Shallow copy: both lists stay shared with the original, so adding or removing items
        /// shows in both.
        /// </summary>
        public TenantView Clone() => (TenantView)MemberwiseClone();
        public string CountryCode { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public int ID { get; set; }
        public bool IsPosRequired { get; set; }
        public string Name { get; set; }
        public int NumberOfDevices { get; set; }
        public int? NumberOfUsers { get; set; }
        public string PhoneNumber { get; set; }
        public byte PlanTypeId { get; set; }
        public string PlanTypeName { get; set; }
        public List<SqlServerSettingView> SqlServerSettings { get; set; } = new();
        public List<TenantTerminationView> TenantTerminations { get; set; }
    }
}
