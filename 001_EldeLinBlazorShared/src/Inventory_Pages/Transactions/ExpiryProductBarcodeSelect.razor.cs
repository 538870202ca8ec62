/*
 * Runs a modal where the user picks or creates an expiry-dated barcode for one product. Open
 * stores the product and preselects its last unit. AddNewBarcode reuses a barcode with the same
 * expiry day or posts a new one to the API. Every path, BarcodeClicked included, raises
 * BarcodeSelected with the barcode string and then Close resets the state.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions;

public partial class ExpiryProductBarcodeSelect
{
    #region Injections

    [Inject] private HttpClientHelper httpClientHelper { get; set; }
    #endregion

    #region Variables Page
    private DateTime ExpiryDate { get; set; }
    private int ProductUnitId { get; set; }
    #endregion

    #region loging Variables
    private bool ShowModal { get; set; }

    private ProductForSearch Product { get; set; }
    #endregion

    #region Event Callback
    [Parameter] public EventCallback<string> BarcodeSelected { get; set; }
    #endregion

    #region functions 
    private DateTime MinDate { get; set; }

    [Parameter] public Dictionary<string, string> PODictionary { get; set; }
    public string TranslateTxt(string Txt)
        => PODictionary.GetValueOrDefault(Txt);

    public void Open(ProductForSearch Product, bool allowPrevDate = false)
    {
        if (allowPrevDate)
        {
            // MinDate is only changed here, so without allowPrevDate it keeps its earlier value.
            MinDate = new DateTime(1900, 1, 1);
        }
        ShowModal = true;
        this.Product = Product;
        // Enumerable.Last throws when ProductUnits is empty.
        ProductUnitId = Product.ProductUnits.Last().Id;
    }
    public void Close()
    {
        ShowModal = false;
        OnClose();
    }
    public void OnClose()
    {
        Product = new();
        ProductUnitId = 0;
        // The next opening starts from the current time.
        ExpiryDate = DateTime.Now;
    }

    private async Task AddNewBarcode()
    {
        // First throws if no unit has this Id, as after OnClose sets it to 0.
        var barcodes = Product.ProductUnits.First(x => x.Id == ProductUnitId).ProductBarcodes;

        // Only the calendar day is compared: a picked time of 14:00 matches a stored expiry of
        // 00:00 on that day, and barcodes with no expiry never match.
        var isBarcodeExists = barcodes?.FirstOrDefault(x => x.ExpiryDate?.Date == ExpiryDate.Date);
        if(isBarcodeExists != null)
        {
            await BarcodeSelected.InvokeAsync(isBarcodeExists.Barcode);
            Close();
            return;
        }
        BarcodeDto Ngbarcode = new()
        {
            ExpiryDate = ExpiryDate,
            ProductUnitId = ProductUnitId,
            ShortDescription = Product.ProductName,
            ForeignDescription = Product.ProductName2
        };

        var newBarcode = await httpClientHelper.Add<BarcodeDto, BarcodeDto>("api/Product/NewBarcode", Ngbarcode, true);
        await  BarcodeSelected.InvokeAsync(newBarcode.Barcode);
        Close();
    }

    public async Task BarcodeClicked(ProductSearchBarcodeDto barcode)
    {
        await BarcodeSelected.InvokeAsync(barcode.Barcode);
        Close();
    }

    #endregion
}
