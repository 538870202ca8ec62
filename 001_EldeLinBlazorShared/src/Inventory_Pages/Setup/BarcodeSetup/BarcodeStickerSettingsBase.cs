/*
 * Backs the barcode sticker setup page for one location, covering sticker layout, the ordered list
 * of fields printed on the sticker, a label preview and the location's printers.
 * OnInitializedAsync loads the location's sticker settings first, because the field order is
 * fetched by that setting's Id. It then splits all known fields into those already placed and
 * those still available. Each add, remove or swap of a field goes through BarcodeStickerSettingsV2
 * and then reloads the order from the service, so the page shows the stored ordinals rather than
 * local guesses. Printers are edited in a Syncfusion grid whose save and delete actions are
 * checked here and sent to the printer service.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Setup;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products.Pricing;
using Syncfusion.Blazor.Grids;
using ISO3166;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Inputs;
using System.Web;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Setup.BarcodeSetup
{
    public class BarcodeStickerSettingsBase : ComponentBase
    {
        [CascadingParameter]
        public Error Error { get; set; } = new Error();

        [Parameter]
        public Dictionary<string, string> Perms { get; set; } = new Dictionary<string, string>();

        [Inject]
        public BarcodeStickerSettingsV2 StickerSettingsV2 { get; set; }
        [Inject]
        public IDictionaryService DictionaryService { get; set; }
        [Inject]
        public ILocationService LocationService { get; set; }

        [Inject]
        public IToastService ToastService { get; set; }

        [Inject]
        public LanguageHelper _languageHelper { get; set; }

        [Inject]
        public LocationPrinterViewModel PrinterService { get; set; }

        [Parameter]
        public short LocationId { get; set; }

        /// <summary>
        /// Working copy of the location's settings; the page edits it in place and
        /// SaveStickerSettings sends the whole object back.
        /// </summary>
        public BarcodeStickerSettingsV2 stickerSetting { get; set; } = new BarcodeStickerSettingsV2();

        public Dictionary<string, string> OPDictionary { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Becomes true only after every load step in OnInitializedAsync has finished without an
        /// exception.
        /// </summary>
        public bool dic { get; set; }

        /// <summary>
        /// Fields controll
        /// </summary>
        public List<BarcodeStickerFieldView> StickerFields { get; set; } = new List<BarcodeStickerFieldView>();
        /// <summary>
        /// Fields already placed on the sticker; StickerFields holds the complement, so together
        /// they cover every field returned by GetStickerFields.
        /// </summary>
        public List<BarcodeStickerFieldsOrderView> StickerFieldsOrder { get; set; } = new List<BarcodeStickerFieldsOrderView>();
        /// <summary>
        /// Taken from the count of placed fields, so new ordinals assume the stored ones run 1..n.
        /// </summary>
        public int FieldsCount { get; set; }

        /// <summary>
        /// ZPL real bar code
        /// </summary>
        public string zpl { get; set; } = string.Empty;

        public string Translate(string key)
        {
            // Used by the printer grid's validation messages; other messages index OPDictionary
            // directly.
            return DictionaryExtension.GetValueOrDefault(OPDictionary, key);
        }
        protected override async Task OnInitializedAsync()
        {
            try
            {
                stickerSetting = await StickerSettingsV2.GetBarcodeStickerSettings(LocationId);
                // The settings store these flags as "Y"/"N" strings, while the page binds to bool
                // properties.
                ShowText = stickerSetting.ShowBarcodeText == "Y" ? true : false;
                ShowTextAbove = stickerSetting.ShowBarcodeTextAbove == "Y" ? true : false;

                // Needs stickerSetting.Id, so it must run after the settings load.
                StickerFieldsOrder = (await StickerSettingsV2.GetStickerFieldsOrder(stickerSetting.Id)).ToList();

                // Keeps only fields with no entry in the order list, e.g. fields {1,2,3,4} with 2
                // and 4 placed leaves {1,3} to pick from.
                StickerFields = (await StickerSettingsV2.GetStickerFields())
                    .Where(f => StickerFieldsOrder.FirstOrDefault(o => o.BarcodeStickerFieldId == f.Id) == null)
                    .ToList();

                FieldsCount = StickerFieldsOrder.Count;

                Printers = (await PrinterService.GetAll(LocationId)).ToList();
                OPDictionary = await DictionaryService.GetDictionary(206);
                dic = true;
            }
            catch (Exception exc)
            {
                await Error.ProcessError(exc, _languageHelper.IsRTL);
            }
        }

        /// <summary>
        /// Reads ShowText instead of args, so the bound property must already hold the new value
        /// when this runs.
        /// </summary>
        public void onShowTextChange(Microsoft.AspNetCore.Components.ChangeEventArgs args)
        {
            stickerSetting.ShowBarcodeText = ShowText ? "Y" : "N";
        }

        public void onShowTextAboveChange(Microsoft.AspNetCore.Components.ChangeEventArgs args)
        {
            stickerSetting.ShowBarcodeTextAbove = ShowTextAbove ? "Y" : "N";
        }

        public bool NewFieldOrder { get; set; } = false;
        public byte NewFieldId { get; set; } = 0;
        /// <summary>
        /// If fields remain, sets a flag that opens the field picker; AddNewFieldOrder then saves
        /// the choice.
        /// </summary>
        public void AddNewField(MouseEventArgs args)
        {
            if (StickerFields.Count() == 0)
            {
                ToastService.ShowWarning(OPDictionary["No More Fields To Add"]);
                return;
            }

            NewFieldOrder = true;
        }

        /// <summary>
        /// Zero in NewFieldId means no field was picked, and the call does nothing.
        /// </summary>
        public async void AddNewFieldOrder()
        {
            try
            {
                if (NewFieldId != 0)
                {
                    // The new field goes last: with 3 placed fields, FieldsCount becomes 4 and
                    // that is the ordinal.
                    var newFieldOrder = new BarcodeStickerFieldsOrderView
                    {
                        BacodeStickerSettingId = stickerSetting.Id,
                        BarcodeStickerFieldId = NewFieldId,
                        Ordinal = (short)(++FieldsCount)
                    };

                    await StickerSettingsV2.NewStickerFieldsOrder(newFieldOrder);

                    // The order list is reloaded from the service, but the available list is
                    // trimmed locally by removing the chosen field.
                    StickerFieldsOrder = (await StickerSettingsV2.GetStickerFieldsOrder(stickerSetting.Id)).ToList();
                    StickerFields.Remove(StickerFields.First(f => f.Id == NewFieldId));

                    NewFieldOrder = false;
                    NewFieldId = 0;

                    // Called explicitly so the view redraws after the awaited service calls
                    // complete.
                    StateHasChanged();
                }
            }
            catch (Exception exc)
            {
                await Error.ProcessError(exc, _languageHelper.IsRTL);
            }
        }

        /// <summary>
        /// Takes an ordinal and, after removal, reloads both lists and resets FieldsCount from the
        /// fresh order list.
        /// </summary>
        public async void RemoveField(short fieldOrder)
        {
            try
            {
                await StickerSettingsV2.RemoveStickerFieldsOrder(fieldOrder);

                StickerFieldsOrder = (await StickerSettingsV2.GetStickerFieldsOrder(stickerSetting.Id)).ToList();
                FieldsCount = StickerFieldsOrder.Count;

                StickerFields = (await StickerSettingsV2.GetStickerFields())
                    .Where(f => StickerFieldsOrder.FirstOrDefault(o => o.BarcodeStickerFieldId == f.Id) == null)
                    .ToList();

                StateHasChanged();
            }
            catch (Exception exc)
            {
                await Error.ProcessError(exc, _languageHelper.IsRTL);
            }
        }

        /// <summary>
        /// The service swaps the two ordinals, as when an arrow moves a field up or down. The list
        /// is then reloaded to show the new order.
        /// </summary>
        public async void HandleArrowClick(short field1, short field2)
        {
            try
            {
                var switchField = new FieldOrderSwitchView
                {
                    Field1Ordinal = field1,
                    Field2Ordinal = field2,
                    BacodeStickerSettingId = stickerSetting.Id
                };

                await StickerSettingsV2.SwitchStickerFieldsOrder(switchField);

                StickerFieldsOrder = (await StickerSettingsV2.GetStickerFieldsOrder(stickerSetting.Id)).ToList();

                StateHasChanged();
            }
            catch (Exception exc)
            {
                await Error.ProcessError(exc, _languageHelper.IsRTL);
            }
        }

        public async void SaveStickerSettings()
        {
            try
            {
                await StickerSettingsV2.UpdateBarcodeStickerSetting(stickerSetting);
                ToastService.ShowSuccess(OPDictionary["Saved successfully"]);
            }
            catch (Exception exc)
            {
                await Error.ProcessError(exc, _languageHelper.IsRTL);
            }
        }

        public bool Preview { get; set; }
        public void ClosePreview()
        {
            Preview = false;
            Console.WriteLine(zpl);
        }
        /// <summary>
        /// Builds sample field values so a label can be rendered without a real product.
        /// </summary>
        public async Task PreviewBarcode()
        {
            var fields = new BarcodeFields
            {
                Date = DateTime.Now.ToShortDateString(),
                BusinessName = "Business Name",
                ProductName = "Product Name",
                ProductPrice = "0.000",
                SKU = "SKU-123",
                SupplierCode = "Product Reference",
                Barcode = "1234567890123"
            };

            var zpl_left = await StickerSettingsV2.GetFullZpl(fields, stickerSetting);
            // Makes a Labelary render URL from the density and the sticker size, converting width
            // and height from centimetres to inches. A 5 x 2.54 sticker at density 8 gives a path
            // of 8dpmm and a size of about 1.9685 by 1 inch.
            zpl = @$"http://api.labelary.com/v1/printers/{stickerSetting.PrinterDensity}dpmm/labels" +
                @$"/{stickerSetting.WidthOfSticker / 2.54m}" +
                @$"x{stickerSetting.HeightOfSticker / 2.54m}/0/";

            // The ZPL from GetFullZpl is percent-encoded and appended as the last path segment.
            zpl += Uri.EscapeDataString(zpl_left);

            Preview = true;
        }

        /// <summary>
        /// Densities are in dots per millimetre, and each name also shows the matching dpi.
        /// </summary>
        public List<PrinterDensity> PrinterDensities = new()
        {
            new PrinterDensity
            {
                Density = 6,
                DensityName = "6 dpmm (152 dpi)"
            },
            new PrinterDensity
            {
                Density = 8,
                DensityName = "8 dpmm (203 dpi)"
            },
            new PrinterDensity
            {
                Density = 12,
                DensityName = "12 dpmm (300 dpi)"
            },
            new PrinterDensity
            {
                Density = 24,
                DensityName = "24 dpmm (600 dpi)"
            }
        };
        /// <summary>
        /// Each TypeCode is the barcode type code that is stored in the settings; TypeName is the
        /// label shown for it.
        /// </summary>
        public List<ZPLBarcodeType> BarcodeTypes = new List<ZPLBarcodeType>()
        {
            new ZPLBarcodeType
            {
                TypeCode = "C",
                TypeName = "Code-128"
            },
            new ZPLBarcodeType
            {
                TypeCode = "3",
                TypeName = "Code-39"
            },
            new ZPLBarcodeType
            {
                TypeCode = "E",
                TypeName = "EAN-13"
            }
        };
        /// <summary>
        /// Rotation holds the orientation letter and Degree the matching angle shown to the user.
        /// </summary>
        public List<Orientation> Orientations = new List<Orientation>()
        {
            new Orientation
            {
                Rotation = "N",
                Degree = "0"
            },
            new Orientation
            {
                Rotation = "R",
                Degree = "90"
            },
            new Orientation
            {
                Rotation = "I",
                Degree = "180"
            },
            new Orientation
            {
                Rotation = "B",
                Degree = "270"
            }
        };

        public bool ShowText { get; set; } = false;
        public bool ShowTextAbove { get; set; } = false;

        public List<LocationPrinterViewModel> Printers = new List<LocationPrinterViewModel>();
        public SfGrid<LocationPrinterViewModel> PrintersGrid { get; set; }

        public class ConnectionTypes
        {
            public string Connection { get; set; } = string.Empty;
        }

        public List<ConnectionTypes> connectionTypes = new List<ConnectionTypes>()
        {
            new ConnectionTypes
            {
                Connection = "NETWORK"
            },
            new ConnectionTypes
            {
                Connection = "USB"
            }
        };

        public async void AddNewPrinter()
        {
            await PrintersGrid.AddRecordAsync();
        }

        public async void PrintersEventHandler(ActionEventArgs<LocationPrinterViewModel> args)
        {
            try
            {
            // Save is cancelled up front, so a row that fails validation is never committed by the
            // grid.
            if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save))
            {
                args.Cancel = true;

                if ((args.Data.PrinterName ?? string.Empty).Trim().Length == 0)
                {
                    ToastService.ShowWarning(Translate("Printer Name is Required"));
                    return;
                }

                if (args.Data.ConnectionType == "NETWORK")
                {
                    if ((args.Data.PrinterIpAdress ?? string.Empty).Trim().Length == 0)
                    {
                        ToastService.ShowWarning(Translate("Network Printers Must Have an Ip Address"));
                        return;
                    }
                }

                // Id zero marks a new row. The first printer added to a location becomes its
                // default, and the Id and CompanyId the service returns are copied back into the
                // grid row.
                if (args.Data.Id == 0)
                {
                    args.Cancel = false;

                    if (Printers.Count == 0)
                    {
                        args.Data.IsDefault = true;
                    }
                    args.Data.LocationId = LocationId;
                    var newPrinter = await PrinterService.Add(args.Data);

                    args.Data.Id = newPrinter.Id;
                    args.Data.CompanyId = newPrinter.CompanyId;

                    await PrintersGrid.Refresh();
                }
                else
                {
                    // An existing row is updated on the service, then its grid row is replaced
                    // with the edited data.
                    args.Cancel = false;
                    await PrinterService.Update(args.Data);
                    await PrintersGrid.UpdateRowAsync(args.RowIndex, args.Data);
                }
            }

            // Delete is not cancelled, so the grid removes the row itself after the service call.
            if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Delete))
            {
                await PrinterService.Delete(args.Data.Id);
            }
            }
            catch (Exception exc)
            {
                await Error.ProcessError(exc, _languageHelper.IsRTL);
            }
        }

        public string LanguageCode { get; set; } = string.Empty;
    }
}
