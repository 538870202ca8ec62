namespace EldeLin.Blazor.Shared.ViewModels
{
    /// <summary>
    /// One named connection string of a tenant. TempKey tells the rows of the tenant's grid apart
    /// before the new ones have an ID.
    /// </summary>
    public class SqlServerSettingView
    {
        public int ID { get; set; }
        public string TempKey { get; set; } = Guid.NewGuid().ToString();
        public int TenantID { get; set; }
        public string Application { get; set; } = string.Empty;
        public string ConnectionStringName { get; set; } = string.Empty;
        public string ConnectionString { get; set; } = string.Empty;
        public string Version { get; set; } = string.Empty;
    }

    /// <summary>
    /// A tenant's connection string as the edit form shows it: the name picked from the known
    /// connection string types and the parts of the string one by one.
    /// </summary>
    public class SqlServerSettingViewV2
    {
        public int ID { get; set; }
        public string TempKey { get; set; } = Guid.NewGuid().ToString();
        public int TenantID { get; set; }
        public string Application { get; set; } = string.Empty;
        public string ConnectionStringName { get; set; } = string.Empty;
        public int ConnectionStringNameId { get; set; }
        public string Version { get; set; } = string.Empty;
        public string Server { get; set; } = string.Empty;
        public string UserID { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;
        public string InitialCatalog { get; set; } = string.Empty;
        public bool TrustServerCertificate { get; set; }
    }

    public class ConnectionStringType
    {
        public int ID { get; set; }
        public string Name { get; set; } = string.Empty;
    }

    public class TenantPlanTypeView
    {
        public byte ID { get; set; }
        public string Name { get; set; }
        public string ForeignName { get; set; }
    }

    public class TenantBillingCycleView
    {
        public byte ID { get; set; }
        public string Name { get; set; }
        public string ForeignName { get; set; }
    }
}
