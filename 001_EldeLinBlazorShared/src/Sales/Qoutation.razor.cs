/*
 * Sales quotation page that shows three tabs (inventory, services, assets) for document type 21,
 * with a screen explanation below them. OnInitializedAsync asks the location access service for
 * the user's locations and stores whether any exist, and BuildRenderTree reads that flag to show
 * or hide the inventory tab. Tab headers are picked in English or Arabic from the language
 * helper's direction flag, and the Syncfusion tab control persists the tab selection.
 */
using System.Linq;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Navigations;

namespace EldeLin.Blazor.Shared.Sales;

[Authorize]
[Layout(typeof(SalesLayout))]
[Route("/SAL/SaleQoutation")]
[Route("/SAL/AssetsSaleQoutation")]
public class Qoutation : ComponentBase
{
    [Inject] public LanguageHelper languageHelper { get; set; } = default!;

    /// <summary>
    /// Queried once, at initialization; its result only feeds HasInventory.
    /// </summary>
    [Inject] public IUserLocationAccessService UserLocationAccessService { get; set; }
    public bool IsRtl => languageHelper.IsRTL;

    /// <summary>
    /// Picks rtlTxt when IsRtl is true, otherwise ltrTxt; it is evaluated on each render of a
    /// header.
    /// </summary>
    public string LtrRtlTxt(string ltrTxt, string rtlTxt)
    {
        if (!IsRtl) return ltrTxt;
        return rtlTxt;
    }

    public bool HasInventory { get; set; }
    /// <summary>
    /// Until the awaited call completes, the component may already have rendered once with
    /// HasInventory false, so the inventory tab starts hidden. An empty location list keeps it
    /// hidden.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        HasInventory = (await UserLocationAccessService.GetUserLocations(true)).Any();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The ID is the persistence key for the remembered tab; the /SAL/AssetsSaleQoutation route
        // renders this same control with this same ID.
        builder.OpenComponent<SfTab>(0);
        builder.AddAttribute(1, "ID", "/SAL/SaleQoutation");
        builder.AddAttribute(2, "EnablePersistence", true);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(tabs =>
        {
            tabs.OpenComponent<TabItems>(4);
            tabs.AddAttribute(5, "ChildContent", (RenderFragment)(items =>
            {
                items.OpenComponent<TabItem>(6);
                // Only the inventory tab is conditional; the services and assets tabs carry no
                // Visible attribute.
                items.AddAttribute(7, "Visible", HasInventory);
                items.AddAttribute(8, "HeaderTemplate", (RenderFragment)(header =>
                    header.AddContent(9, LtrRtlTxt("Inventory", "المخزون"))));
                items.AddAttribute(10, "ContentTemplate", (RenderFragment)(content =>
                {
                    content.OpenComponent<DocHeaders>(11);
                    content.AddAttribute(12, "DocumentTypeId", (byte)21);
                    content.AddAttribute(13, "CallerId", 2);
                    content.AddAttribute(14, "BaseRoute", "SAL/SaleQoutation");
                    content.AddAttribute(15, "ScreenCode", "SQOT");
                    content.CloseComponent();
                }));
                items.CloseComponent();

                items.OpenComponent<TabItem>(16);
                items.AddAttribute(17, "HeaderTemplate", (RenderFragment)(header =>
                    header.AddContent(18, LtrRtlTxt("Services", "الخدمات"))));
                items.AddAttribute(19, "ContentTemplate", (RenderFragment)(content =>
                {
                    // A second DocHeaders instance that differs from the first only by
                    // ServicesOnly=true.
                    content.OpenComponent<DocHeaders>(20);
                    content.AddAttribute(21, "DocumentTypeId", (byte)21);
                    content.AddAttribute(22, "CallerId", 2);
                    content.AddAttribute(23, "BaseRoute", "SAL/SaleQoutation");
                    content.AddAttribute(24, "ScreenCode", "SQOT");
                    content.AddAttribute(25, "ServicesOnly", true);
                    content.CloseComponent();
                }));
                items.CloseComponent();

                items.OpenComponent<TabItem>(26);
                items.AddAttribute(27, "HeaderTemplate", (RenderFragment)(header =>
                    header.AddContent(28, LtrRtlTxt("Assets", "الأصول"))));
                items.AddAttribute(29, "ContentTemplate", (RenderFragment)(content =>
                {
                    // Assets go through AssetDocHeaders with screen code NYJUN and the assets base
                    // route, which is this page's second route.
                    content.OpenComponent<AssetDocHeaders>(30);
                    content.AddAttribute(31, "DocumentTypeId", (byte)21);
                    content.AddAttribute(32, "CallerId", 2);
                    content.AddAttribute(33, "ScreenCode", "NYJUN");
                    content.AddAttribute(34, "BaseRoute", "SAL/AssetsSaleQoutation");
                    content.CloseComponent();
                }));
                items.CloseComponent();
            }));
            tabs.CloseComponent();
        }));
        builder.CloseComponent();

        // Outside the SfTab, so it renders once no matter which tab is selected.
        builder.OpenComponent<ScreenExplantionComp>(35);
        builder.AddAttribute(36, "Screenid", 21);
        builder.AddAttribute(37, "Customid", (int?)166);
        builder.AddAttribute(38, "CallerId", 7);
        builder.CloseComponent();
    }
}
