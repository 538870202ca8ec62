/*
 * Renders a statement page with two tabs, Banks and Cash Funds, each holding a BankStatementComp
 * and a ScreenExplantionComp. OnInitializedAsync loads the translation dictionary and the active
 * company settings, then sets rendbank. BuildRenderTree emits nothing until that flag is true, so
 * its dictionary lookups never run against a null CDictionary. Both tabs receive the same
 * dictionary and settings instances and differ only in the IsBank flag and their titles.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.AccountingPages.Bank_BankAcc;

[Microsoft.AspNetCore.Authorization.Authorize]
[Layout(typeof(AccountsLayout))]
[Route("/Statement")]
public class BankAndCashStatement : ComponentBase
{

    [Inject]
    public SharedAuthService AuthService { get; set; }

    [Inject]
    public IDictionaryService DictionaryService { get; set; }


    public ComanySettings comanySettings { get; set; }
    public Dictionary<string, string> CDictionary { get; set; }

    /// <summary>
    /// Guards rendering, because Blazor renders once while OnInitializedAsync is still awaiting,
    /// and CDictionary is null at that point.
    /// </summary>
    public bool rendbank { get; set; } = false;

    protected override async Task OnInitializedAsync()
    {
        // The same id, 66, is passed below as Screenid to both explanation components.
        CDictionary = await DictionaryService.GetDictionary(66);
        comanySettings = await AuthService.GetActiveCompanySettings();

        // Reached only after both awaits complete; if either call throws, the flag stays false and
        // the page renders nothing.
        rendbank = true;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Returning early leaves an empty render tree; the completion of OnInitializedAsync
        // triggers the next render, which draws the page.
        if (!rendbank) return;

        builder.OpenComponent<PageTemplate>(0);
        builder.AddAttribute(1, "BodyPadding", "1rem");
        // These labels must equal the Tab values given to the MdTab children below, which read the
        // same keys. The indexer throws KeyNotFoundException if a key is absent from the loaded
        // dictionary.
        builder.AddAttribute(2, "Tabs", new List<string> { CDictionary["Banks"], CDictionary["Cash Funds"] });
        builder.AddAttribute(3, "TopLeft", (RenderFragment)(topLeftBuilder =>
        {
            topLeftBuilder.OpenComponent<Title>(4);
            topLeftBuilder.AddAttribute(5, "ChildContent", (RenderFragment)(titleBuilder =>
                titleBuilder.AddContent(6, DictionaryExtension.GetValueOrDefault(CDictionary, "Statements"))));
            topLeftBuilder.CloseComponent();
        }));
        // Sequence numbers are fixed literals tied to source position so the diffing algorithm can
        // match frames across renders; keep each one unique and unchanged when editing.
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(tabsBuilder =>
        {
            tabsBuilder.OpenComponent<MdTab>(8);
            tabsBuilder.AddAttribute(9, "Tab", CDictionary["Banks"]);
            tabsBuilder.AddAttribute(10, "ChildContent", (RenderFragment)(bankBuilder =>
            {
                bankBuilder.OpenComponent<BankStatementComp>(11);
                // true selects the bank variant of the shared statement component; the cash tab
                // below passes false.
                bankBuilder.AddAttribute(12, "IsBank", true);
                bankBuilder.AddAttribute(13, "Title", CDictionary["Bank Statement"]);
                bankBuilder.AddAttribute(14, "CDictionary", CDictionary);
                bankBuilder.AddAttribute(15, "comanySettings", comanySettings);
                bankBuilder.CloseComponent();
                bankBuilder.AddMarkupContent(16, "\n\t\t\t\t\t");
                bankBuilder.OpenComponent<ScreenExplantionComp>(17);
                bankBuilder.AddAttribute(18, "Screenid", 66);
                bankBuilder.AddAttribute(19, "Customid", (int?)72);
                bankBuilder.CloseComponent();
            }));
            tabsBuilder.CloseComponent();
            tabsBuilder.AddMarkupContent(20, "\n\t\t\t");

            // Mirrors the bank tab with IsBank false and the cash title, using its own sequence
            // numbers.
            tabsBuilder.OpenComponent<MdTab>(21);
            tabsBuilder.AddAttribute(22, "Tab", CDictionary["Cash Funds"]);
            tabsBuilder.AddAttribute(23, "ChildContent", (RenderFragment)(cashBuilder =>
            {
                cashBuilder.OpenComponent<BankStatementComp>(24);
                cashBuilder.AddAttribute(25, "IsBank", false);
                cashBuilder.AddAttribute(26, "Title", CDictionary["Cash Statement"]);
                cashBuilder.AddAttribute(27, "CDictionary", CDictionary);
                cashBuilder.AddAttribute(28, "comanySettings", comanySettings);
                cashBuilder.CloseComponent();
                cashBuilder.AddMarkupContent(29, "\n\t\t\t\t\t");
                cashBuilder.OpenComponent<ScreenExplantionComp>(30);
                cashBuilder.AddAttribute(31, "Screenid", 66);
                cashBuilder.AddAttribute(32, "Customid", (int?)72);
                cashBuilder.CloseComponent();
            }));
            tabsBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
