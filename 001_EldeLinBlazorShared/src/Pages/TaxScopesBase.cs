using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.Pages
{
    /// <summary>
    /// Code-behind for the tax scopes dialog and its grid of the stored scopes.
    /// </summary>
    public class TaxScopesBase : ComponentBase
    {
        [Inject]
        public ITaxScopesService TaxScopesService { get; set; }

        public TaxScopesView taxScopesView { get; set; } = new TaxScopesView();

        public List<TaxScopesView> TaxScopesViewModel { get; set; }

        public SfGrid<TaxScopesView> TaxScopesGrid { get; set; }

        [Parameter]
        public bool IsTaxScopesOpen { get; set; }

        protected override async Task OnInitializedAsync()
        {
            // Reached by its route, the page is its dialog: it opens at once.
            IsTaxScopesOpen = true;
            try
            {
                TaxScopesViewModel = (await TaxScopesService.GetTaxScopes()).ToList();
            }
            catch (Exception e)
            { Console.WriteLine(e.Message); }
        }

        public void OkClick()
        {
            IsTaxScopesOpen = false;
            StateHasChanged();
        }

        public void CancelClick()
        {
            IsTaxScopesOpen = false;
            StateHasChanged();
        }
    }
}
