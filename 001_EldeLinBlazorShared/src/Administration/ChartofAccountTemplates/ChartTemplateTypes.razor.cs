/*
 * Lists chart-of-account template types in a Syncfusion grid and lets the user save, delete, open
 * or import them from Excel. Grid Save and Delete actions are intercepted in TemplateBeginHandler.
 * Saves go straight to the service. Deletes park the row in TemplateToDelete until DeleteTemplate
 * gets the confirmation answer. An Excel import runs CreateTemplate, which builds ImportedTemplate
 * and an editable Levels list and opens the mapping dialog. SaveTemplate then validates the edited
 * orders and sends the template. After every change the whole list is fetched again and the grid
 * refreshed.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.Administration.ChartofAccountTemplates
{
    [Authorize]
    [Layout(typeof(Shared.UserMLayout))]
    [Route("/ChartTemplateTypes")]
    public partial class ChartTemplateTypes : ComponentBase
    {
        [CascadingParameter]
        public Error? Error { get; set; } = new Error();
        [Inject] internal IChartOfAccountsService ChartOfAccountsService { get; set; }
        [Inject]
        public IDictionaryService DictionaryService { get; set; }
        [Inject]
        public Blazored.Toast.Services.IToastService ToastService { get; set; }
        [Inject]
        public LanguageHelper _languageHelper { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        public Dictionary<string, string>? TDictionary { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Looks the text up in the dictionary loaded at startup. A missing key gives null, which
        /// the string concatenations below turn into an empty string.
        /// </summary>
        public string TranslateTxt(string Txt)
        {
            return TDictionary.GetValueOrDefault(Txt);
        }

        private List<ChartTemplateType> TemplateTypes { get; set; } = new List<ChartTemplateType>();
        public SfGrid<ChartTemplateType> TemplatesGrid { get; set; } = new SfGrid<ChartTemplateType>();
        public Components.Modals.DeleteConfirmModal? confirmModal { get; set; } = new Components.Modals.DeleteConfirmModal();
        public ChartTemplateType TemplateToDelete { get; set; } = new ChartTemplateType();
        public string confirmationMsg { get; set; } = string.Empty;
        public bool PreventSave { get; set; } = true;
        public bool RenderPage { get; set; } = false;
        public TemplateFromExcelDto ImportedTemplate { get; set; } = new TemplateFromExcelDto();
        public List<LevelMapping> Levels { get; set; } = new List<LevelMapping>();
        public bool LevelsMappingDialog { get; set; } = false;
        public Components.Excel.ExcelImport<AccountChartTemplateExcel> ExcelImportComp { get; set; } = new Components.Excel.ExcelImport<AccountChartTemplateExcel>();
        protected override async Task OnInitializedAsync()
        {
            try
            {
                // Both loads must succeed before RenderPage is set. Any failure goes to the
                // cascading Error handler and the page stays unrendered.
                TemplateTypes = (await ChartOfAccountsService.GetChartTemplateTypes()).ToList();
                TDictionary = await DictionaryService.GetDictionary(64);

                RenderPage = true;
            }
            catch (Exception ex)
            {
                await Error!.ProcessError(ex, _languageHelper.IsRTL);
            }
        }

        public async Task TemplateBeginHandler(ActionEventArgs<ChartTemplateType> args)
        {
            try
            {
                // Cancelling stops the grid from applying the edit itself. The row is persisted
                // through the service, and the list is then reloaded so the grid shows the stored
                // data.
                if (args.RequestType == Syncfusion.Blazor.Grids.Action.Save)
                {
                    args.Cancel = true;
                    await ChartOfAccountsService.UpdateChartTemplate(args.Data);
                    TemplateTypes = (await ChartOfAccountsService.GetChartTemplateTypes()).ToList();
                    await TemplatesGrid.Refresh();
                    ToastService.ShowSuccess(args.Data.TemplateName + " "+TranslateTxt( "Saved Successfully"));

                }
                // The delete is only staged here: the row is kept in TemplateToDelete and the
                // confirmation modal is shown. The actual removal happens in DeleteTemplate.
                if (args.RequestType == Syncfusion.Blazor.Grids.Action.Delete)
                {
                    args.Cancel = true;
                    TemplateToDelete = args.Data;
                    confirmationMsg = TranslateTxt("Delete") + " " + args.Data.TemplateName + " ?";
                    confirmModal!.Show();
                }
            }
            catch (Exception ex)
            {
                await Error!.ProcessError(ex, _languageHelper.IsRTL);
            }
        }

        public void RecordDoubleClickHandler(RecordDoubleClickEventArgs<ChartTemplateType> args)
        {
            NavigationManager!.NavigateTo($"ChartTemplateTypes/{args.RowData.Id}");
        }

        /// <summary>
        /// Acts on the row staged by the Delete branch of TemplateBeginHandler. When confirm is
        /// false nothing is deleted, but the modal is closed either way.
        /// </summary>
        public async Task DeleteTemplate(bool confirm)
        {
            if (confirm)
            {
                await ChartOfAccountsService.DeleteChartTemplate(TemplateToDelete.Id);
                TemplateTypes = (await ChartOfAccountsService.GetChartTemplateTypes()).ToList();
                await TemplatesGrid.Refresh();
                ToastService.ShowSuccess(TemplateToDelete.TemplateName + " " + TranslateTxt("Deleted Successfully"));

            }
            confirmModal!.close();
        }

        public async Task CreateTemplate(IEnumerable<AccountChartTemplateExcel> accounts)
        {

            try
            {
                // The four fixed levels set here are replaced by the user-mapped Levels when
                // SaveTemplate runs.
                ImportedTemplate = new TemplateFromExcelDto
                {
                    TemplateName = "Imported Template",
                    Levels = new List<LevelMapping>
                    {
                    new LevelMapping { Order=1,Level="الاول"},
                    new LevelMapping { Order=2,Level="الثاني"},
                    new LevelMapping { Order=3,Level="الثالث"},
                    new LevelMapping { Order=4,Level="الرابع"}
                    },
                    Accounts = accounts.ToList()
                };
                Levels = new List<LevelMapping>();
                // Numbers each distinct level in first-seen order. For example, rows with levels
                // A, B, A, C give A=1, B=2, C=3. The byte cast wraps at 256 distinct levels to
                // order 0, which SaveTemplate rejects.
                foreach (var (level, i) in accounts.Select(a => a.Level).Distinct().Select((value, i) => (value, i)))
                {
                    Levels.Add(new LevelMapping
                    {
                        Level = level,
                        Order = (byte)(i + 1)
                    });
                }
                // Opening the mapping dialog lets the user reorder the levels before anything is
                // sent to the service.
                LevelsMappingDialog = true;
                StateHasChanged();


            }
            catch (Exception ex)
            {
                await Error!.ProcessError(ex, _languageHelper.IsRTL);
            }

        }

        public async Task SaveTemplate()
        {
            // Together the three checks force the orders to be exactly 1..N for N levels. For
            // three levels, 1,2,3 passes; 1,1,3 fails this duplicate check; and 1,2,4 fails the
            // upper-bound check. Because Order is a byte, the non-positive check only catches 0.
            if (Levels!.GroupBy(u => u.Order)
                .Where(g => g.Count() > 1)
                .Count() > 0)
            {
                ToastService.ShowWarning(TranslateTxt("Different Levels Cannot Be of the same order"));
                return;
            }

            if (Levels!.Any(l => l.Order <= 0))
            {
                ToastService.ShowWarning(TranslateTxt("Order of Levels must be greater than zero"));
                return;
            }

            if (Levels!.OrderBy(l => l.Order).Any(l => l.Order > Levels!.Count()))
            {
                ToastService.ShowWarning(TranslateTxt("level order cannot be greater than the number of available levels"));
                return;
            }
            // The dialog and the import component are closed before the service call, so they are
            // already gone if the import fails.
            ImportedTemplate.Levels = Levels!;
            LevelsMappingDialog = false;
            StateHasChanged();
            ExcelImportComp.HandleClose();
            await ChartOfAccountsService.ChartTemplateFromExcel(ImportedTemplate);
            TemplateTypes = (await ChartOfAccountsService.GetChartTemplateTypes()).ToList();
            await TemplatesGrid.Refresh();
            ToastService.ShowSuccess(TranslateTxt("Imported Successfully"));
        }

    }
}
