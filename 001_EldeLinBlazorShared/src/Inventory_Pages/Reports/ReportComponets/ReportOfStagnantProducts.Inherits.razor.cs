using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Pages;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.SplitButtons;
using System.Text.Json;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets
{
    public partial class ReportOfStagnantProducts : ReportOfStagnantProductsBase
    {
        
    }
}
