/*
 * Shows one partner's statement as a grid of vouchers for a date range, with paging, export and
 * navigation to each voucher's own page. The parent supplies the GetVouchers and GetPartnerName
 * delegates, keyed by Id, which fetch the vouchers and the partner's name. Initialization loads
 * language text, company settings and the name, sets From and To from the company's period, loads
 * the first page and then sets Render. Later searches and page changes reuse the same delegate and
 * refresh the grid through its reference.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;

namespace EldeLin.Blazor.Shared.AccountingPages
{
    public class StatementsBase : ComponentBase
    {
        public List<StatementVoucher> voucherHeaderDtos { get; set; } = new();
        public PaginationParams paginationParams { get; set; } = new();
        public ComanySettings company { get; set; } = new();

        public Dictionary<string, string> langDictionary { get; set; } = new();
        [Inject]
        public IDictionaryService dictionaryService { get; set; }

        [Inject]
        public SharedAuthService authService { get; set; }

        [Parameter]
        public int Id { get; set; }
        [Parameter]
        public string PartnerType { get; set; } = string.Empty;
        [Parameter]
        public Func<int, DateTime, DateTime, PaginationParams, bool, Task<IEnumerable<StatementVoucher>>> GetVouchers { get; set; }
        [Parameter]
        public Func<int, Task<string>> GetPartnerName { get; set; }
        [Parameter]
        public string VoucherRoute { get; set; } = string.Empty;
        [Parameter]
        public string ScreenCode { get; set; } = string.Empty;
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        public string? PartnerName { get; set; } = string.Empty;
        [Parameter]
        public bool IsClient { get; set; } = false;
        /// <summary>
        /// Route prefix built from PartnerType, e.g. "Client" gives "ClientStatements";
        /// StatementsCompBase builds its links in the same shape.
        /// </summary>
        public string BaseRoute
        {
            get { return PartnerType + "Statements"; }
        }
        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public bool ShowDrafts { get; set; }
        public SfGrid<StatementVoucher> Grid { get; set; }
        public decimal DebitCumi { get; set; }
        public decimal CreditCumi { get; set; }
        public bool Render { get; set; } = false;
        protected async override Task OnInitializedAsync()
        {
            try
            {
                // All three tasks are started before any is awaited, so the requests run at the
                // same time, and the awaits below only wait for each in turn.
                var l = dictionaryService.GetDictionary(230);
                var CS = authService.GetActiveCompanySettings();
                var SU = GetPartnerName(Id);
                langDictionary = await l;
                company = await CS;
                PartnerName = await SU;
                // The default range is the active company's period, so vouchers must be requested
                // after company is awaited or From and To keep DateTime's default.
                From = company.StartDate;
                To = company.EndDate;
                voucherHeaderDtos = (await GetVouchers(Id, From, To, paginationParams, ShowDrafts)).ToList();
                Render = true;

            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Replaces the list with whatever page paginationParams points at, then refreshes Grid,
        /// which must already be bound through a component reference.
        /// </summary>
        public async Task GetBills()
        {
            voucherHeaderDtos = (await GetVouchers(Id, From, To, paginationParams, ShowDrafts)).ToList();

            await Grid.Refresh();
        }

        public async Task HandleSearch()
        {
            paginationParams.PageNumber = 1;
            await GetBills();
        }

        public async Task GetNextSet()
        {
            // Moves to the next page and replaces the shown vouchers with it rather than
            // appending.
            paginationParams.PageNumber += 1;
            await GetBills();
        }
        public async Task ExcelExport()
        {
            ExcelExportProperties ExelProperties = new ExcelExportProperties();
            ExelProperties.IncludeTemplateColumn = true;
            Grid.ExportToExcelAsync(ExelProperties);
        }

        public async Task GoToBill(RecordClickEventArgs<StatementVoucher> args)
        {
            // A zero Id ends the handler before any route is built.
            if (args.RowData.Id == 0)
                return;
            StatementVoucher PaymentVoucher = args.RowData;
            // Each document type id maps to one page route, e.g. type 17 with Id 42 goes to
            // "InvoiceEntries/42". A type not listed here leaves the user on the statement.
            if (PaymentVoucher.DocumentTypeId == 8)
                NavigationManager.NavigateTo($"BillEntries/{PaymentVoucher.Id}", false);

            if (PaymentVoucher.DocumentTypeId == 10)
                NavigationManager.NavigateTo($"SupplierPayments/{PaymentVoucher.Id}", false);

            if (PaymentVoucher.DocumentTypeId == 17)
                NavigationManager.NavigateTo($"InvoiceEntries/{PaymentVoucher.Id}", false);

            if (PaymentVoucher.DocumentTypeId == 18)
                NavigationManager.NavigateTo($"ClientReceipts/{PaymentVoucher.Id}", false);

            if (PaymentVoucher.DocumentTypeId == 23)
                NavigationManager.NavigateTo($"BillReturns/{PaymentVoucher.Id}", false);

            if (PaymentVoucher.DocumentTypeId == 24)
                NavigationManager.NavigateTo($"InvoiceReturns/{PaymentVoucher.Id}", false);

            if (PaymentVoucher.DocumentTypeId == 26)
                NavigationManager.NavigateTo($"SupplierPaymentReturns/{PaymentVoucher.Id}", false);

            if (PaymentVoucher.DocumentTypeId == 29)
                NavigationManager.NavigateTo($"ClientReceiptReturns/{PaymentVoucher.Id}", false);
        }

        public void ToolbarClick(ClickEventArgs args)
        {
            // Syncfusion names its built-in toolbar items as the grid's ID plus "_pdfexport" or
            // "_excelexport", so these checks match only when the grid's ID is "Grid". Both
            // exports include template columns.
            if (args.Item.Id == "Grid_pdfexport")
            {
                PdfExportProperties ExportProperties = new PdfExportProperties();
                ExportProperties.IncludeTemplateColumn = true;
                Grid.ExportToPdfAsync(ExportProperties);
            }
            else if (args.Item.Id == "Grid_excelexport")
            {
                ExcelExportProperties ExportProperties = new ExcelExportProperties();
                ExportProperties.IncludeTemplateColumn = true;
                Grid.ExportToExcelAsync(ExportProperties);
            }
        }

        public void ExcelQueryCellInfoHandler(ExcelQueryCellInfoEventArgs<StatementVoucher> args)
        {
            if (args.Column.Field == "VoucherCode")
            {
                // A null voucher code is exported as "/" so the Excel cell is not left blank;
                // other fields keep the grid's default value.
                args.Cell.Value = args.Data.VoucherCode ?? "/";
            }
            else if (args.Column.Field == "StatusName")
            {
                args.Cell.Value = args.Data.StatusName;
            }

        }
    }
}
