/*
 * Page component that loads one product operation request by its route id, attaches the request's
 * product and per-location stock, and lets the user approve or reject it. OnParametersSetAsync
 * runs on each parameter change: it loads the text dictionary first, then the request, then the
 * product and its stock, and only then sets RenderPage. UpdateRequestStatus sends the current
 * Request to the service and replaces it with the returned object.
 */
namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductOps;

using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using EldeLin.Blazor.Shared.Services.InventoryServices.Products;
using EldeLin.Blazor.Shared.Services.Contracts;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.SignalR.Client;
using EldeLin.Blazor.Shared.AuthProvider;
using Syncfusion.Blazor.Grids;
using Blazored.Toast.Services;
using System.Security.Claims;
using EldeLin.Blazor.Shared.Components.Cards;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Data;
using System.Linq.Expressions;
using Microsoft.VisualBasic;
using Blazored.Toast.Configuration;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Components.ProductComponents;
using EldeLin.Blazor.Shared.Settings;


[Authorize]
[Layout(typeof(InventoryLayout))]
[Route("/ProductOperationRequestDetail/{RequestId:int}")]
public partial class ProductOperationRequestDetail
{

    public string TranslateTxt(string Txt)
    {
        // Reads from PDictionary, which starts empty and is filled only in OnParametersSetAsync,
        // so lookups before loading finishes see no entries.
        return EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(PDictionary, Txt);
    }

    [Inject]
    public IProductOperationsService ProductOperationsService { get; set; } = default!;
    [Inject]
    public IProductsService ProductsService { get; set; } = default!;

    [Inject]
    public IDictionaryService Dictionary { get; set; } = default!;
    [Inject]
    public IToastService ToastService { get; set; } = default!;
    [Inject]
    public EldeLin.Blazor.Shared.helper.LanguageHelper _languageHelper { get; set; } = default!;
    [Inject]
    public SharedAuthService sharedAuthService { get; set; } = default!;
    [Parameter]
    public int RequestId { get; set; }

    /// <summary>
    /// Stays false until every load step succeeds; an exception during loading propagates and
    /// leaves it false.
    /// </summary>
    public bool RenderPage { get; set; } = false;

    public Dictionary<string, string> PDictionary { get; set; } = new Dictionary<string, string>();

    public ProductOperationRequestVM? Request { get; set; } = default!;

    public ProductForSearch? MainProduct { get; set; }

    public SfGrid<ProductOperationRequestDetailVM> SplitProductsGrid { get; set; } = new SfGrid<ProductOperationRequestDetailVM>();

    protected override async Task OnParametersSetAsync()
    {
        try
        {
            PDictionary = await Dictionary.GetDictionary(3374);
            Request = await ProductOperationsService.GetProductOperationRequestDetail(RequestId);
            if (Request != null)
            {
                // Without a product id, MainProduct is not reloaded and location MaxQty values are
                // left as the service returned them.
                if (Request.ProductId != null)
                {
                    MainProduct = await ProductsService.GetProductForSearch(Request.ProductId);
                    var StockPerLocation = (await ProductsService.GetProductStock(Request.ProductId, false)).ToList();
                    Request.ProductOperationRequestLocations.ForEach(Loc =>
                    {
                        // Each location's MaxQty is the stock quantity at the same location id, or
                        // 0 when there is no matching row. For example, stock at location 5 of 12
                        // gives location 5 a MaxQty of 12, and location 7 gets 0.
                        Loc.MaxQty = StockPerLocation.FirstOrDefault(s => s.locationId == Loc.LocationId)?.quantity ?? 0;
                    });
                }
            }

            RenderPage = true;
        }
        catch (Exception)
        {
            throw;
        }
    }

    public async Task UpdateRequestStatus(bool IsApproved)
    {
        try
        {
            // A null Request is sent as a new empty view model. The returned object replaces
            // Request, and StateHasChanged re-renders the page with it.
            Request = await ProductOperationsService.UpdateSplitRequest(Request ?? new(), IsApproved);
            StateHasChanged();
        }
        catch (Exception ex)
        {
            // On failure Request keeps its previous value and the exception message is shown as a
            // warning toast.
            ToastService.ShowWarning(ex.Message);
        }
    }

    public DialogSettings EditDialogParams { get; set; } = new DialogSettings { Width = "500px" };
}
