using EldeLin.Domain.POSQuavoto.Profiles;

namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class PosProfileView
    {
        public PosProfileView Clone() => (PosProfileView)MemberwiseClone();
        public List<CustomerServiceDevice> CustomerServiceDevices { get; set; } = new();
        public double DefaultOpeningBalance { get; set; }
        public bool EnableDelivery { get; set; }
        public int Id { get; set; }
        public PosDeliveryProfile PosDeliveryPolicies { get; set; }
        public List<PosProfilePaymentView> PosProfilePayments { get; set; } = new();
        public List<PosProfilePolicy> PosProfilePolicies { get; set; } = new();
        public List<PosProfileProduct> PosProfileProducts { get; set; } = new();
        public string Footer { get; set; }
        public string Header { get; set; }
    }
}
