/*
 * Drives rendered screens through bUnit against the StandInHost fixture, which xUnit shares across
 * every test in the class, so a record stored by one test stays visible to the next. Each test
 * renders a screen and acts on it through element selectors. It then checks the drawn markup and,
 * where a save is involved, what the host's API returns, so a pass needs the screen and the store
 * to agree. OpenScreen waits for the seeded VAT row before any test touches the grid.
 */
using System.Text.Json.Nodes;
using Bunit;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Pages;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;
using EldeLin.Blazor.Shared.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace EldeLin.Tests;

/// <summary>
/// Inline editing through a grid's edit settings and command buttons, on the tax types screen, and
/// batch adding on the asset purchase order's lines.
/// </summary>
public class GridEditTests : IClassFixture<StandInHost>
{
    /// <summary>
    /// Upper bound for every WaitForAssertion, WaitForElement and Task.Wait in the class; a wait
    /// that runs past it fails the test instead of hanging the run.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
    private readonly StandInHost host;

    public GridEditTests(StandInHost host) => this.host = host;

    /// <summary>
    /// Task.Run starts the request away from the calling thread before .Result blocks on it. That
    /// lets synchronous tests and Steps.Eventually read the stored list without awaiting.
    /// </summary>
    private JsonArray StoredTypes() =>
        JsonNode.Parse(Task.Run(() => host.CreateClient().GetStringAsync("api/TaxTypes")).Result)!.AsArray();

    /// <summary>
    /// Returning only after the seeded VAT row is drawn means later selectors never search a grid
    /// whose rows are still loading.
    /// </summary>
    private static IRenderedComponent<TaxTypes> OpenScreen(BunitContext context)
    {
        var screen = context.Render<TaxTypes>();
        screen.WaitForAssertion(() => Assert.Contains("VAT", screen.Find("tbody").TextContent), Wait);
        return screen;
    }

    [Fact]
    public void A_type_added_inline_and_saved_by_Enter_and_its_Save_button_at_once_is_stored_once()
    {
        using var context = host.CreateContext();
        var screen = OpenScreen(context);

        screen.Act("button[title=Add]", b => b.Click());
        screen.WaitForElement("tr.e-editedrow button[title=Save]", Wait);
        // Equal compares the two sequences element by element, so the edited row must show exactly
        // Save then Cancel, in that order and with no other button.
        Assert.Equal(new[] { "Save", "Cancel" }, screen.Find("tr.e-editedrow").QuerySelectorAll("button").Select(b => b.GetAttribute("title")));
        screen.Act("tr.e-editedrow input[name=TypeName]", i => i.Input("Stamp duty"));
        // Enter on the focused Save button both reaches the row and presses the button.
        Assert.True(screen.InvokeAsync(() => Task.WhenAll(
            screen.Find("tr.e-editedrow").TriggerEventAsync("onkeydown", new KeyboardEventArgs { Key = "Enter" }),
            screen.Find("tr.e-editedrow button[title=Save]").TriggerEventAsync("onclick", new MouseEventArgs()))).Wait(Wait));

        screen.WaitForAssertion(() => Assert.Contains("Stamp duty", screen.Find("tbody").TextContent), Wait);
        screen.WaitForAssertion(() => Assert.Empty(screen.FindAll("tr.e-editedrow")), Wait);
        // Eventually retries the read because the store may change after the row redraws. Single
        // fails both when the name is missing and when the two triggers stored it twice.
        Steps.Eventually(() => Assert.Single(StoredTypes(), t => (string)t!["typeName"] == "Stamp duty"));
    }

    [Fact]
    public void A_type_edited_inline_twice_shows_and_stores_the_second_name()
    {
        using var context = host.CreateContext();
        var screen = OpenScreen(context);

        foreach (var name in new[] { "Excise", "Excise duty" })
        {
            // After a save the screen reads its list again, so the second edit opens on a newly read record.
            screen.Act(() => screen.FindAll("tbody tr").First(r => r.TextContent.Contains("VAT") || r.TextContent.Contains("Excise")).QuerySelector("button[title=Edit]"), b => b.Click());
            screen.Act("tr.e-editedrow input[name=TypeName]", i => i.Input(name));
            screen.Act("tr.e-editedrow button[title=Save]", b => b.Click());
            screen.WaitForAssertion(() => Assert.Contains(name, screen.Find("tbody").TextContent), Wait);
        }

        // The record with id 1 must hold the second name, which shows both saves changed the same
        // existing record.
        Assert.Contains(StoredTypes(), t => (int)t!["id"] == 1 && (string)t["typeName"] == "Excise duty");
    }

    [Fact]
    public async Task A_line_added_in_batch_mode_to_a_grid_that_styles_its_cells_is_drawn_once()
    {
        using var context = host.SignedIn();
        var order = context.Render<Error>(p => p.AddChildContent<AssetsPODetails>());
        await order.ActAsync(() => order.Find("input[placeholder='Search Suppliers By Name/Code']"), i => i.InputAsync(new ChangeEventArgs { Value = "Desert" }));
        await order.ActAsync(() => order.FindAll("li.e-list-item").First(li => li.TextContent.Contains("Desert Foods Supply")), li => li.MouseDownAsync(new MouseEventArgs()));
        order.WaitForElement("button[title=Add]", Wait);

        // The grid asks the page to style each cell as it draws it; that must not draw the page again and again.
        var add = Task.Run(() => order.InvokeAsync(() => order.Find("button[title=Add]").Click()));
        Assert.True(add.Wait(Wait), "adding a line did not finish");

        // Exactly one product code input means the new line was drawn once.
        order.WaitForAssertion(() => Assert.Single(order.FindAll("input#ProductCode")), Wait);
    }

    [Fact]
    public async Task A_button_clicked_again_while_its_action_runs_runs_it_once()
    {
        using var context = host.CreateContext();
        int runs = 0;
        var saving = new TaskCompletionSource();
        var button = context.Render<MdButton>(p => p.Add(b => b.OnClick, EventCallback.Factory.Create(this, () => { runs++; return saving.Task; })));
        // All three clicks start before saving completes, so the second and third arrive while the
        // first OnClick is still awaiting its task.
        var clicks = Enumerable.Range(0, 3).Select(_ => button.Find("button").ClickAsync(new MouseEventArgs())).ToList();
        saving.SetResult();
        await Task.WhenAll(clicks);

        // runs counts how many times OnClick was entered; 1 means the later clicks were not passed
        // on while the first was pending.
        Assert.Equal(1, runs);
    }
}
