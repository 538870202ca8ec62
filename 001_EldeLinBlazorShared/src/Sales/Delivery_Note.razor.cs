/*
 * Sales delivery-note page that shows three tabs (inventory, services, assets) for document type
 * 27, with a screen explanation below them. OnInitializedAsync asks the location access service
 * for the user's locations and stores whether any exist. BuildRenderTree reads that flag to show
 * or hide the inventory tab. Tab headers switch between English and Arabic from the language
 * helper's direction, and the Syncfusion tab control persists the selected tab.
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
[Route("/SAL/DeliveryNote")]
[Route("/SAL/AssetsDeliveryNote")]
public class Delivery_Note : ComponentBase
{
    [Inject] public LanguageHelper languageHelper { get; set; } = default!;

    /// <summary>
    /// Queried once, in OnInitializedAsync; its result only feeds HasInventory.
    /// </summary>
    [Inject] public IUserLocationAccessService UserLocationAccessService { get; set; }

    public bool IsRtl => languageHelper.IsRTL;

    /// <summary>
    /// Returns rtlTxt when the language helper reports right-to-left, otherwise ltrTxt; every tab
    /// header text goes through it.
    /// </summary>
    public string LtrRtlTxt(string ltrTxt, string rtlTxt)
    {
        if (!IsRtl) return ltrTxt;
        return rtlTxt;
    }

    public bool HasInventory { get; set; }
    /// <summary>
    /// The first render can run before this await finishes, so HasInventory starts false. The
    /// inventory tab appears only after the following re-render, and only if at least one location
    /// came back.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        HasInventory = (await UserLocationAccessService.GetUserLocations(true)).Any();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // EnablePersistence keeps the selected tab across visits, keyed by ID. Both routes of this
        // page render this control with the same ID, so they share that remembered state.
        builder.OpenComponent<SfTab>(0);
        builder.AddAttribute(1, "ID", "/SAL/DeliveryNote");
        builder.AddAttribute(2, "EnablePersistence", true);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(tabs =>
        {
            tabs.OpenComponent<TabItems>(4);
            tabs.AddAttribute(5, "ChildContent", (RenderFragment)(items =>
            {
                items.OpenComponent<TabItem>(6);
                // The item is still built when the user has no locations, only marked not visible;
                // the other two tabs have no Visible setting.
                items.AddAttribute(7, "Visible", HasInventory);
                items.AddAttribute(8, "HeaderTemplate", (RenderFragment)(header =>
                    header.AddContent(9, LtrRtlTxt("Inventory", "المخزون"))));
                items.AddAttribute(10, "ContentTemplate", (RenderFragment)(content =>
                {
                    content.OpenComponent<InvStockHeaders>(11);
                    content.AddAttribute(12, "DocumentTypeId", (byte)27);
                    content.AddAttribute(13, "CallerId", 2);
                    content.AddAttribute(14, "BaseRoute", "SAL/DeliveryNote");
                    content.AddAttribute(15, "ScreenCode", "DLVN");
                    content.CloseComponent();
                }));
                items.CloseComponent();

                items.OpenComponent<TabItem>(16);
                items.AddAttribute(17, "HeaderTemplate", (RenderFragment)(header =>
                    header.AddContent(18, LtrRtlTxt("Services", "الخدمات"))));
                items.AddAttribute(19, "ContentTemplate", (RenderFragment)(content =>
                {
                    // Same header list as the inventory tab, narrowed by ServicesOnly=true.
                    content.OpenComponent<InvStockHeaders>(20);
                    content.AddAttribute(21, "DocumentTypeId", (byte)27);
                    content.AddAttribute(22, "CallerId", 2);
                    content.AddAttribute(23, "BaseRoute", "SAL/DeliveryNote");
                    content.AddAttribute(24, "ScreenCode", "DLVN");
                    content.AddAttribute(25, "ServicesOnly", true);
                    content.CloseComponent();
                }));
                items.CloseComponent();

                items.OpenComponent<TabItem>(26);
                items.AddAttribute(27, "HeaderTemplate", (RenderFragment)(header =>
                    header.AddContent(28, LtrRtlTxt("Assets", "الأصول"))));
                items.AddAttribute(29, "ContentTemplate", (RenderFragment)(content =>
                {
                    // Assets use a separate component with their own screen code and the assets
                    // base route, which matches this page's second route.
                    content.OpenComponent<AssetStockHeaderV2>(30);
                    content.AddAttribute(31, "DocumentTypeId", (byte)27);
                    content.AddAttribute(32, "CallerId", 2);
                    content.AddAttribute(33, "ScreenCode", "VUAFV");
                    content.AddAttribute(34, "BaseRoute", "SAL/AssetsDeliveryNote");
                    content.CloseComponent();
                }));
                items.CloseComponent();
            }));
            tabs.CloseComponent();
        }));
        builder.CloseComponent();

        // Rendered after the tab control rather than inside it, so it shows under every tab.
        builder.OpenComponent<ScreenExplantionComp>(35);
        builder.AddAttribute(36, "Screenid", 17);
        builder.AddAttribute(37, "Customid", (int?)120);
        builder.AddAttribute(38, "CallerId", 7);
        builder.CloseComponent();
    }
}
