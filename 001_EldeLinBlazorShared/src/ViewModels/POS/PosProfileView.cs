/*
 * Settings of a POS profile: limits, expiry periods, header and footer text, delivery policies,
 * and lists of payments, policies, products and devices.
 */
namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class PosProfileView
    {
        /// <summary>
        /// Clone is shallow, so the copy shares the same lists with the original, and edits to
        /// those lists show in both. Only the scalar fields become independent.
        /// </summary>
        public PosProfileView Clone() => (PosProfileView)MemberwiseClone();
        /// <summary>
        /// Every collection starts as an empty list, and PosDeliveryPolicies starts as a new
        /// instance, so none is null unless null is assigned.
        /// </summary>
        public List<CustomerServiceDeviceView> CustomerServiceDevices { get; set; } = new();
        public double DefaultOpeningBalance { get; set; }
        public bool EnableDelivery { get; set; }
        public short Id { get; set; }
        public string LocationName { get; set; }
        public int NumberOfPrints { get; set; }
        public int PosConnectionChecksIntervarl { get; set; }
        public short MaximumQtyPermissible { get; set; }
        public short MaxDiscountPermissible { get; set; }
        public short ReplacementExpiryPeriod { get; set; }
        public short RefundExpiryPeriod { get; set; }
        public PosDeliveryProfileView PosDeliveryPolicies { get; set; } = new();
        public List<PosProfilePaymentView> PosProfilePayments { get; set; } = new();
        public List<PosProfilePolicyView> PosProfilePolicies { get; set; } = new();
        public List<PosProfileProductView> PosProfileProducts { get; set; } = new();
        public string Footer { get; set; }
        public string Header { get; set; }
    }
}
