/*
 * A tenant as a short listing shows it: business name, plan and billing cycle by id and name,
 * subscription status, counts of users and devices, grace period, days since creation and to
 * expiry, refund reason, and flags for POS, production and a pending request.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class TenantMinimalView
    {
        public int BillingCycleId { get; set; }
        public string BillingCycleName { get; set; }
        public string BusinessName { get; set; }
        public string ClientSubscriptionStatus { get; set; }
        public DateTime CreatedDate { get; set; }
        public int DaysSinceCreation { get; set; }
        public int DaysToExpire { get; set; }
        public int ExistingMachines { get; set; }
        /// <summary>
        /// Text, while ExistingMachines is a number.
        /// </summary>
        public string ExistingUsers { get; set; }
        public int GracePeriod { get; set; }
        public bool IsPendingRequest { get; set; }
        public bool IsPosRequired { get; set; }
        public bool IsProduction { get; set; }
        public int NumberOfDevices { get; set; }
        public int NumberOfUsers { get; set; }
        public int PlanTypeId { get; set; }
        public string PlanTypeName { get; set; }
        public int ProcessId { get; set; }
        public string RefundReason { get; set; }
        public int RefundReasonId { get; set; }
    }
}
