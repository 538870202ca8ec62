using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
using EldeLin.Blazor.Shared.helper;
namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets
{
    public partial class ProductMovementReport : ProductMovementReportBase
    {
        
    }
}
