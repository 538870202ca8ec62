/*
 * Drives point-of-sale, store, CRM and support screens in bUnit while signed in, and checks
 * outcomes in the rendered markup and in what the StandInHost's API returns afterwards. Screens
 * render as child content of Error, and those that read the user sit under a cascading
 * authentication state. Click, Pick, Field and Type find buttons, list items and labelled boxes by
 * their visible text. Stored reads the API through a new client, and Wired routes a context's HTTP
 * calls through a Wire so a test can inspect what was sent. A few tests build their own
 * StandInHost rather than changing the shared fixture's data.
 */
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Nodes;
using Blazored.Toast.Services;
using Bunit;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.CustomerRelationships;
using EldeLin.Blazor.Shared.ECommerce;
using EldeLin.Blazor.Shared.ECommerce.Component;
using EldeLin.Blazor.Shared.HelpandSupport;
using ScreensPage = EldeLin.Blazor.Shared.Pages.Dictionaries.Screens;
using EldeLin.Blazor.Shared.PointofSales;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;

namespace EldeLin.Tests;

/// <summary>
/// Point of sale and e-commerce: setup (machines), shifts and the cash handover, quotation setup and
/// delivery notes, and the store settings; the CRM questions and agents and the support tickets;
/// signed in as the stand-in's user.
/// </summary>
public class PosEcomTests : IClassFixture<StandInHost>
{
    /// <summary>
    /// Every WaitForAssertion in this class waits at most this long.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
    private readonly StandInHost host;

    public PosEcomTests(StandInHost host) => this.host = host;

    /// <summary>
    /// Each test takes a new context from host.SignedIn and disposes it through its using.
    /// </summary>
    private BunitContext SignedIn() => host.SignedIn();

    /// <summary>
    /// With no parameters given, an empty builder action is used. Because the screen sits inside
    /// Error, all the helpers below take an IRenderedComponent&lt;Error&gt; and search its whole
    /// tree.
    /// </summary>
    private static IRenderedComponent<Error> Screen<TScreen>(BunitContext context, Action<ComponentParameterCollectionBuilder<TScreen>> parameters = null) where TScreen : IComponent =>
        context.Render<Error>(p => p.AddChildContent<TScreen>(parameters ?? (_ => { })));

    // The screens that read the signed-in user from the cascading authentication state, as App hands it on.
    private static IRenderedComponent<Error> UserScreen<TScreen>(BunitContext context) where TScreen : IComponent =>
        context.Render<Error>(p => p.AddChildContent<CascadingAuthenticationState>(c => c.AddChildContent<TScreen>()));

    /// <summary>
    /// within is a CSS selector put before button. An empty one matches any button, while a dialog
    /// id narrows the search. The first button whose trimmed text equals text exactly is clicked,
    /// and First throws if none does.
    /// </summary>
    private static void Click(IRenderedComponent<Error> screen, string text, string within = "") =>
        screen.Act(() => screen.FindAll(within + " button").First(b => b.TextContent.Trim() == text), b => b.Click());

    /// <summary>
    /// Opens the dropdown whose placeholder matches inside a dialog, by a click or, when typed is
    /// given, by typing it to filter the list. The first list item whose text contains item is then
    /// picked with a mouse-down, so part of a name is enough.
    /// </summary>
    private static void Pick(IRenderedComponent<Error> screen, string placeholder, string item, string typed = null)
    {
        screen.Act(() => screen.Find($".e-dialog input[placeholder=\"{placeholder}\"]"), i => { if (typed is null) i.Click(); else i.Input(typed); });
        screen.Act(() => screen.FindAll("li.e-list-item").First(li => li.TextContent.Contains(item)), li => li.MouseDown());
    }

    /// <summary>
    /// Reads route from the host's API and parses the JSON. The call runs under Task.Run and is
    /// blocked on there, so the calling thread's synchronization context takes no part in the
    /// awaited request.
    /// </summary>
    private JsonNode Stored(string route) => JsonNode.Parse(Task.Run(() => host.CreateClient().GetStringAsync(route)).Result)!;

    // A text box with a floating label shows its placeholder as the label beside the input.
    private static AngleSharp.Dom.IElement Field(IRenderedComponent<Error> screen, string label) =>
        screen.FindAll("label").First(l => l.TextContent.Trim() == label).ParentElement!.QuerySelector("input")!;

    // The machine dialog loads a new machine as the screen opens and again as it is opened: it is opened once
    // the first load is done, so that load's machine can't take the place of the one being named.
    private static void OpenMachineSetup(IRenderedComponent<Error> machines)
    {
        machines.WaitForAssertion(() => Assert.True(machines.FindComponent<EldeLin.Blazor.Shared.PointofSales.Components.Machine>().Instance.IsRender), Wait);
        machines.Act(() => machines.FindAll("button").First(b => b.TextContent.Contains("Add New Machine")), b => b.Click());
        machines.WaitForAssertion(() => Assert.Contains("Machine Setup", machines.Markup), Wait);
    }

    [Fact]
    public void A_new_machine_is_added_from_the_machines_screen()
    {
        using var context = SignedIn();
        var machines = Screen<Machines>(context);
        // Till 2 in the markup shows the machine list has loaded before the dialog is opened.
        machines.WaitForAssertion(() => Assert.Contains("Till 2", machines.Markup), Wait);

        OpenMachineSetup(machines);
        machines.Act(() => Field(machines, "Machine Name"), i => i.Input("Till 9"));
        Click(machines, "Save");

        // The new machine is looked for in the first page of up to 50 machines the API returns.
        Steps.Eventually(() =>
            Assert.Contains(Stored("api/Machines?PageNumber=1&PageSize=50")["list"]!.AsArray(), m => (string)m!["machineName"] == "Till 9"));
    }

    [Fact]
    public void A_machine_named_as_an_existing_one_is_not_added_again()
    {
        using var context = SignedIn();
        var machines = Screen<Machines>(context);
        machines.WaitForAssertion(() => Assert.Contains("Till 1", machines.Markup), Wait);
        // Count of stored machines before saving, to compare against after the refused save.
        int before = Stored("api/Machines?PageNumber=1&PageSize=50")["list"]!.AsArray().Count;

        OpenMachineSetup(machines);
        // The name differs from the existing Till 1 only by a trailing space. It must still be
        // refused as a duplicate.
        machines.Act(() => Field(machines, "Machine Name"), i => i.Input("Till 1 "));
        Click(machines, "Save");

        machines.WaitForAssertion(() => Assert.Contains("The Machine Record Already Exists", machines.Markup), Wait);
        // The refusal must leave the stored count as it was.
        Assert.Equal(before, Stored("api/Machines?PageNumber=1&PageSize=50")["list"]!.AsArray().Count);
    }

    [Fact]
    public void A_printer_added_after_the_list_was_scrolled_to_its_end_is_listed_with_the_others()
    {
        using var context = SignedIn();
        var printers = Screen<Printers>(context);
        printers.WaitForAssertion(() => Assert.Contains("Kitchen printer", printers.Markup), Wait);
        // The end of the list scrolled into view twice: each time the list asks for its next page.
        var list = printers.FindComponent<Printers>();
        list.InvokeAsync(() => list.Instance.GetNextSet()).Wait();
        list.InvokeAsync(() => list.Instance.GetNextSet()).Wait();

        // The printer dialog loads a new printer as the screen opens and again as it is opened: the name is
        // typed once the second load has replaced the first one's printer.
        var dialog = printers.FindComponent<EldeLin.Blazor.Shared.PointofSales.Components.Printer>();
        printers.WaitForAssertion(() => Assert.True(dialog.Instance.IsRender), Wait);
        var first = dialog.Instance.printer;
        Click(printers, "Add New Printer");
        printers.WaitForAssertion(() => Assert.NotSame(first, dialog.Instance.printer), Wait);
        printers.Act(() => Field(printers, "Printer Name"), i => i.Input("Bar printer"));
        // Save is looked for only within #PrinterInfo.
        Click(printers, "Save", "#PrinterInfo");

        printers.WaitForAssertion(() => Assert.Contains("Bar printer", printers.Find("#Grid tbody").TextContent), Wait);
        // A printer listed before the add must still be shown beside the new one.
        Assert.Contains("Receipt printer", printers.Find("#Grid tbody").TextContent);
    }

    [Fact]
    public void A_couriers_delivery_location_given_a_new_fee_keeps_it()
    {
        using var context = SignedIn();
        var couriers = Screen<Couriers>(context);
        // The courier's row, then its country's row, opened.
        couriers.Act(() => couriers.Find(".child-content button.e-detailicon"), b => b.Click());
        couriers.Act(() => couriers.Find(".child-content .e-detailrow button.e-detailicon"), b => b.Click());
        // The fee is typed as two keystrokes, 4 then 40, and then committed with a change event,
        // as typing and leaving the box would do.
        couriers.Act(() => couriers.FindAll("table.location-table tbody tr").First(r => r.TextContent.Contains("Dammam")).QuerySelector("input.e-numerictextbox")!, i => { i.Input("4"); i.Input("40"); i.Change("40"); });

        // The country's locations must hold fees 25 and 40 in stored order. Setting one row's fee
        // leaves the other location at 25.
        Steps.Eventually(() => Assert.Equal(new[] { 25d, 40d }, Stored("api/courier/1")["countries"]![0]!["eCommerceLocations"]!.AsArray().Select(l => (double)l!["deliveryFee"]!)));

        // A city added to the courier's country is coded with that country.
        Click(couriers, "Add New Location");
        couriers.Act("#CityListBox input", i => i.Click());
        couriers.Act(() => couriers.FindAll("li.e-list-item").First(li => li.TextContent.Trim() == "Mecca"), li => li.MouseDown());
        couriers.Act("#AddNewLocation input.e-numerictextbox", i => i.Change("12"));
        Click(couriers, "Save", "#AddNewLocation");
        // Saving asks for confirmation, which is answered Yes here and after the other saves
        // below.
        Click(couriers, "Yes");
        // The expected code is SA, two hashes, then the picked city's name.
        Steps.Eventually(() => Assert.Contains(Stored("api/courier/1")["countries"]![0]!["eCommerceLocations"]!.AsArray(), l => (string)l!["code"] == "SA##Mecca"));
    }

    [Fact]
    public void The_cash_handover_counts_the_difference_against_cash_sales_and_opening_balance_and_saves_it()
    {
        using var context = SignedIn();
        var handover = Screen<ConcilReportUser>(context, p => p.Add(s => s.Id, 1).Add(s => s.ShiftId, 1).Add(s => s.ShiftUserId, 1));
        handover.WaitForAssertion(() => Assert.Contains("Cash (Local)", handover.Markup), Wait);

        // Cash sales 120.50 and an opening balance of 500 leave 79.50 over when 700 is counted.
        handover.Act(() => handover.FindAll("table tbody tr input.e-numerictextbox").First(), i => i.Change("700"));
        // The difference is shown with two decimals.
        handover.WaitForAssertion(() => Assert.Contains("79.50", handover.Markup), Wait);

        Click(handover, "Save");
        Click(handover, "Yes");

        // The saved row is read back by shift, and it must hold the counted 700 and the difference
        // 79.5 as numbers.
        Steps.Eventually(() => Assert.Contains(Stored("api/PosReports/GetUserFundsReconciliation?ShiftId=1").AsArray(),
            r => (double)r!["actualValue"]! == 700 && (double)r["gainLoss"]! == 79.5));
    }

    [Fact]
    public void A_payment_type_added_to_a_pos_profile_is_saved_with_its_own_id()
    {
        using var own = new StandInHost();
        // The profile is edited only while no shift is open at the location.
        Task.Run(() => own.CreateClient().DeleteAsync("api/Shifts/1")).Wait();
        Task.Run(() => own.CreateClient().DeleteAsync("api/Shifts/2")).Wait();
        using var context = own.SignedIn();
        var profile = Screen<PosProfile>(context, p => p.Add(s => s.Id, 1));
        // The picker for payment types is found in the last card whose text mentions Payment
        // Types.
        profile.Act(() => profile.FindAll(".e-card").LastOrDefault(c => c.TextContent.Contains("Payment Types"))?.QuerySelector("input"), i => i.Click());
        profile.Act(() => profile.FindAll("li.e-list-item").FirstOrDefault(li => li.TextContent.Contains("Foreign Currency")), li => li.MouseDown());
        Click(profile, "Save");
        Click(profile, "Yes");

        // The saved payment must carry id 2 alongside the name Foreign Currency, not the id of
        // another type.
        Steps.Eventually(() => Assert.Contains(JsonNode.Parse(own.CreateClient().GetStringAsync("api/PosProfile/1").Result)!["posProfilePayments"]!.AsArray(),
            p => (string)p!["paymentTypeName"] == "Foreign Currency" && (int)p["paymentTypeId"]! == 2));
    }

    [Fact]
    public void Delivery_notes_list_the_invoice_delivered_today_and_open_its_details()
    {
        using var context = SignedIn();
        var notes = Screen<PerformaInvoices>(context);
        // The delivery note list must show invoice INV-0001 and its customer.
        notes.WaitForAssertion(() => Assert.Contains("INV-0001", notes.Markup), Wait);
        Assert.Contains("Sara Ali", notes.Markup);

        // A second screen in the same context opens note 1's details, showing its road and its
        // item.
        var note = Screen<PerformaInvoice>(context, p => p.Add(s => s.Id, 1));
        note.WaitForAssertion(() => Assert.Contains("King Fahd Rd", note.Markup), Wait);
        Assert.Contains("Orange juice", note.Markup);
    }

    [Fact]
    public void Discarding_a_delivery_notes_edited_address_shows_the_address_it_had_each_time()
    {
        using var context = SignedIn();
        var note = Screen<PerformaInvoice>(context, p => p.Add(s => s.Id, 1));
        // Two rounds, each of which edits the road, confirms it with Enter, then discards. The
        // second round shows that discarding restores the original road and not the road typed in
        // the first round.
        foreach (var road in new[] { "Olaya St", "Tahlia St" })
        {
            // The cell is found by its original road, so the second round fails at this lookup
            // unless the first discard restored it.
            note.Act(() => note.FindAll("#Delivery td").FirstOrDefault(td => td.TextContent == "King Fahd Rd"), td => td.Click());
            note.Act("#Delivery td input", i => i.Change(road));
            note.Act("#Delivery td input", i => i.KeyDown(Key.Enter));
            note.WaitForAssertion(() => Assert.Contains(road, note.Find("#Delivery").TextContent), Wait);
            Click(note, "Discard");
            note.WaitForAssertion(() => Assert.Contains("King Fahd Rd", note.Find("#Delivery").TextContent), Wait);
        }
    }

    [Fact]
    public void The_delivery_notes_breadcrumb_opens_the_point_of_sale_downloads_history()
    {
        using var context = SignedIn();
        var notes = Screen<PerformaInvoices>(context);
        string address = null;
        // The breadcrumb's href is read inside the wait, since Find throws until the link has
        // rendered.
        notes.WaitForAssertion(() => address = notes.Find("a[href$=PosDownloads]").GetAttribute("href"), Wait);

        // Leading dots are trimmed from the relative href, and the page is opened at that route.
        var downloads = context.Open(address.TrimStart('.'));

        downloads.WaitForAssertion(() => Assert.Contains("Point-of-Sales Downloads", downloads.Markup), Wait);
        // The downloads history must show its table with a By Category entry.
        downloads.WaitForAssertion(() => Assert.Contains("By Category", downloads.Find("tbody").TextContent), Wait);
    }

    [Fact]
    public void The_store_settings_save_a_new_minimum_order_amount()
    {
        using var context = SignedIn();
        var settings = Screen<ECommerceSettings>(context);
        settings.WaitForAssertion(() => Assert.Contains("Saudi Arabia", settings.Markup), Wait);

        // Both a change and an input event carry 75, so the value reaches the component whichever
        // event it binds to.
        settings.Act(() => Field(settings, "Min Order Amount"), i => i.Change("75"));
        settings.Act(() => Field(settings, "Min Order Amount"), i => i.Input("75"));
        Click(settings, "Save");
        Click(settings, "Yes");

        // The stored minimum order amount is compared as a number.
        Steps.Eventually(() => Assert.Equal(75, (double)Stored("api/EComSettings")["minOrderAmt"]!));
    }

    [Fact]
    public void A_delivery_location_deleted_on_the_store_settings_is_gone_from_its_country()
    {
        using var context = SignedIn();
        var settings = Screen<ECommerceSettings>(context);
        // The first detail icon opens the first country's list of locations.
        settings.Act("button.e-detailicon", b => b.Click());
        settings.Act(() => settings.FindAll("table.location-table tbody tr").First(r => r.TextContent.Contains("Jeddah")).QuerySelector("button")!, b => b.Click());
        Click(settings, "Yes");

        // With Jeddah deleted, Riyadh is the only location expected left in the first country.
        Steps.Eventually(() => Assert.Equal(new[] { "Riyadh" }, Stored("api/EComSettings")["eCommerceCountries"]![0]!["eCommerceLocations"]!.AsArray().Select(l => (string)l!["name"]!)));
    }

    [Fact]
    public void A_screen_added_on_the_screens_page_is_saved_with_its_view_add_edit_and_delete_claims()
    {
        using var context = SignedIn();
        var page = Screen<ScreensPage>(context);
        page.WaitForAssertion(() => Assert.Contains("Screen Code", page.Markup), Wait);

        var row = new ScreenViewModel { ModuleCode = "POS", ScreenCode = "PTILL", ScreenName = "Tills", ScreenTypeId = 1 };
        var screens = page.FindComponent<ScreensPage>();
        // The grid's batch-add handler is called directly with an Add row. Wait blocks until the
        // handler's task ends, so the stored screen is read right after without waiting.
        screens.InvokeAsync(() => screens.Instance.BeforeBatchAddHandler(new Syncfusion.Blazor.Grids.CellSaveArgs<ScreenViewModel> { Action = "Add", Data = row, RowData = row })).Wait();

        var stored = Stored("api/Dictionaries/GetAllScreens/").AsArray().Single(r => (string)r!["screenCode"] == "PTILL")!;
        Assert.Equal("Tills", (string)stored["screenName"]!);
        // Four claims are expected, each an action followed by the screen's name. Order sorts
        // them, so the stored order does not matter.
        Assert.Equal(new[] { "Add Tills", "Delete Tills", "Edit Tills", "View Tills" },
            stored["screenClaims"]!.AsArray().Select(r => (string)r!["claimName"]!).Order());
    }

    [Fact]
    public void A_driver_is_added_by_searching_the_employees()
    {
        using var context = SignedIn();
        var drivers = Screen<ECommerceDrivers>(context);
        drivers.WaitForAssertion(() => Assert.Contains("Add New Driver", drivers.Markup), Wait);

        drivers.Act(() => drivers.FindAll("button").First(b => b.TextContent.Contains("Add New Driver")), b => b.Click());
        // The employee search box must appear in the driver dialog and must not be disabled.
        drivers.WaitForAssertion(() => Assert.NotEmpty(drivers.FindAll("#AddNewDriver input[placeholder='Search Employees By Name/Code']")), Wait);
        Assert.False(drivers.Find("#AddNewDriver input[placeholder='Search Employees By Name/Code']").HasAttribute("disabled"));
    }

    [Fact]
    public void A_shift_users_page_lists_its_own_bills_with_each_payment_under_its_type()
    {
        using var context = SignedIn();
        var page = Screen<UserShift>(context, p => p.Add(s => s.ShiftId, 1).Add(s => s.UserId, 1).Add(s => s.ShiftUserId, 1));
        page.WaitForAssertion(() => Assert.Contains("B-0003", page.Markup), Wait);
        Assert.Contains("Till 1", page.Markup);
        // B-0004 must be absent, since the page lists only this shift user's bills.
        Assert.DoesNotContain("B-0004", page.Markup);

        // Columns: code, date, quantity, then Cash, Foreign Currency, Card. B-0003 was paid 60 cash and 15 of type 20, which counts as cash.
        string[] Amounts(string code) => page.FindAll("tr").First(r => r.TextContent.Contains(code)).QuerySelectorAll("td").Skip(3).Take(3).Select(td => td.TextContent.Trim()).ToArray();
        // Cash 60 plus the 15 of type 20 give 75.00 in the Cash column; the other two columns stay
        // at 0.00.
        Assert.Equal(new[] { "75.00", "0.00", "0.00" }, Amounts("B-0003"));
        // B-0002's 80 lies wholly in the Card column.
        Assert.Equal(new[] { "0.00", "0.00", "80.00" }, Amounts("B-0002"));
    }

    [Fact]
    public void A_barcode_the_store_lacks_looked_up_with_enter_is_refused_with_a_message()
    {
        using var context = SignedIn();
        var lookup = Screen<PosInvoiceLookup>(context);
        // A 16-digit barcode is typed, then Enter is sent as a key press to look it up.
        lookup.Act(() => lookup.Find("#Barcode"), i => i.Input("1234567890123456"));
        lookup.Act(() => lookup.Find("#Barcode"), i => i.KeyPress(Key.Enter));

        // The refusal message is read from the dialog.
        lookup.WaitForAssertion(() => Assert.Contains("The Barcode is Not Valid", lookup.Find(".e-dialog").TextContent), Wait);
    }

    [Fact]
    public void A_crm_question_is_kept_with_its_foreign_question_and_listed()
    {
        using var context = SignedIn();
        var faqs = Screen<CrmFAQs>(context);
        Click(faqs, "Add New FAQ");
        // The module is picked by its shown name, and it is stored under the code POS.
        Pick(faqs, "Please Select Module Here", "Point of Sale");
        faqs.Act(() => faqs.Find("#AddNew input[placeholder='Please Write Question Here']"), i => i.Change("How do I close a shift?"));
        faqs.Act(() => faqs.Find("#AddNew textarea[placeholder='Please Write Answer Here']"), i => i.Change("Open Shifts, then End Shift."));
        faqs.Act(() => faqs.Find("#AddNew input[placeholder='Please Write Foreign Question Here']"), i => i.Change("كيف أغلق الوردية؟"));
        faqs.Act(() => faqs.Find("#AddNew textarea[placeholder='Please Write Foreign Answer Here']"), i => i.Change("افتح الورديات ثم إنهاء الوردية."));
        Click(faqs, "Save", "#AddNew");

        // The list row must show the question and its foreign question together.
        faqs.WaitForAssertion(() => Assert.Contains(faqs.FindAll("tr"), r => r.TextContent.Contains("How do I close a shift?") && r.TextContent.Contains("كيف أغلق الوردية؟")), Wait);
        var row = Stored("api/FAQs").AsArray().Single(r => (string)r!["question"] == "How do I close a shift?")!;
        Assert.Equal(("POS", "كيف أغلق الوردية؟"), ((string)row["moduleCode"], (string)row["foreignQuestion"]));
        // The saved question must not have id 1.
        Assert.NotEqual(1, (int)row["faqsId"]!);
    }

    [Fact]
    public void A_tenant_is_saved_from_the_tenant_dialog_only_with_a_sub_domain()
    {
        using var context = SignedIn();
        var tenants = Screen<CrmTenants>(context);
        // The tenant's edit button is the one in its row holding the pencil icon.
        tenants.Act(() => tenants.FindAll("tr").First(r => r.TextContent.Contains("Harbour Foods LLC")).QuerySelectorAll("button").First(b => b.QuerySelector("i.fa-pencil") != null), b => b.Click());
        // The dialog has loaded the tenant once Sub Domain shows the stored value.
        tenants.WaitForAssertion(() => Assert.Equal("harbourfoods", Field(tenants, "Sub Domain").GetAttribute("value")), Wait);

        Type(tenants, "Sub Domain", "");
        Type(tenants, "Business Name", "Harbour Foods Co.");
        // With Sub Domain empty, #MachineInfo must show no Save button at all.
        Assert.DoesNotContain(tenants.FindAll("#MachineInfo button"), b => b.TextContent.Trim() == "Save");

        Type(tenants, "Sub Domain", "harbour");
        Click(tenants, "Save", "#MachineInfo");

        tenants.WaitForAssertion(() => Assert.Contains(tenants.FindAll("tr"), r => r.TextContent.Contains("Harbour Foods Co.") && r.TextContent.Contains("harbour")), Wait);
        var stored = Stored("api/ClientArea/2");
        // The sub domain is stored under name and the business name under businessName.
        Assert.Equal(("Harbour Foods Co.", "harbour"), ((string)stored["businessName"], (string)stored["name"]));
    }

    [Fact]
    public void A_connection_string_added_to_a_tenant_and_edited_before_saving_is_kept_once_as_edited()
    {
        using var context = SignedIn();
        var tenants = Screen<CrmTenants>(context);
        tenants.Act(() => tenants.FindAll("tr").First(r => r.TextContent.Contains("Harbour Foods")).QuerySelectorAll("button").First(b => b.QuerySelector("i.fa-pencil") != null), b => b.Click());
        // The connection dialog is the last dialog whose text holds that heading.
        AngleSharp.Dom.IElement Box() => tenants.FindAll(".e-dialog").Last(d => d.TextContent.Contains("Connection Configration"));
        void Server(string name)
        {
            // The server name is typed and committed before the box's own Save is pressed.
            tenants.Act(() => Box().QuerySelector("input[placeholder='Server']"), i => { i.Input(name); i.Change(name); });
            tenants.Act(() => Box().QuerySelectorAll("button").First(b => b.TextContent.Trim() == "Save"), b => b.Click());
        }

        tenants.Act(() => tenants.FindAll("#MachineInfo button").LastOrDefault(b => b.TextContent.Trim() == "Add"), b => b.Click());
        tenants.Act(() => Box().QuerySelector("input.e-dropdownlist"), i => i.Click());
        // The connection string name is picked from the dropdown by its exact text.
        tenants.Act(() => tenants.FindAll("li.e-list-item").First(li => li.TextContent.Trim() == "InventoryConnectionString"), li => li.MouseDown());
        Server("srv1");
        // The entry, not saved yet, is opened again from its row and pointed at another server.
        tenants.Act(() => tenants.FindAll("#MachineInfo #Tenants tr").First(r => r.TextContent.Contains("Server=srv1")).QuerySelector("button"), b => b.Click());
        Server("srv2");

        // Editing the unsaved entry must change it in place: one row for that name, now pointing
        // at srv2.
        tenants.WaitForAssertion(() => Assert.Single(tenants.FindAll("#MachineInfo #Tenants tr"), r => r.TextContent.Contains("InventoryConnectionString")), Wait);
        Assert.Contains("Server=srv2", tenants.Find("#MachineInfo #Tenants").TextContent);
        Click(tenants, "Save", "#MachineInfo");
        // Each stored entry is reduced to its name and the part of its connection string before
        // the first semicolon. Exactly one entry, for srv2, may remain.
        Steps.Eventually(() => Assert.Equal("InventoryConnectionString Server=srv2", string.Join(",", Stored("api/ClientArea/2")["sqlServerSettings"]!.AsArray()
            .Select(c => $"{c!["connectionStringName"]} {((string)c["connectionString"]!).Split(';')[0]}"))));
    }

    // Typed, then left: the box keeps its value as the field is left.
    private static void Type(IRenderedComponent<Error> screen, string label, string text)
    {
        screen.Act(() => Field(screen, label), i => i.Input(text));
        screen.Act(() => Field(screen, label), i => i.Change(text));
    }

    [Fact]
    public void A_tenants_phone_is_refused_unless_it_fits_the_country_picked_and_is_kept_with_that_countrys_calling_code()
    {
        using var context = SignedIn();
        var toasts = new List<ToastLevel>();
        // Each toast is recorded by level, so the test can tell whether the dialog reported a
        // refusal or a success.
        context.Services.GetRequiredService<IToastService>().OnShow += (level, _, _) => toasts.Add(level);
        var tenants = Screen<CrmTenants>(context);
        tenants.Act(() => tenants.FindAll("tr").First(r => r.TextContent.Contains("Sample Trading Co.")).QuerySelectorAll("button").First(b => b.QuerySelector("i.fa-pencil") != null), b => b.Click());
        // A sub domain is given first, so the refusal below rests on the phone alone.
        Type(tenants, "Sub Domain", "sampletrading");
        Pick(tenants, "Select Country", "Saudi Arabia");

        // Five digits do not fit the picked country's numbers, so the save must be refused.
        Type(tenants, "Business Phone", "12345");
        Click(tenants, "Save", "#MachineInfo");
        // Refused before anything is sent: the dialog says so.
        Assert.Equal(new[] { ToastLevel.Info }, toasts);

        Type(tenants, "Business Phone", "+966 50 123 4567");
        Click(tenants, "Save", "#MachineInfo");
        // The stored phone must be the number with its calling code and spaces removed, and the
        // calling code is kept apart as countryCode.
        Steps.Eventually(() => Assert.Equal(("501234567", "+966"), ((string)Stored("api/ClientArea/1")["phoneNumber"], (string)Stored("api/ClientArea/1")["countryCode"])));
    }

    [Fact]
    public void A_customer_added_through_the_stores_customer_dialog_keeps_the_phone_with_the_picked_countrys_calling_code()
    {
        using var context = SignedIn();
        var customers = Screen<ECommerceCustomers>(context);
        Click(customers, "Add New Customer");
        Type(customers, "Name", "Huda Karim");
        Pick(customers, "Select Country", "United Arab Emirates");
        Type(customers, "Contact", "50 123 4567");
        Click(customers, "Save", "#AddNewCustomer");
        Click(customers, "Yes", "#EcoDialogeBox");

        // The stored contact must be the picked country's calling code followed by the typed
        // digits, with the spaces dropped.
        Steps.Eventually(() => Assert.Contains(Stored("api/PosCustomer?PageSize=100")["list"]!.AsArray(), c => (string)c!["name"] == "Huda Karim" && (string)c["contact"] == "+971501234567"));
    }

    [Fact]
    public void A_customer_the_server_refuses_to_add_or_update_is_not_reported_as_saved()
    {
        // A customer is added directly through the API, and the id in the reply is handed to the
        // edit form.
        var reply = host.CreateClient().PostAsJsonAsync("api/PosCustomer/AddCustomer", new { name = "Omar Nasser", contact = "+966507654321" }).Result;
        int id = (int)JsonNode.Parse(reply.Content.ReadAsStringAsync().Result)!["id"]!;
        // Both contexts send their requests through this one Wire, whose Sent list records them.
        var wire = new Wire(host.Server.CreateHandler(), "api/PosCustomer/");
        // Each form has its own renderer, so the refused add's exception is not raised again in the edit form's waits.
        using var context = Wired(host, wire);
        using var editContext = Wired(host, wire);
        var toasts = new List<ToastLevel>();
        context.Services.GetRequiredService<IToastService>().OnShow += (level, _, _) => toasts.Add(level);
        editContext.Services.GetRequiredService<IToastService>().OnShow += (level, _, _) => toasts.Add(level);

        var add = Screen<AddNewCustomer>(context, p => p.Add(s => s.IsVisible, true));
        Type(add, "Name", "Layla Hassan");
        Pick(add, "Select Country", "Saudi Arabia");
        Type(add, "Contact", "50 111 2233");
        Click(add, "Save", "#AddNewCustomer");
        Click(add, "Yes", "#EcoDialogeBox");
        // Renders in editContext, apart from the add form's context.
        var edit = Screen<EditExsistingCustomer>(editContext, p => p.Add(s => s.CustomerId, id).Add(s => s.IsVisible, true));
        edit.WaitForAssertion(() => Assert.Equal("Omar Nasser", Field(edit, "Name").GetAttribute("value")), Wait);
        Type(edit, "Email", "omar@sample.example");
        Click(edit, "Save", "#AddNewCustomer");
        Click(edit, "Yes", "#EcoDialogeBox");

        // Two POSTs are expected, one for the add and one for the update. Neither form may then
        // show a success toast.
        Steps.Eventually(() => Assert.Equal(2, wire.Sent.Count(r => r.Method == HttpMethod.Post)));
        Assert.DoesNotContain(ToastLevel.Success, toasts);
    }

    [Fact]
    public void A_supervisors_name_and_password_for_cancelling_holding_or_voiding_go_in_headers_not_the_address()
    {
        // Uses a host of its own, since invoice 1 is cancelled, held and voided here.
        using var own = new StandInHost();
        var wire = new Wire(own.Server.CreateHandler());
        using var context = Wired(own, wire);
        var invoices = context.Services.GetRequiredService<PosInvoiceService>();
        var supervisor = new userAuth { Username = "supervisor", Password = "S3cret&1" };
        // The invoice is read first, and this read is the first request the wire records.
        var invoice = Task.Run(() => invoices.GetInvoice(1)).Result;

        Task.Run(() => invoices.CancelInvoice(invoice, supervisor)).Wait();
        Task.Run(() => invoices.HoldInvoice(invoice, supervisor)).Wait();
        Task.Run(() => invoices.VoidDetail(invoice.InvoiceDetails[0], supervisor)).Wait();

        // The invoice read is skipped, leaving the three supervisor calls.
        var sent = wire.Sent.Skip(1).ToList();
        // Matching the full path and query shows no query string was added to any of the three
        // calls.
        Assert.Equal(new[] { "/api/PosInvoices/Cancel", "/api/PosInvoices/Hold", "/api/PosInvoices/VoidDetail" }, sent.Select(r => r.RequestUri!.PathAndQuery));
        // Header values are unescaped before comparing, so the password's & matches whether or not
        // it was sent escaped.
        Assert.All(sent, r => Assert.Equal(("supervisor", "S3cret&1"), (Uri.UnescapeDataString(r.Headers.GetValues("UserName").Single()), Uri.UnescapeDataString(r.Headers.GetValues("Password").Single()))));
    }

    // A context whose services reach the stand-in through the wire.
    private static BunitContext Wired(StandInHost stand, Wire wire)
    {
        var context = stand.CreateContext();
        // Registered after the context's own services, so this HttpClient is the one resolved.
        // false keeps the client from disposing the wire, which other clients may share.
        context.Services.AddScoped(_ => new HttpClient(wire, false) { BaseAddress = stand.Server.BaseAddress });
        return context;
    }

    [Fact]
    public void An_agent_without_a_person_is_refused_and_one_with_a_person_is_added()
    {
        using var context = SignedIn();
        var agents = UserScreen<CrmUsers>(context);
        Click(agents, "Add New Agent");
        Pick(agents, "Please Select Level From This List.", "Second line");
        Pick(agents, "Please Select Role From This List.", "Supervisor");
        Click(agents, "Save", ".e-dialog");
        // A save with no person picked must show the required-fields message.
        agents.WaitForAssertion(() => Assert.Contains("All Fields With '*' Are Required", agents.Find(".e-dialog h4").TextContent), Wait);
        // The refused save must leave the single agent stored before.
        Assert.Single(Stored("api/CRMAgents").AsArray());

        // The person is found by typing cash to filter the list, then picking cashier.
        Pick(agents, "Please Select Agent From This List.", "cashier", "cash");
        Click(agents, "Save", ".e-dialog");

        agents.WaitForAssertion(() => Assert.Contains(agents.FindAll("tr"), r => r.TextContent.Contains("cashier") && r.TextContent.Contains("Supervisor")), Wait);
        // The new agent must be stored with user 2 and level 2, matching the second-line level
        // picked.
        Assert.Contains(Stored("api/CRMAgents").AsArray(), a => (int)a!["userId"]! == 2 && (int)a["levelId"]! == 2);
    }

    [Fact]
    public void A_support_ticket_without_type_and_subject_is_refused_and_a_full_one_is_listed_counted_and_given_its_reference()
    {
        using var context = SignedIn();
        var tickets = UserScreen<SuptTickets>(context);
        // The ticket numbered 1 is listed before anything is created.
        tickets.WaitForAssertion(() => Assert.Contains("TKT-20260105/1", tickets.Markup), Wait);
        Click(tickets, "Create New Ticket");
        // Submitting the empty form must show the required-fields message.
        Click(tickets, "Submit", "#CreateTicker");
        tickets.WaitForAssertion(() => Assert.Contains("All Fields Are Required (*)", tickets.Find("#CreateTicker h4").TextContent), Wait);

        Pick(tickets, "Please Select Type From This List", "Problem");
        tickets.Act(() => tickets.Find("#CreateTicker input[placeholder='Please Write Support Subject']"), i => i.Change("Receipt printer prints blank pages"));
        Click(tickets, "Submit", "#CreateTicker");
        Click(tickets, "Skip Attachment", "#CreateTicker");

        // The new reference must be a prefix, eight digits and number 2, following the existing
        // ticket 1.
        tickets.WaitForAssertion(() => Assert.Matches(@"TKT-\d{8}/2", tickets.Find("#ReferenceNumber h1").TextContent), Wait);
        tickets.WaitForAssertion(() => Assert.Contains(tickets.FindAll("tr"), r => r.TextContent.Contains("Receipt printer prints blank pages")), Wait);
        // The cards are read again after the save, apart from the list.
        tickets.WaitForAssertion(() => Assert.Contains(tickets.FindAll(".mcards"), c => c.TextContent.Contains("UNASSIGNED TICKETS") && c.TextContent.Contains("2")), Wait);
    }

    [Fact]
    public void A_ticket_an_agent_takes_and_closes_on_its_page_moves_from_the_unassigned_to_the_open_and_then_the_closed_card()
    {
        using var own = new StandInHost();
        using var context = own.SignedIn();
        // Reads the card counts from the API on each call, so every check sees the current state.
        JsonNode Cards() => JsonNode.Parse(own.CreateClient().GetStringAsync("api/CRMAgents/Cards").Result)!;
        var ticket = context.Render<Error>(p => p.AddChildContent<CascadingAuthenticationState>(c =>
            c.AddChildContent<CrmSupportTicket>(t => t.Add(s => s.RefernceNumberString, "TKT-20260105").Add(s => s.RefernceNumberId, 1))));
        Click(ticket, "Assign Yourself");
        // The assignment must be shown with the agent's name and id.
        ticket.WaitForAssertion(() => Assert.Contains("Assigned To admin (1)", ticket.Markup), Wait);
        // Taking the ticket moves it from pending to open: pending, open and closed counts become
        // 0, 1 and 0.
        Assert.Equal((0, 1, 0), ((int)Cards()["pendingTickets"]!, (int)Cards()["openTickets"]!, (int)Cards()["closedTickets"]!));

        // An agent closes a ticket once it holds a reply.
        Click(ticket, "Reply");
        ticket.Act(() => ticket.Find("#CreateComment textarea"), t => t.Change("Please print the invoice again."));
        Click(ticket, "Submit", "#CreateComment");
        Click(ticket, "Skip Attachment", "#CreateComment");
        Click(ticket, "Close");
        ticket.Act(() => ticket.Find("#CreateActionComment textarea"), t => t.Change("The logo prints now."));
        Click(ticket, "Submit", "#CreateActionComment");

        ticket.WaitForAssertion(() => Assert.Contains("The logo prints now.", ticket.Markup), Wait);
        // After closing, the counts become 0, 0 and 1.
        Assert.Equal((0, 0, 1), ((int)Cards()["pendingTickets"]!, (int)Cards()["openTickets"]!, (int)Cards()["closedTickets"]!));
    }

    [Fact]
    public void A_ticket_the_store_lacks_sends_the_customer_back_to_the_ticket_list()
    {
        using var context = SignedIn();
        // Opens a ticket address whose reference and number match no ticket.
        var ticket = context.Open("/Supt/SupportTicket/TKT-X/999");

        var navigation = context.Services.GetRequiredService<NavigationManager>();
        ticket.WaitForAssertion(() => Assert.EndsWith("/Supt/AllSupportTicket", navigation.Uri), Wait);
        // The ticket list answers that address.
        ticket.WaitForAssertion(() => Assert.NotNull(ticket.FindComponent<SuptTickets>()), Wait);
        // The redirect must not come with the error screen's message.
        Assert.DoesNotContain("Something has gone wrong", ticket.Markup);
    }

    [Fact]
    public void An_x_report_opens_on_the_shift_picked_with_its_users_machines_and_opening_balances()
    {
        using var context = SignedIn();
        var reports = Screen<ShiftXReports>(context);
        // Until a shift is picked, the report's dialog asks for shift 0 (which the store lacks) each time the page redraws,
        // and draws again as each answer comes in; as on a page done loading, the shift is picked once those answers are in.
        reports.WaitForAssertion(() => Assert.Contains("Morning", reports.Markup), Wait);
        var dialog = reports.FindComponent<EldeLin.Blazor.Shared.PointofSales.Components.ShiftXReportComp>();
        Steps.Eventually(() =>
        {
            // Render counts taken 300 ms apart must match, showing the dialog has stopped
            // redrawing.
            int renders = dialog.RenderCount;
            Thread.Sleep(300);
            Assert.Equal(renders, dialog.RenderCount);
        });
        // The shift row is opened with a double click.
        reports.Act(() => reports.FindAll("tr").First(r => r.TextContent.Contains("Morning")), r => r.DoubleClick());

        // One row of the report must hold the user, the machine and the 300.00 opening balance
        // together.
        reports.WaitForAssertion(() => Assert.Contains(reports.FindAll("#XReportInfo tr"), r => r.TextContent.Contains("cashier") && r.TextContent.Contains("Till 2") && r.TextContent.Contains("300.00")), Wait);
        Assert.Contains("Morning -  X Report", reports.Find("#XReportInfo").TextContent);
    }

    [Fact]
    public void The_email_placeholders_search_finds_a_sentence_by_its_text_value()
    {
        var client = host.CreateClient();
        // Two placeholders are added through the API before the screen loads, so the list starts
        // with both.
        Task.Run(() => client.PostAsJsonAsync("api/EmailPlaceholder", new { templateKey = "OrderNo", textValue = "Your order number", foreignTextValue = "رقم طلبك", languageCode = "en", emailTypeId = 1 })).Wait();
        Task.Run(() => client.PostAsJsonAsync("api/EmailPlaceholder", new { templateKey = "ShopName", textValue = "Shop name", foreignTextValue = "اسم المتجر", languageCode = "en", emailTypeId = 1 })).Wait();
        using var context = SignedIn();
        var placeholders = Screen<EmailPlaceholders>(context);
        placeholders.WaitForAssertion(() => Assert.Contains("Shop name", placeholders.Markup), Wait);

        // The search handler is called directly with part of one placeholder's text.
        placeholders.InvokeAsync(() => placeholders.FindComponent<EmailPlaceholders>().Instance.OnSearch("order number")).Wait();

        placeholders.WaitForAssertion(() => Assert.Contains(placeholders.FindAll("tr"), r => r.TextContent.Contains("Your order number")), Wait);
        // The placeholder that does not match must drop out of the list.
        Assert.DoesNotContain("Shop name", placeholders.Markup);
    }
}
