/*
 * Loads the trial balance report when the page initializes. It takes the company name, the date
 * range and the formats from the active company, then picks the report templates and cost centers,
 * then fetches the report lines. Currency name, company name and the report lines sit in static
 * fields, so every instance of this component shares them and each initialization overwrites them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Pages;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Reports;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Neodynamic.Blazor.JSPrintManager;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using Syncfusion.PdfExport;
using Toolbelt.Blazor;

namespace EldeLin.Blazor.Shared.AccountingPages.Reports
{
    [Authorize]
    [Layout(typeof(AccountsLayout))]
    [Route("/TrialBalanceWithPdf")]
    public partial class TrialBalanceWithPdf : ComponentBase
    {
        #region Member Variables
        /// <summary>
        /// Static, so one value holds across all instances rather than one per page.
        /// </summary>
        private static string currencyName = null;
        private static string companyName = null;
        private static IEnumerable<TrialBalanceView> TrialBalanceReport = new List<TrialBalanceView>();

        #endregion
        #region Public Properties
        public static string CurrencyName { get => currencyName; set => currencyName = value; }
        public static string CompanyName { get => companyName; set => companyName = value; }
        protected override async Task OnInitializedAsync()
        {
            try
            {
                CompanyName = SharedAuthService.ActiveCompany.CompanyName;
                this.ReportParameters.DateFrom = SharedAuthService.ActiveCompany.StartDate;
                this.ReportParameters.DateTo = SharedAuthService.ActiveCompany.EndDate;
                DateFormat = SharedAuthService.ActiveCompany.DateFormat;
                // The company's language code is lowercased before the comparison, so only the
                // helper's code needs to match in case.
                CurrentLangISDefault = SharedAuthService.ActiveCompany.LanguageCode.ToLower() == _languageHelper.LangCode;

                this.Templates = (await ReportTemplateService.GetReportTemplates()).Where(r => r.ReportTypeId == (byte)Enums.ReportTemplateTypeEnum.TBReport).ToList();
                // Falls back to id 0 when no template is marked default or the list is empty.
                this.ReportParameters.ReportTemplateId = this.Templates.FirstOrDefault(r => r.Default)?.Id ?? 0;
                this.CostCenters = await this.CostCenterSevice.GetCostCenters();

                // Runs after the dates and template id are set, because it reads them from
                // ReportParameters.
                await this.trialBalanceViewModel.GetTBReport(ReportParameters);
                currencyName = this.trialBalanceViewModel.CurrencyName;
                CurrencyFormat = this.trialBalanceViewModel.CurrencyFormat;
                // A null Lines result keeps the previously stored list instead of clearing it.
                TrialBalanceReport = this.trialBalanceViewModel.Lines ?? TrialBalanceReport;
                CalculateSummery();
            }
            catch (Exception ex)
            {
                // The original message is appended with no separator.
                throw new Exception("an internal error occured please refresh" + ex.Message);
            }
        }
        #endregion
    }
}
