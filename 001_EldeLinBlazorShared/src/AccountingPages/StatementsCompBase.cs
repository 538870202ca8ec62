/*
 * Lists all partners' statements in a grid that grows page by page, using the fetch the parent
 * supplies through GetPartnersStatements. Initialization loads two language dictionaries and the
 * company settings, sets Render, then loads the first page. GetNextSet appends later pages, and
 * HandleSearch clears the list and restarts from page one. A version counter shared by
 * HandleSearch and GetStatements drops the results of requests that a new search has overtaken.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;

namespace EldeLin.Blazor.Shared.AccountingPages
{
    public class StatementsCompBase : ComponentBase
    {
        [Parameter]
        public Func<PaginationParams, Task<PagedList<Statement>>> GetPartnersStatements { get; set; }
        [Parameter]
        public string partnerType { get; set; } = string.Empty;
        [Parameter]
        public string ScreenCode { get; set; } = string.Empty;
        public PaginationParams paginationParams { get; set; } = new() { PageNumber = 1 };

        [CascadingParameter]
        public EldeLin.Blazor.Shared.Shared.Error error { get; set; }
        [Inject]
        public NavigationManager navManager { get; set; }
        [Inject]
        public SharedAuthService SharedAuthService { get; set; }
        [Inject]
        public IDictionaryService dictionaryService { get; set; }
        public MetaData metaData { get; set; }
        public List<Statement> statements { get; set; } = new();
        public ComanySettings company { get; set; } = new();
        public Dictionary<string, string> langDictionary { get; set; } = new();
        public Dictionary<string, string> AginglangDictionary { get; set; } = new();
        public SfGrid<Statement> Grid { get; set; }
        public bool Render { get; set; } = false;

        protected async override Task OnInitializedAsync()
        {
            try
            {
                langDictionary = await dictionaryService.GetDictionary(230);
                AginglangDictionary = await dictionaryService.GetDictionary(319);
                company = await SharedAuthService.GetActiveCompanySettings();
                Render = true;
                await GetStatements();
            }
            catch (Exception ex)
            {
                // Errors during initialization go to the cascading Error component instead of
                // escaping the lifecycle method.
                await error.ProcessError(ex, false);
            }
        }

        private int fetchVersion;

        public async Task GetStatements()
        {
            try
            {
                // Takes a snapshot of the counter before the await; if a search ran in the
                // meantime, the counter differs and this page is discarded. Example: page 3 is in
                // flight at version 0 when the user searches, so the counter becomes 1 and the
                // list is cleared, and the late page 3 is not appended to the new results.
                var version = fetchVersion;
                var Res = await GetPartnersStatements(paginationParams);
                if (version != fetchVersion)
                    return;
                if (statements is null)
                {
                    statements = new List<Statement>();
                }
                statements.AddRange(Res.List);
                metaData = Res.MetaData;

                // Grid is null until the grid component has rendered and bound its reference,
                // which can happen after the first fetch starts because Render is set before it.
                if (Grid is not null)
                {
                    await Grid.Refresh();
                }
            }
            catch (Exception)
            {

                throw;
            }
        }
        public async Task GetNextSet()
        {
            // metaData is set only after a fetch completes, so this expects the first load to have
            // finished.
            if (!metaData.HasNext)
                return;

            paginationParams.PageNumber += 1;
            await GetStatements();
        }
        public async Task HandleSearch(string value)
        {
            paginationParams.SearchString = value;
            paginationParams.PageNumber = 1;
            statements.Clear();
            fetchVersion++;

            await GetStatements();
        }
        public void ViewStatement(RecordClickEventArgs<Statement> args)
        {
            // Uses the same route shape as StatementsBase.BaseRoute followed by the partner id,
            // e.g. "ClientStatements/7".
            navManager.NavigateTo($"{partnerType}Statements/{args.RowData.PartnerId}", false);
        }
    }
}
