namespace EldeLin.Blazor.Shared.ViewModels
{
    /// <summary>
    /// The figures of the users and roles dashboard.
    /// </summary>
    public class USRMDashboardView
    {
        public int NumberofCompanies { get; set; }
        public int NumberofLocations { get; set; }
        public int NumberofUsers { get; set; }
        public int NumberofActiveUsers { get; set; }
        /// <summary>
        /// The company whose e-store is on; empty when none is.
        /// </summary>
        public string EComActiveInCompany { get; set; }
    }
}
