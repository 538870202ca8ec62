namespace EldeLin.Blazor.Shared.ViewModels
{
    /// <summary>
    /// Options handed to the report designer script: the address of its report service.
    /// </summary>
    public class BoldReportDesignerOptions
    {
        public string ServiceURL { get; set; }
    }
}
