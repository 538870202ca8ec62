/*
 * Manages the financial report templates page. It loads translations, report types, templates and
 * the account hierarchy. It subscribes to the template service's update and delete events, and
 * those handlers edit Templates in place and re-render. Adding a template takes two steps:
 * AddNewTemplate opens a draft, then ConfirmAdditionOfNewTemplate sends it or DiscardNewTemplate
 * drops it. SetTemplateAsDefault keeps at most one default per report type in the local list.
 */
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Services.Contracts;

namespace EldeLin.Blazor.Shared.AccountingPages.Setup
{
    public class FinancialTemplateBase : ComponentBase, IDisposable
    {
        #region Services
        [Inject]
        public Services.AccountingServices.ReportTemplateService ReportTemplateService { get; set; }
        [Inject]
        public Services.AccountingServices.Contracts.IChartOfAccountsService ChartOfAccountsService { get; set; }

        [Inject]
        public IDictionaryService dictionaryService { get; set; }


        #endregion

        public List<ReportTemplate> Templates { get; set; } = new();
        public bool IsAddingNew { get; set; } = false;
        public IEnumerable<ReportType> reportTypes { get; set; } = new List<ReportType>();
        public ReportTemplate NewTemplateToAdd { get; set; } = new();
        public IEnumerable<AccountGroups> AccountGroups { get; set; } = new List<AccountGroups>();
        public string searchText { get; set; } = string.Empty;
        public Dictionary<string, string> langDictionary { get; set; } = new();
        /// <summary>
        /// Removes the same two handlers added in OnInitialized. Without this, the service would
        /// keep calling into a disposed component.
        /// </summary>
        public void Dispose()
        {
            ReportTemplateService.OnReportTemplateUpdated -= SetTemplateAsDefault;
            ReportTemplateService.OnReportTemplateDeleted -= RemoveTemplate;
        }

        /// <summary>
        /// Subscribes in the synchronous hook, before OnInitializedAsync loads Templates. Events
        /// that arrive earlier act on the empty list.
        /// </summary>
        protected override void OnInitialized()
        {
            ReportTemplateService.OnReportTemplateUpdated += SetTemplateAsDefault;
            ReportTemplateService.OnReportTemplateDeleted += RemoveTemplate;
        }
        protected override async Task OnInitializedAsync()
        {
            try
            {

                langDictionary = await dictionaryService.GetDictionary((int)Enums.Dictionary.FinancialTemplate);
                reportTypes = await ReportTemplateService.GetReportTypes();
                Templates = (await ReportTemplateService.GetReportTemplates()).ToList();
                AccountGroups = await ChartOfAccountsService.GetAccountsHierarchy(searchText);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// A null search text leaves the current AccountGroups unchanged. Any other value,
        /// including empty, queries the hierarchy again.
        /// </summary>
        public async Task SearchAccounts()
        {
            if (searchText != null)
            {
                AccountGroups = await ChartOfAccountsService.GetAccountsHierarchy(searchText);
            }

        }

        public void RemoveTemplate(ReportTemplate reportTemplate)
        {
            // Matches by Id. An unknown Id leaves the list as it is, but the page still
            // re-renders.
            var ExistedTemplate = Templates.FirstOrDefault(T => T.Id == reportTemplate.Id);
            if (ExistedTemplate != null)
            {
                Templates.Remove(ExistedTemplate);
            }
            StateHasChanged();
        }
        /// <summary>
        /// Acts only when the incoming template is a default. It clears Default on other templates
        /// of the same report type, but not on the incoming one. For example, if A (type 1) is the
        /// default and B (type 1) arrives as the default, A becomes false. ToList gathers the
        /// matches before they are changed.
        /// </summary>
        public void SetTemplateAsDefault(ReportTemplate reportTemplate)
        {
            if (reportTemplate.Default)
            {
                foreach (var item in Templates.Where(T => T.ReportTypeId == reportTemplate.ReportTypeId && T.Id != reportTemplate.Id).ToList())
                {
                    item.Default = false;
                }
                StateHasChanged();
            }
        }

        public void AddNewTemplate()
        {
            IsAddingNew = true;
            // The draft starts with the first report type selected. First() throws if no report
            // types were loaded.
            NewTemplateToAdd = new()
            {
                ReportTypeId = reportTypes.First().Id
            };
        }

        public void DiscardNewTemplate()
        {
            IsAddingNew = false;
            NewTemplateToAdd = null;
        }
        public async Task ConfirmAdditionOfNewTemplate()
        {
            try
            {
                // On success, the new template is added to the list and default flags are
                // recomputed. If the call throws, the draft and IsAddingNew stay as they were.
                var NewTemplate = await ReportTemplateService.AddTemplate(NewTemplateToAdd);
                Templates.Add(NewTemplate);
                SetTemplateAsDefault(NewTemplate);
                IsAddingNew = false;
                NewTemplateToAdd = null;
            }
            catch (Exception ex)
            {
            }

        }
    }
}
