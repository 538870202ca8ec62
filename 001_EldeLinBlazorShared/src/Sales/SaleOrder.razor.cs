/*
 * Renders the sales orders screen as a three-tab Syncfusion tab control (inventory, services,
 * assets) followed by a screen explanation panel. Each tab hosts a document header list component
 * and passes it document type 25 with a base route and screen code. The inventory tab is shown
 * only when the current user has at least one location with inventory. That check runs once in
 * OnInitializedAsync and is read on each render. Tab header text switches between English and
 * Arabic through LtrRtlTxt.
 */
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory;
using EldeLin.Blazor.Shared.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Navigations;

namespace EldeLin.Blazor.Shared.Sales;
[Authorize]
[Route("/SAL/SalesOrders")]
[Route("/SAL/AssetsSalesOrders")]
[Microsoft.AspNetCore.Components.Layout(typeof(SalesLayout))]
public class SaleOrder : ComponentBase
{
    /// <summary>
    /// IsRtl reads this helper on every call rather than caching it, so headers follow the helper's
    /// current value on each render.
    /// </summary>
    [Inject] public EldeLin.Blazor.Shared.helper.LanguageHelper languageHelper { get; set; }
    [Inject] public EldeLin.Blazor.Shared.Services.Contracts.IUserLocationAccessService UserLocationAccessService { get; set; } = default!;

    public bool IsRtl
    {
        get { return languageHelper.IsRTL; }
    }
    /// <summary>
    /// Returns rtlTxt when the helper reports right-to-left and ltrTxt otherwise; for example,
    /// LtrRtlTxt("Inventory", "المخزون") yields the Arabic text for an RTL user.
    /// </summary>
    public string LtrRtlTxt(string ltrTxt, string rtlTxt)
    {
        if (!IsRtl) return ltrTxt;
        return rtlTxt;
    }
    /// <summary>
    /// Stays false until the location query below finishes, so the inventory tab starts hidden.
    /// </summary>
    public bool HasInventory { get; set; }
    protected override async Task OnInitializedAsync()
    {
        // Any() is true when the user has at least one location with inventory. Blazor renders
        // once when this await first yields and again when it completes, so the inventory tab can
        // appear after the first paint.
        HasInventory = (await UserLocationAccessService.GetUserLocations(justWithInventory: true)).Any();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Captured by all three tab content fragments, so every tab lists documents of the same
        // type.
        byte documentTypeId = 25;

        // Each header and content is its own RenderFragment with its own literal sequence numbers;
        // the numbers must stay constant per call site so Blazor's diff can match frames between
        // renders.
        RenderFragment inventoryHeader = header => header.AddContent(9, LtrRtlTxt("Inventory", "المخزون"));
        RenderFragment inventoryContent = content =>
        {
            content.OpenComponent<DocHeaders>(11);
            content.AddAttribute(12, "DocumentTypeId", documentTypeId);
            content.AddAttribute(13, "CallerId", 2);
            content.AddAttribute(14, "BaseRoute", "SAL/SalesOrders");
            content.AddAttribute(15, "ScreenCode", "SORD");
            content.CloseComponent();
        };

        RenderFragment servicesHeader = header => header.AddContent(19, LtrRtlTxt("Services", "الخدمات"));
        RenderFragment servicesContent = content =>
        {
            content.OpenComponent<DocHeaders>(21);
            content.AddAttribute(22, "DocumentTypeId", documentTypeId);
            content.AddAttribute(23, "CallerId", 2);
            content.AddAttribute(24, "BaseRoute", "SAL/SalesOrders");
            content.AddAttribute(25, "ScreenCode", "SORD");
            // The only difference from the inventory tab is ServicesOnly set to true.
            content.AddAttribute(26, "ServicesOnly", true);
            content.CloseComponent();
        };

        RenderFragment assetsHeader = header => header.AddContent(30, LtrRtlTxt("Assets", "الأصول"));
        RenderFragment assetsContent = content =>
        {
            // The assets tab uses a different list component, screen code and base route, pointing
            // at the second route this page answers.
            content.OpenComponent<AssetDocHeaders>(32);
            content.AddAttribute(33, "DocumentTypeId", documentTypeId);
            content.AddAttribute(34, "CallerId", 2);
            content.AddAttribute(35, "ScreenCode", "LLHXC");
            content.AddAttribute(36, "BaseRoute", "SAL/AssetsSalesOrders");
            content.CloseComponent();
        };

        RenderFragment tabItems = items =>
        {
            items.OpenComponent<TabItem>(6);
            // Visible is set only on the inventory tab, so the services and assets tabs are always
            // shown.
            items.AddAttribute(7, "Visible", HasInventory);
            items.AddAttribute(8, "HeaderTemplate", inventoryHeader);
            items.AddAttribute(10, "ContentTemplate", inventoryContent);
            items.CloseComponent();
            items.AddMarkupContent(16, "\n        ");
            items.OpenComponent<TabItem>(17);
            items.AddAttribute(18, "HeaderTemplate", servicesHeader);
            items.AddAttribute(20, "ContentTemplate", servicesContent);
            items.CloseComponent();
            items.AddMarkupContent(27, "\n        ");
            items.OpenComponent<TabItem>(28);
            items.AddAttribute(29, "HeaderTemplate", assetsHeader);
            items.AddAttribute(31, "ContentTemplate", assetsContent);
            items.CloseComponent();
        };

        RenderFragment tabContent = tab =>
        {
            // Nesting is SfTab, then TabItems, then the three TabItem entries, each level passed
            // in as ChildContent.
            tab.OpenComponent<TabItems>(4);
            tab.AddAttribute(5, "ChildContent", tabItems);
            tab.CloseComponent();
        };

        builder.OpenComponent<SfTab>(0);
        builder.AddAttribute(1, "ID", "/SAL/SalesOrders");
        // With persistence on, Syncfusion keeps the selected tab in browser storage keyed by the
        // fixed ID, so both routes share one remembered tab.
        builder.AddAttribute(2, "EnablePersistence", true);
        builder.AddAttribute(3, "ChildContent", tabContent);
        builder.CloseComponent();
        builder.AddMarkupContent(37, "\n");
        // Rendered after the tab control whichever tab is selected.
        builder.OpenComponent<ScreenExplantionComp>(38);
        builder.AddAttribute(39, "Screenid", 22);
        builder.AddAttribute(40, "Customid", 163);
        builder.AddAttribute(41, "CallerId", 7);
        builder.CloseComponent();
    }
}
