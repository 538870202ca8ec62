/*
 * Code-behind for a grid of tax declaration detail rows, set to sales or purchases by IsSales. The
 * parent supplies the rows, labels and company, and Refresh reloads the company before redrawing.
 */
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.AccountingPages.TaxDeclaration
{
    public partial class TaxGrid : ComponentBase
    {

        [Inject]
        public SharedAuthService sharedAuthService { get; set; }
        /// <summary>
        /// Set through the markup's component reference, so it stays null until the grid has
        /// rendered.
        /// </summary>
        public SfGrid<TaxDeclarationDetailDto>? Grid { get; set; }
        [Parameter]
        public bool IsSales { get; set; }
        /// <summary>
        /// Examples: IsSales true gives Sales and Due, and false gives Purchases and Paid.
        /// </summary>
        public string TaxType => IsSales ? "Sales" : "Purchases";
        public string DueOrPaid => IsSales ? "Due" : "Paid";

        [Parameter]
        public IEnumerable<TaxDeclarationDetailDto> DataSource { get; set; } = new List<TaxDeclarationDetailDto>();

        [Parameter]
        public Dictionary<string, string> LangDictionary { get; set; } = new();
        [Parameter]
        public CompaniesView Company { get; set; } = new();
        public async Task Refresh()
        {
            // This replaces the parent-supplied Company with the active user's company before the
            // grid redraws.
            Company = await sharedAuthService.GetActiveUserCompany();
            await Grid.Refresh();
        }
    }
}
