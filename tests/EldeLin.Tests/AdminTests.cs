/*
 * Drives the administration and other module pages with bUnit and checks what they render and what
 * they store. Each test gets a signed-in context from the class's shared host fixture through
 * SignedIn, renders one page, and works its DOM with clicks, changes, drop-down picks and submits.
 * It then asserts on the markup, or reads records back from the host's API with Stored. xUnit
 * creates the fixture once for the class, so roles, users, menus and plan limits written by one
 * test stay for the others. For that reason, counts are worked out from stored data and a changed
 * plan limit is put back in a finally block.
 */
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Nodes;
using AngleSharp.Dom;
using Blazored.Toast.Services;
using Bunit;
using EldeLin.Blazor.Shared.Administration;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.CustomerRelationships;
using EldeLin.Blazor.Shared.FixedAssets;
using EldeLin.Blazor.Shared.HelpandSupport;
using EldeLin.Blazor.Shared.Pages;
using EldeLin.Blazor.Shared.Pages.Dashboard;
using EldeLin.Blazor.Shared.Pages.Role_Pages;
using EldeLin.Blazor.Shared.Pages.User_Pages;
using EldeLin.Blazor.Shared.Project;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Role = EldeLin.Blazor.Shared.Pages.Role_Pages.Role;
using RoleUsers = EldeLin.Blazor.Shared.Pages.Role_Pages.RoleUsers;
using Screens = EldeLin.Blazor.Shared.Pages.Dictionaries.Screens;

namespace EldeLin.Tests;

/// <summary>
/// Administration and the other modules: users and roles, screens and their explanations,
/// companies, administration, taxes, customer relationships, help and support, fixed assets and
/// projects, signed in as the stand-in's user.
/// </summary>
public class AdminTests : IClassFixture<StandInHost>
{
    /// <summary>
    /// Upper bound for every WaitForAssertion below, because the pages load through HTTP calls to
    /// the host and re-render some time after they are first rendered.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
    /// <summary>
    /// Fixture shared by every test in the class, so data stored through it outlives each test.
    /// </summary>
    private readonly StandInHost host;

    public AdminTests(StandInHost host) => this.host = host;

    /// <summary>
    /// Takes the host's signed-in context and adds an unnamed root cascade of the screens
    /// dictionary returned for that user. The caller owns the result and disposes it through using
    /// var. Tests that need a named dictionary add a second cascade with a Name beside this one.
    /// </summary>
    private BunitContext SignedIn()
    {
        var context = host.SignedIn();
        // The module layout cascades the screens the user may open; the pages check theirs.
        var screens = context.Services.GetRequiredService<HttpClient>().GetFromJsonAsync<Dictionary<string, string>>("api/Auth/GetUserScreens").Result!;
        // The cascade has no Name, so components receive it by its type, Dictionary<string,
        // string>.
        context.RenderTree.Add<Microsoft.AspNetCore.Components.CascadingValue<Dictionary<string, string>>>(p => p.Add(c => c.Value, screens));
        return context;
    }

    /// <summary>
    /// The records the stand-in keeps for the route (a list, or the list of a page).
    /// </summary>
    private JsonArray Stored(string route)
    {
        var node = JsonNode.Parse(host.CreateClient().GetStringAsync(route).Result)!;
        // A top-level array is returned as it is. Any other body must be an object with a "list"
        // array, so a paged body such as {"list":[...]} yields its list. A body with neither fails
        // at the ! or at AsArray.
        return node as JsonArray ?? node["list"]!.AsArray();
    }

    [Fact]
    public void A_role_added_on_the_roles_screen_is_stored()
    {
        using var context = SignedIn();
        var roles = context.Render<Role>();
        // Waits for the seeded role to appear, which shows the list has loaded, before looking for
        // the Add Role button.
        roles.WaitForAssertion(() => Assert.Contains("Administrators", roles.Markup), Wait);

        roles.Act(() => roles.FindAll("button").First(b => b.TextContent.Contains("Add Role")), b => b.Click());
        // Only the first input in the modal form is filled, and it takes the new role's name.
        roles.Act(".modal-form form input", i => i.Change("Auditors"));
        roles.Act(".modal-form form", f => f.Submit());

        // Stored under the name that the role lists and the users' roles chart read.
        Steps.Eventually(() => Assert.Contains(Stored("api/Role"), r => (string)r!["name"] == "Auditors"));
    }

    [Fact]
    public void A_roles_users_page_lists_the_users_linked_to_that_role()
    {
        using var context = SignedIn();

        // Role 1 is the role the chart test below pairs with the name Administrators.
        var users = context.Render<RoleUsers>(p => p.Add(r => r.Id, 1));

        users.WaitForAssertion(() => Assert.Contains("admin@example.com", users.Markup), Wait);
        // The cashier is not linked to role 1, so the page must filter by role and not list every
        // user.
        Assert.DoesNotContain("cashier@example.com", users.Markup);
    }

    [Fact]
    public void The_administration_dashboards_chart_draws_each_roles_stored_users()
    {
        // The cashier joins the accountants, as the role's users screen adds a user.
        host.CreateClient().PutAsJsonAsync("api/Role/AddRoleToUser", new { UserId = 2, RoleId = 2 }).Result.EnsureSuccessStatusCode();
        using var context = SignedIn();

        var dashboard = context.Render<UsersRequest>();

        // Only links whose user still exists are counted. The expected figure comes from the
        // stored data rather than a fixed number, because other tests in this class add users and
        // links through the same host.
        var users = Stored("api/User").Select(u => (int)u!["id"]!).ToHashSet();
        var links = Stored("api/UserRole");
        foreach (var (role, name) in new[] { (1, "Administrators"), (2, "Accountants") })
        {
            int count = links.Count(l => (int)l!["roleId"]! == role && users.Contains((int)l["userId"]!));
            // The chart labels each slice with an SVG title of the form "Name: count". For
            // example, two stored links from existing users to role 2 give "<title>Accountants:
            // 2</title>".
            dashboard.WaitForAssertion(() => Assert.Contains($"<title>{name}: {count}</title>", dashboard.Markup), Wait);
        }
    }

    [Fact]
    public void A_registration_request_denied_on_the_dashboard_leaves_its_list_and_question()
    {
        // A registration creates a pending request, and the UsersRequest dashboard lists that
        // request.
        host.CreateClient().PostAsJsonAsync("api/Auth/Register", new { Email = "rana@sample.example", UserName = "rana", Password = "Pass@1234" }).Result.EnsureSuccessStatusCode();
        using var context = SignedIn();
        var dashboard = context.Render<UsersRequest>();

        // Finds the request by its email in the table rows, then clicks the Delete button in that
        // same row.
        dashboard.Act(() => dashboard.FindAll("tr").First(r => r.TextContent.Contains("rana@sample.example")).QuerySelectorAll("button").First(b => b.TextContent.Contains("Delete")), b => b.Click());
        // Answers the confirmation question that the Delete click opens.
        dashboard.Act(() => dashboard.FindAll(".buttons button").First(b => b.TextContent.Trim() == "Yes"), b => b.Click());

        dashboard.WaitForAssertion(() => Assert.DoesNotContain("rana@sample.example", dashboard.Markup), Wait);
        // Once the question is answered, its .buttons block leaves the markup.
        Assert.Empty(dashboard.FindAll(".buttons"));
    }

    [Fact]
    public void A_role_that_still_has_users_is_not_deleted()
    {
        using var context = SignedIn();
        var roles = context.Render<Role>();
        roles.WaitForAssertion(() => Assert.Contains("Administrators", roles.Markup), Wait);
        // Row count taken before the attempt, so the check below is independent of roles added by
        // other tests.
        int before = Stored("api/Role").Count;

        // Calls the page method directly on the renderer's dispatcher with a role that reports one
        // user, instead of going through the grid. Wait blocks until the call finishes.
        roles.InvokeAsync(() => roles.Instance.ConfirmDeletion(new DetailedRoleDto { Id = 1, Name = "Administrators", UsersCount = 1 })).Wait();

        Assert.Equal(before, Stored("api/Role").Count);
    }

    [Fact]
    public void A_screens_explanation_shows_in_its_information_dialog()
    {
        using var context = SignedIn();
        // Stored after signing in and before rendering, so the component finds this text when it
        // loads it.
        host.CreateClient().PostAsJsonAsync("api/ScreenExplanation", new ScreenExplanationView { ScreenId = 15, Explaination = "<p>Pick a company, then press Save.</p>" }).Wait();

        // GeneralTypeOfInformation is false, which makes the component show the explanation of
        // screen 15.
        var explanation = context.Render<ScreenExplantionComp>(p => p.Add(c => c.Screenid, 15).Add(c => c.GeneralTypeOfInformation, false));
        // The first button opens the information dialog that loads and shows the explanation.
        explanation.Act(() => explanation.FindAll("button").First(), b => b.Click());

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
    public void A_country_picked_on_the_countries_screen_is_stored_with_its_currency()
    {
        using var context = SignedIn();
        var countries = context.Render<Countries>();
        countries.WaitForAssertion(() => Assert.Contains("Saudi Arabia", countries.Markup), Wait);

        countries.Act("button[title='Add']", b => b.Click());
        // Picks the country from the first drop-down inside the add dialog.
        Pick(countries, () => countries.Find(".e-dialog"), 0, "Egypt");
        // The two labels fill the currency's name and sub-unit names with the text given.
        countries.Act("#Labelname", i => i.Change("جنيه"));
        countries.Act("#LabelSubUnit", i => i.Change("قرش"));
        countries.Act(() => countries.FindAll(".e-footer-content button").First(b => b.TextContent.Trim() == "Save"), b => b.Click());

        // No currency code is typed, so the test expects the code to be stored with the picked
        // country.
        Steps.Eventually(() => Assert.Contains(Stored("api/Country"), c => (string)c!["countryName"] == "Egypt" && (string)c["currencyCode"] == "EGP"));
    }

    [Fact]
    public void A_tax_added_through_the_taxes_grids_dialog_is_stored()
    {
        using var context = SignedIn();
        var taxes = context.Render<Taxes>();
        taxes.WaitForAssertion(() => Assert.Contains("VAT 15%", taxes.Markup), Wait);

        taxes.Act("button[title='Add']", b => b.Click());
        taxes.Act("input[name='TaxName']", i => i.Change("Luxury 20%"));
        // Both selects are set to the option whose value is "0".
        taxes.Act("select[name='TaxTypeId']", s => s.Change("0"));
        taxes.Act("select[name='TaxScopeId']", s => s.Change("0"));
        taxes.Act("input[name='TaxLabel']", i => i.Change("LUX"));
        // The rate goes into the numeric box inside the dialog.
        taxes.Act(".e-dialog input.e-numerictextbox", i => i.Change("20"));
        // Saving uses the dialog footer's Add button, not the grid toolbar's Add.
        taxes.Act(() => taxes.FindAll(".e-footer-content button").First(b => b.TextContent.Trim() == "Add"), b => b.Click());

        Steps.Eventually(() => Assert.Contains(Stored("api/Taxes"), t => (string)t!["taxName"] == "Luxury 20%" && (string)t["taxLabel"] == "LUX"));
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

        // The support FAQs must include a question that the CRM FAQs also list.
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
    public void The_test_grid_page_lists_its_rows_under_its_columns()
    {
        using var context = SignedIn();

        var page = context.Render<Test>();

        // Exactly 25 body rows must contain both texts. Counting them, rather than matching once,
        // checks every row the page makes.
        page.WaitForAssertion(() => Assert.Equal(25, page.FindAll("tbody tr").Count(r => r.TextContent.Contains("debtors") && r.TextContent.Contains("100"))), Wait);
        // Header texts are compared in order, so swapping the columns fails the test.
        Assert.Equal(new[] { "Name", "Amount" }, page.FindAll("thead th").Select(h => h.TextContent.Trim()));
    }

    [Fact]
    public void The_projects_dashboard_opens()
    {
        using var context = SignedIn();

        var dashboard = context.Render<ProjectDashboard>();

        dashboard.WaitForAssertion(() => Assert.Contains("User Dashboard", dashboard.Markup), Wait);
    }

    /// <summary>Opens the index-th drop-down inside the element and picks the item with that text.</summary>
    private static void Pick<T>(IRenderedComponent<T> page, Func<IElement> scope, int index, string item) where T : Microsoft.AspNetCore.Components.IComponent
    {
        page.Act(() => scope().QuerySelectorAll(".e-ddl-icon")[index], i => i.MouseDown());
        page.Act(() => page.FindAll("li.e-list-item").First(li => li.TextContent.Trim() == item), li => li.MouseDown());
    }

    /// <summary>
    /// The users page has more than one form, so the user form is the one holding the UserName
    /// input.
    /// </summary>
    private static IElement UserForm<T>(IRenderedComponent<T> users) where T : Microsoft.AspNetCore.Components.IComponent =>
        users.FindAll("form").First(f => f.QuerySelector("input[placeholder=UserName]") is not null);

    private void OpenAddUser(IRenderedComponent<User> users)
    {
        // Waits for the seeded admin user, which shows the list has loaded, before pressing Add
        // User.
        users.WaitForAssertion(() => Assert.Contains("admin@example.com", users.Markup), Wait);
        users.Act(() => users.FindAll("button").First(b => b.TextContent.Contains("Add User")), b => b.Click());
    }

    [Fact]
    public void A_user_added_with_a_role_on_the_users_screen_is_stored_and_holds_that_role()
    {
        using var context = SignedIn();
        var users = context.Render<User>();
        OpenAddUser(users);

        users.Act("input[placeholder=UserName]", i => i.Change("omar"));
        users.Act("input[placeholder=Email]", i => i.Change("omar@sample.example"));
        users.Act("input[placeholder=Password]", i => i.Change("Pass@1234"));
        // On the user form, drop-down 0 takes the role and drop-down 1 takes the company.
        Pick(users, () => UserForm(users), 0, "Accountants");
        Pick(users, () => UserForm(users), 1, "Sample Trading Co.");
        users.Act(() => UserForm(users), f => f.Submit());

        // PageSize=100 keeps the new user on the first page that Stored reads.
        Steps.Eventually(() => Assert.Contains(Stored("api/User?PageSize=100"), u => (string)u!["userName"] == "omar"));
        var omar = Stored("api/User?PageSize=100").First(u => (string)u!["userName"] == "omar")!;
        // Role id 2 is the role the chart test pairs with Accountants, so the user's roleId must
        // match the role picked.
        Assert.Equal(2, (int)omar["roleId"]!);
        // The user's role list must hold that one role and nothing else.
        Assert.Equal(new[] { "Accountants" }, Stored($"api/Role/GetUserRoles?UserId={omar["id"]}").Select(r => (string)r!["name"]!));
    }

    [Fact]
    public void A_user_whose_email_no_employee_has_is_stored_once_the_employee_dialog_gives_one()
    {
        using var context = SignedIn();
        // Keeps the handler, so the test chooses when and how the confirm call is answered.
        var confirm = context.JSInterop.Setup<bool>("confirm", _ => true);
        var users = context.Render<User>();
        OpenAddUser(users);
        IElement Employee() => users.FindAll(".e-dialog").First(d => d.TextContent.Contains("Employee Name"));

        users.Act("input[placeholder=UserName]", i => i.Change("lina"));
        users.Act("input[placeholder=Email]", i => i.Change("lina@sample.example"));
        users.Act("input[placeholder=Password]", i => i.Change("Pass@1234"));
        // Only the company is picked; the role drop-down is left alone.
        Pick(users, () => UserForm(users), 1, "Sample Retail Branch");
        users.Act(() => UserForm(users), f => f.Submit());
        // Saving a user whose email matches no employee asks one confirm question through JS
        // interop.
        users.WaitForAssertion(() => Assert.Single(context.JSInterop.Invocations, i => i.Identifier == "confirm"), Wait);
        // Answers the pending confirm with true, which leads the page to open the employee dialog.
        confirm.SetResult(true);
        users.WaitForAssertion(() => Assert.NotNull(Employee()), Wait);
        // The user is not stored while the employee dialog is still open.
        Assert.DoesNotContain(Stored("api/User?PageSize=100"), u => (string)u!["userName"] == "lina");
        // In the employee dialog, drop-down 1 takes the department and drop-down 2 takes the
        // currency.
        Pick(users, Employee, 1, "Finance");
        Pick(users, Employee, 2, "SAR");
        users.Act(() => Employee().QuerySelectorAll("button").First(b => b.TextContent.Trim() == "Ok"), b => b.Click());

        Steps.Eventually(() => Assert.Contains(Stored("api/User?PageSize=100"), u => (string)u!["userName"] == "lina"));
        var employee = Stored("api/Employee").First(e => (string?)e!["email"] == "lina@sample.example")!;
        // The new employee must carry department 1 and company 2, which the test expects for the
        // department and company it picked.
        Assert.Equal((1, 2), ((int)employee["departmentId"]!, (int)employee["companyId"]!));
    }

    [Fact]
    public void Add_user_warns_and_opens_no_dialog_once_the_plans_users_are_used_up()
    {
        using var context = SignedIn();
        var warnings = new List<ToastLevel>();
        // Records the level of every toast shown, so the warning can be found.
        context.Services.GetRequiredService<IToastService>().OnShow += (level, _, _) => warnings.Add(level);
        // The plan limit is set to the current number of active users, so there is no room left
        // for one more.
        int active = Stored("api/User?PageSize=100").Count(u => (bool?)u!["active"] == true);
        host.CreateClient().PutAsJsonAsync("api/ClientArea", new { id = 1, numberOfUsers = active }).Wait();
        try
        {
            var users = context.Render<User>();
            OpenAddUser(users);

            Steps.Eventually(() => Assert.Contains(ToastLevel.Warning, warnings));
            // No UserName box means the add-user form never opened.
            Assert.Empty(users.FindAll("input[placeholder=UserName]"));
        }
        finally
        {
            // Puts the plan limit back even when the test fails, because the host is shared with
            // the other tests in the class.
            host.CreateClient().PutAsJsonAsync("api/ClientArea", new { id = 1, numberOfUsers = 10 }).Wait();
        }
    }

    [Fact]
    public void A_claim_given_on_a_users_permissions_page_is_ticked_when_the_page_opens_again()
    {
        var client = host.CreateClient();
        // The created screen is read back to get the Id that the claims below refer to.
        var screen = client.PostAsJsonAsync("api/Dictionaries/AddNewScreen", new ScreenViewModel { ScreenCode = "PRMT", ScreenName = "Permits", ModuleCode = "USRM", ScreenTypeId = 1 }).Result
            .Content.ReadFromJsonAsync<ScreenViewModel>().Result!;
        // Adds two claims to the screen: VIEW with claim type 1 and ADD with claim type 2.
        foreach (var (type, id) in new[] { ("VIEW", 1), ("ADD", 2) })
        {
            client.PostAsJsonAsync("api/Dictionaries/AddNewScreenClaim", new ScreenClaimDto { ScreenId = screen.Id, ScreenCode = "PRMT", ClaimType = type, ClaimTypeId = id, ClaimName = type + " Permits" }).Wait();
        }
        using var context = SignedIn();
        var words = client.GetFromJsonAsync<Dictionary<string, string>>("api/Dictionaries/ScreenDictionary/7").Result!;
        // This cascade is named LangDict, so it reaches parameters that ask for that name, beside
        // the unnamed screens cascade.
        context.RenderTree.Add<Microsoft.AspNetCore.Components.CascadingValue<Dictionary<string, string>>>(p => p.Add(c => c.Value, words).Add(c => c.Name, "LangDict"));
        // Raises both an input and a change event with the screen code in the search bar.
        void Search(IRenderedComponent<UserPerms> page)
        {
            page.Act(".search-bar input", i => i.Input("PRMT"));
            page.Act(".search-bar input", i => i.Change("PRMT"));
        }
        // The checkboxes in the row whose text contains the screen code in brackets.
        IElement[] Boxes(IRenderedComponent<UserPerms> page) => page.FindAll("tr").First(r => r.TextContent.Contains("(PRMT)")).QuerySelectorAll("input[type=checkbox]").ToArray();

        var perms = context.Render<UserPerms>(p => p.Add(c => c.userId, 7));
        Search(perms);
        // Waits until the searched row shows three checkboxes before clicking one.
        perms.WaitForAssertion(() => Assert.Equal(3, Boxes(perms).Length), Wait);
        // Ticks the third checkbox of the row.
        perms.Act(() => Boxes(perms)[2], b => b.Click());

        // After one tick, exactly one of the screen's stored claims has hasPerm set.
        Steps.Eventually(() => Assert.Single(Stored("api/Permission/UserPerms?Id=7&SearchString=PRMT")[0]!["claims"]!.AsArray(), c => (bool)c!["hasPerm"]!));
        var again = context.Render<UserPerms>(p => p.Add(c => c.userId, 7));
        Search(again);
        // A freshly rendered page for the same user must show only the third box checked.
        again.WaitForAssertion(() => Assert.Equal(new[] { false, false, true }, Boxes(again).Select(b => b.HasAttribute("checked"))), Wait);
    }

    [Fact]
    public void A_main_company_picked_on_a_users_companies_page_with_none_main_is_stored()
    {
        using var context = SignedIn();
        var words = host.CreateClient().GetFromJsonAsync<Dictionary<string, string>>("api/Dictionaries/ScreenDictionary/8").Result!;
        context.RenderTree.Add<Microsoft.AspNetCore.Components.CascadingValue<Dictionary<string, string>>>(p => p.Add(c => c.Value, words).Add(c => c.Name, "LangDict"));
        var companies = context.Render<UserCompanies>(p => p.Add(c => c.userId, 1));

        // Ticks the checkbox of the first grid row that the selector finds.
        companies.Act("tr.e-row input[type=checkbox]", c => c.Change(true));

        // At least one of the user's company links must then be stored as the main company.
        Steps.Eventually(() => Assert.Contains(Stored("api/Company/UserCompanies/1"), l => (bool?)l!["mainCompany"] == true));
    }

    [Fact]
    public void A_screen_given_on_a_roles_permissions_page_is_ticked_when_the_page_opens_again()
    {
        host.CreateClient().PostAsJsonAsync("api/Dictionaries/AddNewScreen", new ScreenViewModel { ScreenCode = "RLPT", ScreenName = "Role permits", ModuleCode = "USRM", ScreenTypeId = 1 }).Wait();
        using var context = SignedIn();
        var words = host.CreateClient().GetFromJsonAsync<Dictionary<string, string>>("api/Dictionaries/ScreenDictionary/8").Result!;
        context.RenderTree.Add<Microsoft.AspNetCore.Components.CascadingValue<Dictionary<string, string>>>(p => p.Add(c => c.Value, words).Add(c => c.Name, "langDict"));
        IElement Box(IRenderedComponent<RolePerms> page) => page.FindAll("tr").First(r => r.TextContent.Contains("(RLPT)")).QuerySelector("input[type=checkbox]")!;
        // Each call renders a new page for role 3 and filters it to the screen, so the second call
        // shows only what was stored.
        IRenderedComponent<RolePerms> Open()
        {
            var page = context.Render<RolePerms>(p => p.Add(r => r.Id, 3));
            page.Act(".search-bar input", i => i.Input("RLPT"));
            page.Act(".search-bar input", i => i.Change("RLPT"));
            return page;
        }

        var perms = Open();
        perms.Act(() => Box(perms), b => b.Click());

        // Ticking the screen's box stores every permission of that screen for the role.
        Steps.Eventually(() => Assert.True((bool)Stored("api/Permission/RolePerms?Id=3&SearchString=RLPT")[0]!["hasAllPerms"]!));
        var again = Open();
        again.WaitForAssertion(() => Assert.True(Box(again).HasAttribute("checked")), Wait);
    }

    [Fact]
    public void An_account_chosen_per_setup_type_on_a_companys_setup_page_is_stored_and_shown_again()
    {
        using var context = SignedIn();
        IRenderedComponent<CompanySetup> Open()
        {
            // The page loads the setup of company 2 and shows a Capital Account entry once the
            // data arrives.
            var page = context.Render<CompanySetup>(p => p.Add(s => s.Id, 2));
            page.WaitForAssertion(() => Assert.Contains("Capital Account", page.Markup), Wait);
            return page;
        }

        var setup = Open();
        // Picks from the fourth drop-down in the block that follows the heading.
        Pick(setup, () => setup.Find("h4 + div"), 3, "3101 - Capital");
        setup.Act(() => setup.FindAll("button").First(b => b.TextContent.Trim() == "Save"), b => b.Click());

        // The test expects the fourth drop-down to store setup type 4 and the picked item to store
        // account 14.
        Steps.Eventually(() => Assert.Contains(Stored("api/CompanyAccount/2"), a => (int)a!["accountSetupTypeId"]! == 4 && (int?)a["accountId"] == 14));
        var again = Open();
        // The reopened page must show the saved account's text in the value of the same fourth
        // input.
        again.WaitForAssertion(() => Assert.Equal("3101 - Capital", again.FindAll("h4 + div input")[3].GetAttribute("value")), Wait);
    }

    [Fact]
    public void A_logo_chosen_for_a_company_whose_logo_name_is_unknown_is_uploaded_and_stored()
    {
        using var context = SignedIn();
        // The logo is null, so the page starts with no known logo name.
        var logo = context.Render<UploadCompanyLogo>(p => p.Add(u => u.CompanyId, (byte)1).Add(u => u.CompanyLogo, null));

        // Clicking the figure opens the file input, and the next line waits for it to render.
        logo.Act("figure", f => f.Click());
        logo.WaitForAssertion(() => Assert.NotEmpty(logo.FindComponents<InputFile>()), Wait);
        // The upload sends a four-byte file with this name and content type.
        logo.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromBinary(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, "brand.png", contentType: "image/png"));

        // The company's stored logo becomes the uploaded file's name.
        Steps.Eventually(() => Assert.Equal("brand.png", (string)JsonNode.Parse(host.CreateClient().GetStringAsync("api/Company/1").Result)!["companyLogo"]));
    }

    [Fact]
    public void The_logo_picker_shows_the_companys_logo_at_the_apps_api_address()
    {
        using var context = SignedIn();
        // The page's HttpClient base address; the image source is built from it.
        string api = context.Services.GetRequiredService<HttpClient>().BaseAddress!.AbsoluteUri;

        var picker = context.Render<EldeLin.Blazor.Shared.Components.Utilities.LogoUpload>(p => p.Add(u => u.CompanyLogo, "brand.png"));

        // The source is the base address string followed directly by the logo name, with no
        // separator added between them.
        picker.WaitForAssertion(() => Assert.Equal(api + "brand.png", picker.Find(".col-md-9 img.upload-image").GetAttribute("src")), Wait);
    }

    [Fact]
    public void The_screens_page_lists_the_stored_screens_with_their_module_and_type_names()
    {
        // Adds a screen under module ACC with screen type 2, so the list must show both as names
        // rather than codes.
        host.CreateClient().PostAsJsonAsync("api/Dictionaries/AddNewScreen", new ScreenViewModel { ScreenCode = "RCPT", ScreenName = "Receipts", ModuleCode = "ACC", ScreenTypeId = 2 }).Wait();
        using var context = SignedIn();

        var screens = context.Render<Screens>();
        // Waits for a seeded screen code, which shows the grid has loaded, before searching.
        screens.WaitForAssertion(() => Assert.Contains("ACOMP", screens.Markup), Wait);
        screens.Act("input[placeholder=Search]", i => i.Input("RCPT"));

        // Skips the first cell and compares the next four: code, name, module name and type name.
        // ACC shows as Accounting and type 2 as Report.
        screens.WaitForAssertion(() => Assert.Equal(new[] { "RCPT", "Receipts", "Accounting", "Report" },
            screens.FindAll("tr.e-row").Single().QuerySelectorAll("td.e-rowcell").Skip(1).Take(4).Select(td => td.TextContent.Trim())), Wait);
    }

    [Fact]
    public void The_company_wizard_creates_a_company_with_the_language_business_type_and_currency_picked()
    {
        using var context = SignedIn();
        var companies = context.Render<Companies>();
        companies.Act(() => companies.FindAll("button").First(b => b.TextContent.Contains("New Company")), b => b.Click());
        // Waits for the wizard's first section to render its drop-downs before filling it.
        companies.WaitForAssertion(() => Assert.NotEmpty(companies.FindAll(".form-section .e-ddl-icon")), Wait);
        IElement Section() => companies.Find(".form-section");
        void Press(string label) => companies.Act(() => companies.FindAll(".form-buttons button").First(b => b.TextContent.Trim() == label), b => b.Click());

        // The first box that is not a drop-down takes the company name.
        companies.Act(() => Section().QuerySelectorAll("input:not(.e-dropdownlist)")[0], i => i.Change("Harbour Foods"));
        // In the first section, the drop-downs in order take the country, language, business type
        // and currency.
        Pick(companies, Section, 0, "Saudi Arabia");
        Pick(companies, Section, 1, "English");
        Pick(companies, Section, 2, "Trading");
        Pick(companies, Section, 3, "Saudi Riyal");
        Press("Next");
        // The second step must be the locations step.
        companies.WaitForAssertion(() => Assert.Contains("Locations", Section().TextContent), Wait);
        // Two more Next presses go past the remaining steps to the accounts step.
        Press("Next");
        Press("Next");
        // The accounts step shows a box for each account the company keeps.
        companies.WaitForAssertion(() => Assert.Equal(4, Section().QuerySelectorAll("input[placeholder='Search Accounts By Code/name']").Length), Wait);
        Press("Submit");

        Steps.Eventually(() => Assert.Contains(Stored("api/Company"), c => (string)c!["companyName"] == "Harbour Foods"));
        var company = Stored("api/Company").First(c => (string)c!["companyName"] == "Harbour Foods")!;
        // Expects ids of 1 for the language, business type and currency, together with the
        // language and currency codes picked.
        Assert.Equal((1, 1, 1, "en", "SAR"), ((int)company["languageId"]!, (int)company["businessType"]!, (int)company["currencyId"]!, (string)company["languageCode"]!, (string)company["currencyName"]!));
    }

    [Fact]
    public void A_notification_hidden_through_the_notification_service_stays_hidden()
    {
        using var context = SignedIn();
        // Uses the registered service directly, without rendering any page.
        var notifications = context.Services.GetRequiredService<NotificatoinService>();

        // Hides notification 2 and blocks until the call ends.
        notifications.HideNotification(2).Wait();

        Assert.True((bool)Stored("api/notification").First(n => (int)n!["id"]! == 2)!["isHidden"]!);
    }

    [Fact]
    public void A_menus_parent_dialog_saved_without_a_choice_keeps_the_menus_parent()
    {
        var client = host.CreateClient();
        // The response body holds the new menu's id, which is read here as the parent's id.
        int parent = (int)JsonNode.Parse(client.PostAsJsonAsync("api/Dictionaries/AddNewModuleMenu", new { MenuName = "Reports", ModuleCode = "USRM" }).Result.Content.ReadAsStringAsync().Result)!["id"]!;
        // The child menu is created under that parent.
        int child = (int)JsonNode.Parse(client.PostAsJsonAsync("api/Dictionaries/AddNewModuleMenu", new { MenuName = "Daily", ModuleCode = "USRM", ParentId = parent }).Result.Content.ReadAsStringAsync().Result)!["id"]!;
        using var context = SignedIn();

        var dialog = context.Render<ChangeMenuParent>(p => p.Add(c => c.MenuId, child));
        // Opens the dialog on the renderer's dispatcher, so its state changes and re-render happen
        // there.
        dialog.InvokeAsync(dialog.Instance.OpenDialog).Wait();
        // Saves without picking anything in the dialog.
        dialog.Act(() => dialog.FindAll("button").First(b => b.TextContent.Trim() == "Save"), b => b.Click());

        // The child's stored parentId must still be the parent it started with.
        Steps.Eventually(() => Assert.Equal(parent, (int?)Stored("api/Dictionaries/GetAllModuleMenus").First(m => (int)m!["id"]! == child)!["parentId"]));
    }

    [Fact]
    public void A_menu_made_a_parent_on_the_module_menus_screen_stays_listed_under_its_module()
    {
        var client = host.CreateClient();
        // Creates a menu and returns the id that the response body holds.
        int Add(object menu) => (int)JsonNode.Parse(client.PostAsJsonAsync("api/Dictionaries/AddNewModuleMenu", menu).Result.Content.ReadAsStringAsync().Result)!["id"]!;
        // Builds a three-level chain: the top menu, a middle menu under it, and the last menu
        // under the middle one.
        int top = Add(new { MenuName = "Stock setup", ModuleCode = "INV", Ordinal = 1 });
        int middle = Add(new { MenuName = "Stock lists", ModuleCode = "INV", Ordinal = 1, ParentId = top });
        Add(new { MenuName = "Bin locations", ModuleCode = "INV", Ordinal = 1, ParentId = middle });
        using var context = SignedIn();
        var screen = context.Render<Blazor.Shared.Pages.Dictionaries.ModuleMenuDictionary>();
        screen.WaitForAssertion(() => Assert.Contains("Bin locations", screen.Markup), Wait);

        // The last row that mentions the deepest menu holds its Make A parent button. The click
        // goes through ActAsync and is awaited with Wait.
        screen.ActAsync(() => screen.FindAll("tr").Last(r => r.TextContent.Contains("Bin locations")).QuerySelectorAll("button").First(b => b.TextContent.Contains("Make A parent")), b => b.ClickAsync(new MouseEventArgs())).Wait();

        // After the change, both menus must still be listed on the module's screen.
        screen.WaitForAssertion(() => Assert.Contains("Bin locations", screen.Markup), Wait);
        Assert.Contains("Stock lists", screen.Markup);
        // The deepest menu moves up one level, so its stored parent becomes the top menu, which
        // was its parent's parent.
        Assert.Equal(top, (int?)Stored("api/Dictionaries/GetAllModuleMenus").Single(m => (string)m!["menuName"] == "Bin locations")!["parentId"]);
    }

    [Fact]
    public void A_payment_types_edit_closed_unsaved_leaves_the_row_as_stored()
    {
        using var context = SignedIn();
        var types = context.Render<PaymentTypesManagement>();
        types.WaitForAssertion(() => Assert.Contains("Card", types.Markup), Wait);

        types.Act(() => types.FindAll("tr.e-row").First(r => r.TextContent.Contains("Card")).QuerySelectorAll("button").First(b => b.TextContent.Contains("Edit")), b => b.Click());
        // Changes the name only inside the edit dialog; nothing is saved.
        types.Act("#Name", i => i.Change("Visa"));
        // Closes the last open dialog with its close icon, without saving.
        types.Act(() => types.FindAll(".e-dlg-closeicon-btn").Last(), b => b.Click());

        // The row is found by its other stored text and must still show its stored name.
        types.WaitForAssertion(() => Assert.Contains("Card", types.FindAll("tr.e-row").Select(r => r.TextContent).First(t => t.Contains("بطاقة"))), Wait);
    }
}
