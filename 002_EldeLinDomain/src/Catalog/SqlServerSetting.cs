/*
 * Stores one named SQL Server connection string for an application and tenant; TenantID is the key
 * that the Tenant navigation resolves, and Version is free text.
 */
namespace EldeLin.Domain.Catalog;

public class SqlServerSetting
{
    public int ID { get; set; }
    public int TenantID { get; set; }
    public string Application { get; set; } = string.Empty;
    public string ConnectionStringName { get; set; } = string.Empty;
    public string ConnectionString { get; set; } = string.Empty;
    public string Version { get; set; } = string.Empty;

    //Relation properties
    public Tenant? Tenant { get; set; }
}
