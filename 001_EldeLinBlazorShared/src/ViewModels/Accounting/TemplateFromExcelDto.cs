/*
 * Holds an account chart template built from a spreadsheet: its name, accounts and level mappings.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class TemplateFromExcelDto
    {
        public List<AccountChartTemplateExcel> Accounts { get; set; }
        public List<LevelMapping> Levels { get; set; }
        public string TemplateName { get; set; }
    }
}
