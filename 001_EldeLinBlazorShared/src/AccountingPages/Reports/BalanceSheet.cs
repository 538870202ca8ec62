/*
 * Loads the data for one balance sheet page when the component initializes. It reads the active
 * company's name and language, sets the report parameters and the PDF text direction, then fetches
 * report templates, cost centers and the report lines. The lines are split into two groups by root
 * account before the summary is calculated.
 */
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Reports;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.RichTextEditor;
using System.Net.Http.Json;
using System.Linq;
using Microsoft.Extensions.Primitives;
using System;
using Microsoft.AspNetCore.Http;
using Syncfusion.Blazor.PivotView;
using Syncfusion.PdfExport;

namespace EldeLin.Blazor.Shared.AccountingPages.Reports
{
    public partial class BalanceSheet:ComponentBase
    {
        /// <summary>
        /// CurrencyName stays static: FinancialAccountsGrid reads it as BalanceSheet.CurrencyName.
        /// The company name is held per page instance.
        /// </summary>
        public static  string? CurrencyName { get; set; }= null;
        public string? CompanyName { get; set; } = null;

        protected override async Task OnInitializedAsync()
        {


            CompanyName = SharedAuthService.ActiveCompany.CompanyName;
            CompanyLangCode = SharedAuthService.ActiveCompany.LanguageCode;



            // True only when the company's language code, lowercased, equals the helper's current
            // language code.
            CurrentLangISDefault = SharedAuthService.ActiveCompany.LanguageCode.ToLower() == _languageHelper.LangCode;

            SetReportParameters();
            StringFormat = new PdfStringFormat { TextDirection = _languageHelper.IsRTL ? PdfTextDirection.RightToLeft : PdfTextDirection.LeftToRight };
            // Opening balances are always switched off here, after SetReportParameters has run.
            ReportParameters.OpeningBalances = false;

     

            try
            {

                var templates = await ReportTemplateService.GetReportTemplates();
                Templates = templates.Where(r => r.ReportTypeId == ReportTypeId).ToList();
                // If no template for this report type is marked Default, the template id falls
                // back to 0.
                ReportParameters.ReportTemplateId = Templates.FirstOrDefault(r => r.Default)?.Id ?? 0;
                CostCenters = await CostCenterSevice.GetCostCenters();
                await financialReportViewModel.GetTBReport(ReportParameters);
                // CurrencyName is static, so every instance of this page sees the value from the
                // most recent initialization.
                CurrencyName = financialReportViewModel.CurrencyName ?? null;
                CurrencyFormat = financialReportViewModel.CurrencyFormat ?? null;
                // If the view model returns null lines, the empty list that FinancialReport starts
                // with is kept.
                FinancialReport = financialReportViewModel.Lines ?? FinancialReport;

                // Each line goes into exactly one list: FirstReport when its RootAccountId equals
                // RootId, and SecondReport otherwise.
                FirstReport = FinancialReport.Where(x => x.RootAccountId == RootId).ToList();
                SecondReport = FinancialReport.Where(x => x.RootAccountId != RootId).ToList();
                CalculateSummery();
                BDictionary = await DictionarySrv.GetDictionary(75 );
                dic = true;

                Console.WriteLine(ReportTypeId+" the id code report");
                // Report type 1 gives custId 188, type 2 gives 189, type 3 gives 190, and any
                // other type gives 0.
                switch (ReportTypeId)
                {
                    case 1:
                        custId = 188;
                        break;
                    case 2:
                        custId = 189;
                        break;
                    case 3:
                        custId = 190;
                        break;
                    default:
                        custId = 0;
                        break;
                }


            }
            catch (Exception EX)
            {

                // Any failure above is rethrown as a new exception whose message has the original
                // message appended.
                throw new Exception("an internal error occured please refresh" + EX.Message);
            }










        }

        /// <summary>
        /// Held per instance of this component and kept for that instance until reassigned.
        /// </summary>
        IEnumerable<FinancialReportView> FinancialReport = new List<FinancialReportView>();
    }



}
