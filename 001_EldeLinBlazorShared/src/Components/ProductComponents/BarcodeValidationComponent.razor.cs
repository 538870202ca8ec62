/*
 * Keeps a barcode value bound two-way with a parent, sets localized tooltip and placeholder text
 * at startup, and checks the barcode for reuse and for allowed characters. IsDuplicateBarcode
 * returns true when a product already has the barcode, when the character check fails, or when an
 * exception is thrown; it returns false only when both checks pass. Exceptions go to the cascaded
 * Error handler along with the language's RTL flag.
 */
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Services.InventoryServices.Products;
using Syncfusion.Blazor.Popups;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Shared;
using static System.Web.HttpUtility;

namespace EldeLin.Blazor.Shared.Components.ProductComponents;

[Route("/BarcodeValidationComponent")]
public partial class BarcodeValidationComponent : ComponentBase
{
    #region Component Parameters
    [CascadingParameter] public Error Error { get; set; } = new Error();
    [Parameter] public string Barcode { get; set; } = string.Empty;
    [Parameter] public EventCallback<string> BarcodeChanged { get; set; } 
    [Inject] public LanguageHelper _languageHelper { get; set; } = new LanguageHelper();
    [Inject] public IProductsService ProductsService { get; set; }
    public SfTooltip BarcodeTooltip { get; set; } = new SfTooltip();

    public string TooltipContent { get; set; } = string.Empty;

    public string BarcodePlaceholder { get; set; } = string.Empty;
    #endregion

    #region Events
    protected override async Task OnInitializedAsync()
    {
        try
        {
            // Arabic text is chosen when the language code lower-cases to "ar"; every other code
            // gets English.
            TooltipContent = _languageHelper.LangCode.ToLower() == "ar" ? "الباركود مستخدم لصنف آخر" : "Barcode Already Exists";
            BarcodePlaceholder = _languageHelper.LangCode.ToLower() == "ar" ? "سينشأ الباركود المحتوي على اقل من 4 أرقام تلقائياً" : "Barcodes with less than 4 digits will be auto generated";
        }
        catch (Exception ex)
        {
            await Error.ProcessError(ex, _languageHelper.IsRTL);
        }
    }
    #endregion

    #region methods

    public async Task BarcodeChange(string args)
    {
        // The local value is set before the parent is notified, so a later IsDuplicateBarcode call
        // checks the new value.
        Barcode = args;
        await BarcodeChanged.InvokeAsync(args);
    }

    public async Task<bool> IsDuplicateBarcode()
    {
        try
        {
            // Only barcodes of four or more characters are checked against existing products.
            if (Barcode.Length >= 4)
            {
                // The barcode is URL-encoded before the lookup; a non-null result means an
                // existing product already uses it.
                var Item = await ProductsService.CheckBarcode(UrlEncode(Barcode));
                if (Item != null)
                {
                    TooltipContent = _languageHelper.LangCode.ToLower() == "ar" ? "الباركود مستخدم لصنف آخر" : "Barcode Already Exists";
                    await BarcodeTooltip.OpenAsync();
                    await BarcodeTooltip.CloseAsync();
                    return true;
                }
            }
            // The character check also runs for short barcodes, so "12" skips the lookup but can
            // still be rejected here.
            if (!StringExtensions.englishAndNumbersPattern(Barcode))
            {
                TooltipContent = _languageHelper.LangCode.ToLower() == "ar" ? "حروف انجليزية و أرقام فقط" : "English Letters and Numbers Only";
                await BarcodeTooltip.OpenAsync();
                await BarcodeTooltip.CloseAsync();
                return true;
            }

            return false;
        }
        catch (Exception ex)
        {
            await Error.ProcessError(ex, _languageHelper.IsRTL);
            // Returning true on failure makes the caller treat the barcode as invalid rather than
            // accepted.
            return true;
        }
    }


    /// <summary>
    /// Reuses the barcode tooltip to show any message the caller supplies.
    /// </summary>
    public async Task OpenTooltip(string Msg)
    {
        TooltipContent = Msg;
        await BarcodeTooltip.OpenAsync();
        await BarcodeTooltip.CloseAsync();
    }



    #endregion
}
