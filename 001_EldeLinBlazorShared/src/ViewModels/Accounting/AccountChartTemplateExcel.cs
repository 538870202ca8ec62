using EldeLin.Domain.SeenCRM.SupportTicket;

namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class AccountChartTemplateExcel
    {
        public LevelLookUp? Level { get; set; }
    }
}
