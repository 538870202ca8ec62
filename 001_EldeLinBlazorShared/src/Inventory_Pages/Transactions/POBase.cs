/*
 * Component base that takes a document id and an optional status as parameters and holds a
 * ReportPDFView instance for the page. On initialization it only records whether a status was
 * supplied.
 */
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Syncfusion.Blazor.Inputs;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Grids;
using Blazored.Toast.Services;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using EldeLin.Blazor.Shared.helper;
using Syncfusion.Blazor.Navigations;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Syncfusion.Blazor.DropDowns;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.Services.Components;
using ISO3166;
using System.Text.Json;
using Microsoft.AspNetCore.SignalR.Client;
using static Syncfusion.Blazor.Navigations.TabAnimationSettings;
using Syncfusion.Blazor.SplitButtons;
using EldeLin.Blazor.Shared.AuthProvider;
using System.Security.Claims;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions
{
    public class POBase : ComponentBase
    {
        [Parameter]
        public int POId { get; set; }

        [Parameter]
        public string Status { get; set; }
        private bool IsDraft;

        protected override async Task OnInitializedAsync()
        {
            // Any non-null Status, whatever its text, marks the component as a draft; leaving the
            // parameter unset keeps IsDraft false.
            IsDraft = Status != null;

        }
        public ReportPDFView PDF { get; set; } = new ReportPDFView();
    }
}
