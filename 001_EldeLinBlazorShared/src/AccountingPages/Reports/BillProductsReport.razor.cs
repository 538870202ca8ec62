using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
using Syncfusion.Blazor.Grids;
namespace EldeLin.Blazor.Shared.AccountingPages.Reports
{
    [Authorize]
    [Layout(typeof(AccountsLayout))]
    [Route("/BillProductsReport")]
    public partial class BillProductsReport
    {
        public SfGrid<ProductsReportView> grid { get; set; }
        [Inject] public IDictionaryService Dictionary { get; set; }
        [Inject] public SharedAuthService SharedAuthService { get; set; }
        public Dictionary<string, string> Lang { get; set; } = new();
        public InventoryReportParameters ReportParameters { get; set; } = new();
        public string DateFormat { get; set; } = string.Empty;
        public string Parameter { get; set; } = string.Empty;
        protected override async Task OnInitializedAsync()
        {
            Lang = await Dictionary.GetDictionary(1362);
            DateFormat = SharedAuthService.ActiveCompany.DateFormat;
            // The period starts as the active company's start and end dates.
            ReportParameters.DateFrom = SharedAuthService.ActiveCompany.StartDate;
            ReportParameters.DateTo = SharedAuthService.ActiveCompany.EndDate;
            await grid.Refresh();
            await Filter();
        }

        public async Task Filter()
        {
            // Parameter must be set before the grid refreshes, because the grid's data URL is
            // built from it.
            Parameter = getParameters(ReportParameters);
            await grid.Refresh();
            await grid.Refresh();
        }
        /// <summary>
        /// Builds the query string from every public property of the object by reflection, in the
        /// order GetProperties returns them. The first pair gets "?" and later pairs get "&amp;",
        /// so two properties A=1 and B=2 give "?A=1&amp;B=2". Values are written with their default
        /// ToString form, URL-encoded. An object with no properties gives an empty string.
        /// </summary>
        private string getParameters(object ObjectParameter)
        {
            string Parameter = string.Empty;
            foreach (var item in ObjectParameter.GetType().GetProperties())
            {
                if (Parameter == string.Empty)
                    Parameter += "?";
                else
                    Parameter += "&";
                // A list gives one "Name=value" pair per element.
                var value = item.GetValue(ObjectParameter);
                Parameter += value is System.Collections.IEnumerable list && value is not string
                    ? string.Join("&", list.Cast<object>().Select(v => $"{item.Name}={Uri.EscapeDataString($"{v}")}"))
                    : $"{item.Name}={Uri.EscapeDataString($"{value}")}";
            }
            return Parameter;
        }
    }
}
