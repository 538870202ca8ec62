/*
 * Code-behind for a routable Blazor layout that wraps product pages. It takes child content, a
 * title and sidebar and toolbar flags as parameters. On initialization it loads a string
 * dictionary once and picks a back-arrow icon that follows the reading direction.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Buttons;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products;

[Route("/ProductPageslayout")]
public partial class ProductPagesLayout_OLD
{
    [Inject] private IJSRuntime JSRuntime { get; set; } = default!;
    [Inject] private NavigationManager NavigationManager { get; set; } = default!;
    [Inject] private LanguageHelper _languageHelper { get; set; } = default!;
    [Parameter] public RenderFragment ChildContent { get; set; }
    [Parameter] public string PageTitle { get; set; } = string.Empty;
    [Parameter] public bool ShowSidebar { get; set; } = true;
    [Parameter] public bool ShowToolbar { get; set; } = true;
    [CascadingParameter] public Dictionary<string, string> Screens { get; set; } = new Dictionary<string, string>();
    [Inject]
    public IDictionaryService Dictionary { get; set; }

    public Dictionary<string, string> PDictionary { get; set; } = new Dictionary<string, string>();

    /// <summary>
    /// Set to true only after the dictionary loads without error.
    /// </summary>
    public bool dic { get; set; }

    public string BackIcon { get; set; } = string.Empty;

    public bool SidebarToggle { get; set; } = false;

    protected override async Task OnInitializedAsync()
    {
        try
        {

            // If this call throws, dic stays false, BackIcon stays empty and only the exception
            // message reaches the console.
            PDictionary = await Dictionary.GetDictionary(38);
            dic = true;
            // In right-to-left languages back points right, so the arrow is flipped.
            if (_languageHelper.IsRTL)
            {
                BackIcon =
                "fa-solid fa-arrow-right";
            }
            else
            {
                BackIcon = "fa-solid fa-arrow-left";
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
        }

    }
    public async Task GoBack()
    {
        // Steps back through the browser's own history instead of going to a fixed route.
        await JSRuntime.InvokeVoidAsync("history.back");
    }


}
