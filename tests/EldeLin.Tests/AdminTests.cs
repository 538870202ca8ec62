using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Nodes;
using Bunit;
using EldeLin.Blazor.Shared.Administration;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.CustomerRelationships;
using EldeLin.Blazor.Shared.FixedAssets;
using EldeLin.Blazor.Shared.HelpandSupport;
using EldeLin.Blazor.Shared.Pages;
using EldeLin.Blazor.Shared.Project;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using Role = EldeLin.Blazor.Shared.Pages.Role_Pages.Role;

namespace EldeLin.Tests;

/// <summary>
/// Administration and the other modules: users and roles, screens and their explanations,
/// companies, administration, taxes, customer relationships, help and support, fixed assets and
/// projects, signed in as the stand-in's user.
/// </summary>
public class AdminTests : IClassFixture<StandInHost>
{
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
    private readonly StandInHost host;

    public AdminTests(StandInHost host) => this.host = host;

    private BunitContext SignedIn()
    {
        var context = host.SignedIn();
        // The module layout cascades the screens the user may open; the pages check theirs.
        var screens = context.Services.GetRequiredService<HttpClient>().GetFromJsonAsync<Dictionary<string, string>>("api/Auth/GetUserScreens").Result!;
        context.RenderTree.Add<Microsoft.AspNetCore.Components.CascadingValue<Dictionary<string, string>>>(p => p.Add(c => c.Value, screens));
        return context;
    }

    /// <summary>
    /// Whether the condition holds within the wait: the stand-in is asked again until it does, as a
    /// save may finish after the screen's last render.
    /// </summary>
    private static bool Eventually(Func<bool> condition)
    {
        var until = DateTime.UtcNow + Wait;
        while (!condition())
        {
            if (DateTime.UtcNow > until)
            {
                return false;
            }
            Thread.Sleep(100);
        }
        return true;
    }

    /// <summary>
    /// The records the stand-in keeps for the route (a list, or the list of a page).
    /// </summary>
    private JsonArray Stored(string route)
    {
        var node = JsonNode.Parse(host.CreateClient().GetStringAsync(route).Result)!;
        return node as JsonArray ?? node["list"]!.AsArray();
    }

    [Fact]
    public void A_role_added_on_the_roles_screen_is_stored()
    {
        using var context = SignedIn();
        var roles = context.Render<Role>();
        roles.WaitForAssertion(() => Assert.Contains("Administrators", roles.Markup), Wait);

        roles.FindAll("button").First(b => b.TextContent.Contains("Add Role")).Click();
        roles.WaitForAssertion(() => Assert.NotEmpty(roles.FindAll(".modal-form form input")), Wait);
        roles.Find(".modal-form form input").Change("Auditors");
        roles.Find(".modal-form form").Submit();

        Assert.True(Eventually(() => Stored("api/Role").Any(r => (string)r!["roleName"] == "Auditors")));
    }

    [Fact]
    public void A_role_that_still_has_users_is_not_deleted()
    {
        using var context = SignedIn();
        var roles = context.Render<Role>();
        roles.WaitForAssertion(() => Assert.Contains("Administrators", roles.Markup), Wait);
        int before = Stored("api/Role").Count;

        roles.InvokeAsync(() => roles.Instance.ConfirmDeletion(new DetailedRoleDto { Id = 1, Name = "Administrators", UsersCount = 1 })).Wait();

        Assert.Equal(before, Stored("api/Role").Count);
    }

    [Fact]
    public void A_screens_explanation_shows_in_its_information_dialog()
    {
        using var context = SignedIn();
        host.CreateClient().PostAsJsonAsync("api/ScreenExplanation", new ScreenExplanationView { ScreenId = 15, Explaination = "<p>Pick a company, then press Save.</p>" }).Wait();

        var explanation = context.Render<ScreenExplantionComp>(p => p.Add(c => c.Screenid, 15).Add(c => c.GeneralTypeOfInformation, false));
        explanation.WaitForAssertion(() => Assert.NotEmpty(explanation.FindAll("button")), Wait);
        explanation.FindAll("button").First().Click();

        explanation.WaitForAssertion(() => Assert.Contains("Pick a company, then press Save.", explanation.Markup), Wait);
    }

    [Fact]
    public void The_companies_screen_lists_the_companies()
    {
        using var context = SignedIn();

        var companies = context.Render<Companies>();

        companies.WaitForAssertion(() => Assert.Contains("Sample Retail Branch", companies.Markup), Wait);
    }

    [Fact]
    public void The_countries_screen_lists_the_countries()
    {
        using var context = SignedIn();

        var countries = context.Render<Countries>();

        countries.WaitForAssertion(() => Assert.Contains("Saudi Arabia", countries.Markup), Wait);
    }

    [Fact]
    public void A_tax_added_through_the_taxes_grids_dialog_is_stored()
    {
        using var context = SignedIn();
        var taxes = context.Render<Taxes>();
        taxes.WaitForAssertion(() => Assert.Contains("VAT 15%", taxes.Markup), Wait);

        taxes.FindAll("button[title='Add']").First().Click();
        taxes.WaitForAssertion(() => Assert.NotEmpty(taxes.FindAll("input[name='TaxName']")), Wait);
        taxes.Find("input[name='TaxName']").Change("Luxury 20%");
        taxes.Find("select[name='TaxTypeId']").Change("0");
        taxes.Find("select[name='TaxScopeId']").Change("0");
        taxes.Find("input[name='TaxLabel']").Change("LUX");
        taxes.Find(".e-dialog input.e-numerictextbox").Change("20");
        taxes.FindAll(".e-footer-content button").First(b => b.TextContent.Trim() == "Add").Click();

        Assert.True(Eventually(() => Stored("api/Taxes").Any(t => (string)t!["taxName"] == "Luxury 20%" && (string)t["taxLabel"] == "LUX")));
    }

    [Fact]
    public void The_crm_faqs_screen_lists_the_questions()
    {
        using var context = SignedIn();

        var faqs = context.Render<CrmFAQs>();

        faqs.WaitForAssertion(() => Assert.Contains("How do I add a customer?", faqs.Markup), Wait);
    }

    [Fact]
    public void The_support_faqs_show_the_questions_of_the_users_modules()
    {
        using var context = SignedIn();

        var faqs = context.Render<SuptFAQs>();

        faqs.WaitForAssertion(() => Assert.Contains("How do I add a customer?", faqs.Markup), Wait);
    }

    [Fact]
    public void The_fixed_assets_dashboard_shows_its_figures()
    {
        using var context = SignedIn();

        var dashboard = context.Render<FixedAssetsDashboard>();

        dashboard.WaitForAssertion(() => Assert.Contains("Number of Fixed Assets", dashboard.Markup), Wait);
    }

    [Fact]
    public void The_projects_dashboard_opens()
    {
        using var context = SignedIn();

        var dashboard = context.Render<ProjectDashboard>();

        dashboard.WaitForAssertion(() => Assert.Contains("User Dashboard", dashboard.Markup), Wait);
    }
}
