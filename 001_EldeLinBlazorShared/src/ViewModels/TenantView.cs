using EldeLin.Domain.Catalog;

namespace EldeLin.Blazor.Shared.ViewModels
{
    public class TenantView
    {
        public string BusinessEmail { get; set; }
        public string BusinessName { get; set; }
        public TenantView Clone() => (TenantView)MemberwiseClone();
        public string CountryCode { get; set; }
        public DateTime CreatedDate { get; set; }
        public int ID { get; set; }
        public bool IsPosRequired { get; set; }
        public string Name { get; set; }
        public int NumberOfDevices { get; set; }
        public int? NumberOfUsers { get; set; }
        public string PhoneNumber { get; set; }
        public int PlanTypeId { get; set; }
        public List<SqlServerSetting> SqlServerSettings { get; set; } = new();
        public ICollection<TenantTermination> TenantTerminations { get; set; }
    }
}
