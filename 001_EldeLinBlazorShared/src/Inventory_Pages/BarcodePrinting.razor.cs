/*
 * Loads the barcode rows for a reference number into a Syncfusion grid, lets the user adjust each
 * row's unit and price group, and sends the rows to a printer. On initialization the page fetches
 * the printer list, the default printer and a translation dictionary. RetriveBarcodes replaces the
 * grid's backing list from the pricing service and then refreshes the grid. UnitSelected and
 * PriceGroupSelected change a row in place. printBarcodes builds one print request per row that
 * has a barcode, sends them all to Printer in one call, and shows the returned status as a toast.
 */
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Inventory_Pages.Products;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products.Pricing;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Setup;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using System.Linq.Expressions;

namespace EldeLin.Blazor.Shared.Inventory_Pages
{
    [Authorize]
    [Layout(typeof(InventoryLayout))]
    [Route("/BarcodePrinting")]
    public partial class BarcodePrinting
    {
        [Inject]
        public LanguageHelper _languageHelper { get; set; } = new LanguageHelper();
        [CascadingParameter] public Error Error { get; set; } = new Error();
        [Inject] public IPricingService PricingService { get; set; }
        /// <summary>
        /// The injected view model is used as a data source: OnInitializedAsync calls it to fetch
        /// every printer and the default one.
        /// </summary>
        [Inject] public LocationPrinterViewModel PrinterDto { get; set; }
        [Inject] public IDictionaryService Dictionary { get; set; }
        public Dictionary<string, string> PDictionary { get; set; } = new Dictionary<string, string>();
        [Inject] public IToastService ToastService { get; set; }

        [Inject] public SharedAuthService SharedAuthService { get; set; }
        [CascadingParameter] public string ApiAddress { get; set; }
        /// <summary>
        /// Returns null for any key missing from PDictionary, including every key before the
        /// dictionary has loaded.
        /// </summary>
        public string TranslateTxt(string Txt) => PDictionary.GetValueOrDefault(Txt);

        public string RefNum { get; set; } = string.Empty;

        public string PrinterIP { get; set; } = " ";
        public List<LocationPrinterViewModel> Printers = new List<LocationPrinterViewModel>();
        public LocationPrinterViewModel Printer { get; set; } = new LocationPrinterViewModel();

        public List<BarcodeprintingDto> barcodes { get; set; } = new List<BarcodeprintingDto>();

        public SfGrid<BarcodeprintingDto> BarcodesGrid { get; set; } = new SfGrid<BarcodeprintingDto>();
        /// <summary>
        /// Set true only after the printers and the dictionary have loaded without an exception; it
        /// stays false if any earlier step throws.
        /// </summary>
        public bool dic { get; set; }
        protected override async Task OnInitializedAsync()
        {
            try
            {
                // The steps run in order, so if this call throws, the default printer and the
                // dictionary are never loaded and the exception goes to the cascading Error
                // component.
                Printers = (await PrinterDto.GetAll(0)).ToList();
                Printer = await PrinterDto.GetDefaultPrinter();

                PDictionary = await Dictionary.GetDictionary(82);
                dic = true;
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex,_languageHelper.IsRTL);
            }
        }

        public async Task RetriveBarcodes()
        {
            try
            {
                // A null, empty or whitespace-only reference clears the rows without calling the
                // service.
                if (RefNum == null || RefNum.Trim().Length == 0)
                {
                    barcodes.Clear();
                }
                else
                {
                    var barcodeList = (await PricingService.GetGRNBarcodes(RefNum));

                    if (barcodeList == null)
                    {
                        barcodes.Clear();
                    }
                    else
                    {
                        // The list is replaced rather than merged, so any edits made to the
                        // earlier rows are lost.
                        barcodes = barcodeList.ToList();
                    }
                }

                // Runs in every branch, so the grid redraws after the list is cleared or replaced.
                await BarcodesGrid.Refresh();
            }
            catch (Exception ex)
            {
                // Failures here only raise a warning toast with the exception message, while
                // initialization and printing errors go to Error.ProcessError.
                ToastService.ShowWarning(ex.Message);
            }
        }

        /// <summary>
        /// Sets the reference number first, because RetriveBarcodes reads RefNum to decide what to
        /// load.
        /// </summary>
        public async Task ReRetrieveData(string refNumber)
        {
            RefNum = refNumber;
            await RetriveBarcodes();
        }

        public void UnitSelected(SelectEventArgs<BarcodePrintUnits> args, BarcodeprintingDto printDetails)
        {
            printDetails.StockQuantity = args.ItemData.Stock;
            // Rounds the stock up to whole labels: a stock of 2.3 gives 3 labels and a stock of 4
            // gives 4; Convert.ToInt32 throws if the rounded value exceeds the int range.
            printDetails.labels = Convert.ToInt32(Math.Ceiling(args.ItemData.Stock));
            printDetails.UOMCode = args.ItemData.UOMCode;
            printDetails.ProductUnitId = args.ItemData.Id;
            // Clears the price, so the row prints with an empty price until a price group is
            // picked again.
            printDetails.Price = null;
            // Takes the unit's first barcode, or an empty string when there is none; printBarcodes
            // skips rows with an empty barcode.
            printDetails.Barcode = args.ItemData.ProductBarcodes?.FirstOrDefault()?.Barcode ?? string.Empty;
        }

        public void PriceGroupSelected(SelectEventArgs<RetailDto> args, BarcodeprintingDto printDetails)
        {
            printDetails.Price = args.ItemData.Retail; ;
        }

        /// <summary>
        /// On a grid delete request, removes the row from the backing list and refreshes the grid;
        /// all other request types are ignored.
        /// </summary>
        public async void OnActionBegin(ActionEventArgs<BarcodeprintingDto> args)
        {
            try
            {
                if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Delete))
                {
                    barcodes.Remove(args.Data);
                    await BarcodesGrid.Refresh();
                }
            }
            catch
            {
                throw;
            }
        }

        public async Task printBarcodes()
        {
            try
            {
                List<PrintRequestVM> requestVMs = new List<PrintRequestVM>();

                foreach (var barcode in barcodes)
                {
                    // Rows without a barcode are skipped without notice, and the label count is
                    // passed on unchanged.
                    if (!string.IsNullOrEmpty(barcode.Barcode))
                    {
                        // The price text is the price followed by the company's currency name, so
                        // 12.5 with currency "USD" gives "12.5 USD", and a null price gives an
                        // empty string. The supplier code and the date are always sent empty.
                        requestVMs.Add(new PrintRequestVM
                        {
                            Labels = barcode.labels,
                            BarcodeFields = new BarcodeFields
                            {
                                BusinessName = SharedAuthService.ActiveCompany.CompanyName,
                                Barcode = barcode.Barcode,
                                ProductName = barcode.ProductName,
                                SKU = barcode.Sku,
                                ProductPrice = barcode.Price is null ? string.Empty : $"{barcode.Price} {SharedAuthService.ActiveCompany.CurrencyName}",
                                SupplierCode = "",
                                Date = "",
                            }
                        });
                    }
                }

                // Every request goes in one call to the currently selected Printer, and the call
                // is made even when the list is empty.
                BarcodePrintStatus message = await PricingService.PrintMultipleBarcodes(Printer, requestVMs);
                ShowToast(message);
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex,_languageHelper.IsRTL);
            }
        }

        /// <summary>
        /// A true status shows a success toast and any other status shows an error toast, both with
        /// the service's message.
        /// </summary>
        public void ShowToast(BarcodePrintStatus returnDto)
        {
            if (returnDto.status)
            {
                ToastService.ShowSuccess(returnDto.StatusMessage);
            }
            else
            {
                ToastService.ShowError(returnDto.StatusMessage);
            }
        }
    }
}
