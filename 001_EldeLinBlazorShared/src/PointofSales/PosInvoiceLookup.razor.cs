/*
 * A Blazor page, requiring an authenticated user, that looks up a point-of-sale invoice by
 * barcode. On start it loads its localized message dictionary. Pressing Enter or NumpadEnter runs
 * GetA4Invoice, which checks that the barcode is exactly 16 digits and asks the lookup service
 * whether it exists. If it does, the page fetches the invoice as a Base64 string and opens the
 * SfDialog. Each failure passes a localized message to ShowErrorMessage, which raises a separate
 * message dialog until Close lowers it.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.PointofSales.Components;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.POSServices;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Popups;
using System.Text.RegularExpressions;

namespace EldeLin.Blazor.Shared.PointofSales;
[Authorize]
[Layout(typeof(PointofSalesLayout))]
[Route("/PosInvoice")]
public partial class PosInvoiceLookup
{
    [Inject]
    public NavigationManager NavigationManager { get; set; } = default!;

    [Inject]
    public PosInvoiceLookupService posInvoiceLookupService { get; set; } = default!;
    [Inject]
    public IDictionaryService dictionaryService { get; set; } = default!;

    [Inject]
    public LanguageHelper _languageHelper { get; set; } = default!;
    private SfDialog? Dialog;

    public string DialogBoxMesage { get; set; } = string.Empty;

    public bool IsLoading { get; set; } = false;
    public bool ShowDialogBox { get; set; } = false;
    public bool IsRender { get; set; } = false;
    public string Barcode { get; set; } = string.Empty;

    public string InvoiceBase64 { get; set; } = string.Empty;

    public Dictionary<string, string> langDictionary { get; set; } = new Dictionary<string, string>();


    protected override async Task OnInitializedAsync()
    {
        // The dictionary is keyed by the English message text, and GetA4Invoice uses those exact
        // strings as keys.
        langDictionary = await dictionaryService.GetDictionary((int)Languages.POS_InvoiceLookupScreen);
        // Set only after the dictionary has been awaited.
        IsRender = true;
    }
    public void Close()
    {
        ShowDialogBox = false;
    }





    public async Task Enter(KeyboardEventArgs e)
    {
        // Both the main and keypad Enter keys submit, and every other key is ignored.
        if (e.Code == "Enter" || e.Code == "NumpadEnter")
        {

            await GetA4Invoice();
             
        }
    }

    public bool IsNumeric16Digits(string input)
    {
        // For example, "1234567890123456" matches, but 15 digits or a trailing space fails. In
        // .NET, \d also accepts non-ASCII Unicode decimal digits.
        Regex regex = new Regex(@"^\d{16}$");
        return regex.IsMatch(input);
    }



    public async Task GetA4Invoice()
    {
        try
        {
            if (string.IsNullOrWhiteSpace(Barcode))
            {
                ShowErrorMessage(langDictionary["Please Enter The Barcode."]);
                return;
            }

            if (!IsNumeric16Digits(Barcode))
            {
                ShowErrorMessage(langDictionary["The Barcode is Not Valid. Please Enter a Valid One!"]);
                return;
            }
       

            IsLoading = true;
            // The barcode must pass the existence check before the invoice is fetched, so only
            // known barcodes reach GetInvoice.
            var checkbarcode = await posInvoiceLookupService.CheckBarcode(Barcode);

            if (checkbarcode)
            {
                var invoice = await posInvoiceLookupService.GetInvoice(Barcode);
                InvoiceBase64 = invoice;
                // The Dialog field is expected to be filled by the markup's component reference by
                // the time a key press reaches this line.
                await Dialog!.ShowAsync();
            }
            else
            {
                ShowErrorMessage(langDictionary["The Barcode is Not Valid. Please Enter a Valid One!"]);

            }
        }
        catch (Exception)
        {
            ShowErrorMessage(langDictionary["An error occurred while processing the barcode. Please try again."]);
        }
        finally
        {
            // This runs on every outcome, so the field is empty for the next scan and the loading
            // flag never stays on after an error.
            Barcode = string.Empty;
            IsLoading = false;
        }
    }

    private void ShowErrorMessage(string message)
    {
        DialogBoxMesage = message;
        ShowDialogBox = true;
    }

}
