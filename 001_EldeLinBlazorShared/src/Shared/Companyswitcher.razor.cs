/*
 * Renders a company picker only when the signed-in user belongs to more than one company. The
 * active company's name is the header and every other company is a clickable option.
 * OnInitializedAsync loads the active company and the full list from SharedAuthService before the
 * picker has anything to draw. Choosing an option asks that service to switch companies, then
 * forces a full reload of the root page so all state is rebuilt for the new company.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.ViewModels;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

using Blazored.LocalStorage;

namespace EldeLin.Blazor.Shared.Shared
{
    public class Companyswitcher : ComponentBase
    {
		[Inject]
		public ILocalStorageService localStorageService { get; set; }
        [Inject]
        public SharedAuthService sharedAuthService { get; set; }
        [Inject]
        public NavigationManager navigationManager { get; set; }
        public CompaniesView companySetup { get; set; }
        public List<CompaniesView> companies { get; set; }

        [Inject] private NavigationManager NavigationManager { get; set; }
        [Inject] private IJSRuntime JSRuntime { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // With a null list or a single company there is nothing to switch to, so nothing
            // renders. This also covers the first render, which happens while OnInitializedAsync
            // is still awaiting and companies is still null.
            if (companies != null && companies.Count > 1)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "Comp-container");
                builder.AddAttribute(2, "b-m6roso7ox0");
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "b-m6roso7ox0");
                builder.OpenElement(5, "span");
                builder.AddAttribute(6, "b-m6roso7ox0");
                builder.AddContent(7, companySetup.CompanyName);
                builder.AddMarkupContent(8, " <span class=\"fa fa-angle-down\" b-m6roso7ox0></span>");
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(9, "\n\n\t\t");
                builder.OpenElement(10, "div");
                builder.AddAttribute(11, "class", "options");
                builder.AddAttribute(12, "b-m6roso7ox0");
                // The active company is matched by Id and left out of the options. For example,
                // with companies 1, 2 and 3 and active Id 2, the options are 1 and 3.
                foreach (var company in companies.Where(v => v.Id != companySetup.Id))
                {
                    builder.OpenElement(13, "div");
                    // The lambda captures this iteration's company, so each option switches to the
                    // company it displays.
                    builder.AddAttribute(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CompanySwitched(company)));
                    builder.AddAttribute(15, "class", "option");
                    builder.AddAttribute(16, "b-m6roso7ox0");
                    builder.AddContent(17, company.CompanyName);
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
            }
        }

        protected override async Task OnInitializedAsync()
        {
            companySetup = await sharedAuthService.GetActiveUserCompany();
            companies = sharedAuthService.UserCompanies;
        }


        public async Task CompanySwitched(CompaniesView companiesView)
        {
            await sharedAuthService.SwitchCompanies(companiesView.Id);
            // forceLoad true reloads the app from the server instead of routing in place, so
            // nothing cached for the old company survives.
            navigationManager.NavigateTo("/", true);
        }
    }
}
