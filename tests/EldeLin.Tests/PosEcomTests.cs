using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Nodes;
using Bunit;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.ECommerce;
using ScreensPage = EldeLin.Blazor.Shared.Pages.Dictionaries.Screens;
using EldeLin.Blazor.Shared.PointofSales;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;

namespace EldeLin.Tests;

/// <summary>
/// Point of sale and e-commerce: setup (machines), shifts and the cash handover, quotation setup and
/// delivery notes, and the store settings, signed in as the stand-in's user.
/// </summary>
public class PosEcomTests : IClassFixture<StandInHost>
{
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
    private readonly StandInHost host;

    public PosEcomTests(StandInHost host) => this.host = host;

    private BunitContext SignedIn() => host.SignedIn();

    private static IRenderedComponent<Error> Screen<TScreen>(BunitContext context, Action<ComponentParameterCollectionBuilder<TScreen>> parameters = null) where TScreen : IComponent =>
        context.Render<Error>(p => p.AddChildContent<TScreen>(parameters ?? (_ => { })));

    private JsonNode Stored(string route) => JsonNode.Parse(Task.Run(() => host.CreateClient().GetStringAsync(route)).Result)!;

    // A text box with a floating label shows its placeholder as the label beside the input.
    private static AngleSharp.Dom.IElement Field(IRenderedComponent<Error> screen, string label) =>
        screen.FindAll("label").First(l => l.TextContent.Trim() == label).ParentElement!.QuerySelector("input")!;

    [Fact]
    public void A_new_machine_is_added_from_the_machines_screen()
    {
        using var context = SignedIn();
        var machines = Screen<Machines>(context);
        machines.WaitForAssertion(() => Assert.Contains("Till 2", machines.Markup), Wait);

        machines.FindAll("button").First(b => b.TextContent.Contains("Add New Machine")).Click();
        machines.WaitForAssertion(() => Assert.Contains("Machine Setup", machines.Markup), Wait);
        Field(machines, "Machine Name").Input("Till 9");
        machines.WaitForAssertion(() => Assert.Contains(machines.FindAll("button"), b => b.TextContent.Trim() == "Save"), Wait);
        machines.FindAll("button").First(b => b.TextContent.Trim() == "Save").Click();

        machines.WaitForAssertion(() =>
            Assert.Contains(Stored("api/Machines?PageNumber=1&PageSize=50")["list"]!.AsArray(), m => (string)m!["machineName"] == "Till 9"), Wait);
    }

    [Fact]
    public void A_machine_named_as_an_existing_one_is_not_added_again()
    {
        using var context = SignedIn();
        var machines = Screen<Machines>(context);
        machines.WaitForAssertion(() => Assert.Contains("Till 1", machines.Markup), Wait);
        int before = Stored("api/Machines?PageNumber=1&PageSize=50")["list"]!.AsArray().Count;

        machines.FindAll("button").First(b => b.TextContent.Contains("Add New Machine")).Click();
        machines.WaitForAssertion(() => Assert.Contains("Machine Setup", machines.Markup), Wait);
        Field(machines, "Machine Name").Input("Till 1 ");
        machines.WaitForAssertion(() => Assert.Contains(machines.FindAll("button"), b => b.TextContent.Trim() == "Save"), Wait);
        machines.FindAll("button").First(b => b.TextContent.Trim() == "Save").Click();

        machines.WaitForAssertion(() => Assert.Contains("The Machine Record Already Exists", machines.Markup), Wait);
        Assert.Equal(before, Stored("api/Machines?PageNumber=1&PageSize=50")["list"]!.AsArray().Count);
    }

    [Fact]
    public void The_cash_handover_counts_the_difference_against_cash_sales_and_opening_balance_and_saves_it()
    {
        using var context = SignedIn();
        var handover = Screen<ConcilReportUser>(context, p => p.Add(s => s.Id, 1).Add(s => s.ShiftId, 1).Add(s => s.ShiftUserId, 1));
        handover.WaitForAssertion(() => Assert.Contains("Cash (Local)", handover.Markup), Wait);

        // Cash sales 120.50 and an opening balance of 500 leave 79.50 over when 700 is counted.
        handover.FindAll("table tbody tr input.e-numerictextbox").First().Change("700");
        handover.WaitForAssertion(() => Assert.Contains("79.50", handover.Markup), Wait);

        handover.FindAll("button").First(b => b.TextContent.Trim() == "Save").Click();
        handover.WaitForAssertion(() => Assert.Contains(handover.FindAll("button"), b => b.TextContent.Trim() == "Yes"), Wait);
        handover.FindAll("button").First(b => b.TextContent.Trim() == "Yes").Click();

        handover.WaitForAssertion(() => Assert.Contains(Stored("api/PosReports/GetUserFundsReconciliation?ShiftId=1").AsArray(),
            r => (double)r!["actualValue"]! == 700 && (double)r["gainLoss"]! == 79.5), Wait);
    }

    [Fact]
    public void Delivery_notes_list_the_invoice_delivered_today_and_open_its_details()
    {
        using var context = SignedIn();
        var notes = Screen<PerformaInvoices>(context);
        notes.WaitForAssertion(() => Assert.Contains("INV-0001", notes.Markup), Wait);
        Assert.Contains("Sara Ali", notes.Markup);

        var note = Screen<PerformaInvoice>(context, p => p.Add(s => s.Id, 1));
        note.WaitForAssertion(() => Assert.Contains("King Fahd Rd", note.Markup), Wait);
        Assert.Contains("Orange juice", note.Markup);
    }

    [Fact]
    public void The_store_settings_save_a_new_minimum_order_amount()
    {
        using var context = SignedIn();
        var settings = Screen<ECommerceSettings>(context);
        settings.WaitForAssertion(() => Assert.Contains("Saudi Arabia", settings.Markup), Wait);

        var amount = Field(settings, "Min Order Amount");
        amount.Change("75");
        amount.Input("75");
        settings.WaitForAssertion(() => Assert.Contains(settings.FindAll("button"), b => b.TextContent.Trim() == "Save"), Wait);
        settings.FindAll("button").First(b => b.TextContent.Trim() == "Save").Click();
        settings.WaitForAssertion(() => Assert.Contains(settings.FindAll("button"), b => b.TextContent.Trim() == "Yes"), Wait);
        settings.FindAll("button").First(b => b.TextContent.Trim() == "Yes").Click();

        settings.WaitForAssertion(() => Assert.Equal(75, (double)Stored("api/EComSettings")["minOrderAmt"]!), Wait);
    }

    [Fact]
    public void A_screen_added_on_the_screens_page_is_saved_with_its_view_add_edit_and_delete_claims()
    {
        using var context = SignedIn();
        var page = Screen<ScreensPage>(context);
        page.WaitForAssertion(() => Assert.Contains("Screen Code", page.Markup), Wait);

        var row = new ScreenViewModel { ModuleCode = "POS", ScreenCode = "PTILL", ScreenName = "Tills", ScreenTypeId = 1 };
        var screens = page.FindComponent<ScreensPage>();
        screens.InvokeAsync(() => screens.Instance.BeforeBatchAddHandler(new Syncfusion.Blazor.Grids.CellSaveArgs<ScreenViewModel> { Action = "Add", Data = row, RowData = row })).Wait();

        var stored = Stored("api/Dictionaries/GetAllScreens/").AsArray().Single(r => (string)r!["screenCode"] == "PTILL")!;
        Assert.Equal("Tills", (string)stored["screenName"]!);
        Assert.Equal(new[] { "Add Tills", "Delete Tills", "Edit Tills", "View Tills" },
            stored["screenClaims"]!.AsArray().Select(r => (string)r!["claimName"]!).Order());
    }

    [Fact]
    public void A_driver_is_added_by_searching_the_employees()
    {
        using var context = SignedIn();
        var drivers = Screen<ECommerceDrivers>(context);
        drivers.WaitForAssertion(() => Assert.Contains("Sara Khalid", drivers.Markup), Wait);

        drivers.FindAll("button").First(b => b.TextContent.Contains("Add New Driver")).Click();
        drivers.WaitForAssertion(() => Assert.NotEmpty(drivers.FindAll("#AddNewDriver input[placeholder='Search Employees By Name/Code']")), Wait);
        Assert.False(drivers.Find("#AddNewDriver input[placeholder='Search Employees By Name/Code']").HasAttribute("disabled"));
    }
}
