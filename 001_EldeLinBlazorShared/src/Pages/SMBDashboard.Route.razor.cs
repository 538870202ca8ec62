using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.AccountingPages;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Charts;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using System.Text.Json;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Application.Shared;

namespace EldeLin.Blazor.Shared.Pages
{
    [Authorize]
    [Layout(typeof(AccountsLayout))]
    [Route("/SMBDashboard")]
    public partial class SMBDashboard
    {
    }
}
