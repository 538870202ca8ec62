/*
 * Shows lists of companies, locations, departments and taxes, fetches the user's screen
 * permissions, and routes to the company setup page. OnInitializedAsync loads the dictionary, the
 * permissions and all four lists in sequence, then hides the spinner and sets startrend. The
 * companies grid supports search, row selection, double-click navigation and lazy loading of
 * logos. A wizard adds a company and then navigates to that company's setup page.
 */
#nullable disable
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.RequestDtos;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;

namespace EldeLin.Blazor.Shared.Pages
{
    public class CompanyBase : ComponentBase
    {
        /// <summary>
        /// Set only at the end of OnInitializedAsync, after every list has loaded.
        /// </summary>
        public bool startrend;

        [CascadingParameter]

        public string ApiAddress { get; set; } = string.Empty;

        [Inject]
        public NavigationManager NavigationManager { get; set; }
        [Inject]
        private ICompanyService CompanyService { get; set; }
        [Inject]
        private ILocationsService LocationsService { get; set; }
        [Inject]
        private IDepartmentService DepartmentService { get; set; }
        [Inject]
        public ITaxesService TaxesService { get; set; }
        [Inject]
        public IDictionaryService DictionaryService { get; set; }

        [Inject]
        public IAuthService authService { get; set; }

        [Parameter]
        public int Id { get; set; }

        public int screenid { get; set; } = 70;

        public SfGrid<CompaniesView> CompaniesGrid { get; set; }
        public SfGrid<LocationsView> LocationsGrid { get; set; }
        public SfGrid<DepartmentsView> DepartmentsGrid { get; set; }
        public SfGrid<TaxesView> TaxesGrid { get; set; }

        public Dictionary<string, string> CDictionary { get; set; } = new Dictionary<string, string>();
        public Dictionary<string, string> Perms { get; set; } = new Dictionary<string, string>();
        public List<CompaniesView> CompaniesViewModel { get; set; } = new List<CompaniesView>();
        public List<LocationsView> LocationsViewModel { get; set; } = new List<LocationsView>();
        public List<DepartmentsView> DepartmentsViewModel { get; set; } = new List<DepartmentsView>();
        public List<TaxesView> TaxesViewList { get; set; } = new List<TaxesView>();


        public string[] ToolbarItems = new string[] { "ColumnChooser" };
        public string SelectedCompany { get; set; } = string.Empty;
        /// <summary>
        /// Holds the selected row's company Id, not the row's position in the grid.
        /// </summary>
        public int? RowIndex { get; set; }

        public bool AddNewCompany { get; set; }
        /// <summary>
        /// Starts true so the spinner shows until initialization finishes.
        /// </summary>
        public bool ShowSpinnerDialogBox { get; set; } = true;
        public void RowSelecthandler(RowSelectEventArgs<CompaniesView> Args)
        {
            SelectedCompany = Args.Data.CompanyName;
            RowIndex = Args.Data.Id;
        }

        protected override async Task OnInitializedAsync()
        {
            CDictionary = await DictionaryService.GetDictionary(70);
            Perms = await authService.GetUserScreenPerms("ACOMP");
            // Each call is awaited in turn; an exception ends initialization early and leaves
            // ShowSpinnerDialogBox true.
            CompaniesViewModel = (await CompanyService.GetCompanies()).ToList();
            LocationsViewModel = (await LocationsService.GetAllLocations()).ToList();
            DepartmentsViewModel = (await DepartmentService.GetDepartmentss()).ToList();
            TaxesViewList = (await TaxesService.GetTaxes()).ToList();
            ShowSpinnerDialogBox = false;
            startrend = true;
        }

        public async Task OnInput(InputEventArgs args)
        {
            // Passes the typed text to the grid's search on each input event.
            await CompaniesGrid.SearchAsync(args.Value);
        }

        public void NewCompanySetup()
        {
            AddNewCompany = true;
        }

        async public Task WizardSubmitted(WizardData wizardData)
        {
            var newCompany = await CompanyService.AddCompany(wizardData);
            // The Id returned by the service builds the route; for example, Id 12 gives
            // CompanySetup/12.
            NavigationManager.NavigateTo($"CompanySetup/{newCompany.Id}");
        }

        public void ShowCompanySetup(RecordDoubleClickEventArgs<CompaniesView> args)
        {
            NavigationManager.NavigateTo($"CompanySetup/{args.RowData.Id}");
        }

        public async Task RowDataBoundHandler(RowDataBoundEventArgs<CompaniesView> args)
        {
            // A logo is converted only when bytes exist and no Base64 text is already stored on
            // the row, so later rebinds of the same row object skip the service call.
            if (args.Data.CompanyLogo != null && args.Data.CompanyLogo.Length > 0 && string.IsNullOrEmpty(args.Data.CompanyLogoBase64))
            {
                var CompanyLogo = await CompanyService.GetBase64Logo(args.Data.CompanyLogo, args.Data.Id);
                args.Data.CompanyLogoBase64 = CompanyLogo.Base64;
            }
        }
    }
}
