/*
 * Renders a barcode preview with print controls and sends print jobs for that barcode to a printer
 * on the client machine. On first load it fetches the user's screen permissions and builds a fixed
 * English-to-Arabic text table. Each time parameters are set it rebuilds the print request from
 * Barcode and barcodeType with one label. The print button first settles on a printer, either the
 * one picked or the default. Type 1 then prints at once, while any other type opens a dialog for
 * weight, printer and label count. Print asks PricingService for ZPL and passes it to
 * JSPrintManager only when its connection status is Open, then reports the outcome in a toast.
 */
using EldeLin.Application.Shared;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.Shared;
 using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Setup;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Neodynamic.Blazor;
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using System.ComponentModel.Design;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.BarcodeGenerator;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Popups;
namespace EldeLin.Blazor.Shared.Components.ProductComponents
{
    public class BarcodePrintComponent : ComponentBase
    {

        [Inject]
        public LanguageHelper _languageHelper { get; set; } = new LanguageHelper();

        [CascadingParameter]
        public Shared.Error Error { get; set; } = new Shared.Error();
        [Inject]
        public IAuthService authService { get; set; }
        [Inject]
        public IPricingService PricingService { get; set; }
        [Inject]
        public LocationPrinterViewModel PrinterDto { get; set; }
        [Inject]
        public IToastService ToastService { get; set; }

        [Inject]
        public JSPrintManager _jSPrintManager { get; set; }
        [Inject]
        public IConfiguration _configuration { get; set; } = null!;
        [Inject] public ILocalStorageService _localstorage { get; set; } = null!;

        /// <summary>
        /// Drawn directly in the inline preview and checked for null in Print. It is also copied
        /// into PrintDetails on every parameter set.
        /// </summary>
        [Parameter] public string Barcode { get; set; } = "0000000000";
        /// <summary>
        /// A value of 1 makes the print button print straight away. Any other value opens the
        /// dialog so a weight can be entered first.
        /// </summary>
        [Parameter] public byte barcodeType { get; set; } = 1;

        /// <summary>
        /// When false, the printer-selection tooltips are not rendered, and a missing printer
        /// produces only a warning toast.
        /// </summary>
        [Parameter] public bool ShowPrintOptions { get; set; } = true;

        [Parameter] public bool IsSystemGenerated { get; set; } = false;   
         
        /// <summary>
        /// Bound to the dialog's Visible attribute. It is set true by PrintButtonClicked for types
        /// other than 1 and set back through VisibleChanged when the dialog is closed.
        /// </summary>
        public bool ScaleBarcode { get; set; } = false;
        public bool AutoConnectPrinter { get; set; } = false;

        public bool isToastShown { get; set; } = false;

        /// <summary>
        /// Permission keys for the current user. The print controls render only when the key
        /// "PRINT" is present.
        /// </summary>
        public Dictionary<string, string> Perms { get; set; } = new();
        /// <summary>
        /// The request passed to GetBarcodeZPL. It is replaced on every parameter set, so a chosen
        /// printer, weight or label count goes back to its starting state whenever the parent
        /// re-renders this component with parameters.
        /// </summary>
        private BarcodePrintVM PrintDetails { get; set; } = new();
        /// <summary>
        /// Set through the connection helper's callback. Either this flag or an Open print manager
        /// status is enough to show the print controls.
        /// </summary>
        public bool PrinterIsConnected { get; set; } = false;

        /// <summary>
        /// A single symbology shared by the inline preview and the dialog preview, so both draw the
        /// barcode the same way.
        /// </summary>
        private const Syncfusion.Blazor.BarcodeGenerator.BarcodeType LabelBarcodeType = (Syncfusion.Blazor.BarcodeGenerator.BarcodeType)13;

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // Loads permissions for the screen code "IBP". If this call throws, Perms keeps
                // its empty dictionary, so the barcode still renders but the print controls do
                // not, because "PRINT" is absent.
                Perms = await authService.GetUserScreenPerms("IBP");

                // Keys are the exact English strings passed to Translate. Any text not listed here
                // has no Arabic entry.
                PDictionary = new Dictionary<string, string>
                {
                    { "Select a Printer", "اختر الطابعة" },
                    { "Printer Dialog", "نافذة الطباعة" },
                    { "Weight", "الوزن" },
                    { "Printer", "الطابعة" },
                    { "PRINT", "طباعة" },
                    { "Number of Labels", "عدد الملصقات" },
                    { "Connect Printer", "اتصال بالطابعة" },
                    { "No Barcode Found", "لا يوجد باركود" },
                    { "System Generated", "منشأ بواسطة النظام" }
                };
            }
            catch (Exception ex)
            {
                // The error is reported rather than rethrown, so the component still renders with
                // whatever state was set before the failure.
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }

        /// <summary>
        /// Runs after initialization and again whenever the parent supplies parameters. Each run
        /// discards earlier user choices held in PrintDetails.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            try
            {
                // Printer starts null, so the next print click goes through the default-printer
                // lookup. NumOflabels starts at 1.
                PrintDetails = new()
                {
                    barcode = this.Barcode,
                    BarcodeType = this.barcodeType,
                    NumOflabels = 1,
                };
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }

        /// <summary>
        /// Settles on a target printer, then either prints or opens the weight dialog, depending on
        /// barcodeType.
        /// </summary>
        public async Task PrintButtonClicked(MouseEventArgs args)
        {
            try
            {
                // The lookup runs only while no printer is chosen, either from a combo box or from
                // an earlier default lookup.
                if (PrintDetails.Printer == null)
                {
                    var defultPrinter = await PrinterDto.GetDefaultPrinter();
                    if (defultPrinter != null)
                    {
                        // Kept in PrintDetails, so later clicks skip the lookup until the next
                        // parameter set rebuilds the request.
                        PrintDetails.Printer = defultPrinter;
                    }
                    else
                    {
                        // With no selection and no default printer, the user is warned and
                        // printing stops here.
                        ToastService.ShowWarning(Translate("Select a Printer"));

                        // Opens the printer-selection tooltip so a printer can be picked right
                        // away. That tooltip exists only when ShowPrintOptions is true.
                        if (ShowPrintOptions)
                            await PrinterTooltip.OpenAsync();
                        return;
                    }
                }
                if (barcodeType == 1)
                    await Print();
                else
                {
                    // Blazor re-renders after the event handler finishes, and the dialog's Visible
                    // attribute then picks up this flag.
                    ScaleBarcode = true;
                }
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }

        /// <summary>
        /// Fetches ZPL for the current PrintDetails and queues it on the client printer, showing a
        /// toast for success or failure.
        /// </summary>
        public async Task Print()
        {
            try
            {

                // Starts as a failure result, so a null Barcode skips the print path and still
                // ends in an error toast.
                BarcodePrintStatus returnDto = new() 
                {
                    status = false,
                    StatusMessage = Translate("No Barcode To Print") 
                };

                if (Barcode != null)
                {
                    // The service returns both the ZPL commands and the details the job should
                    // use. The printer name below is read from these returned details, not from
                    // PrintDetails.
                    var ZPL = await PricingService.GetBarcodeZPL(PrintDetails);

                    // A job can only be sent over an open print manager connection. Otherwise the
                    // user gets a not-connected error toast.
                    if (_jSPrintManager.Status == JSPMWSStatus.Open)
                    {
                        // create new ClientPrintJob
                        ClientPrintJob cpj = new ClientPrintJob();

                        // generate a unique Id
                        cpj.GenerateUniqueId();

                        InstalledPrinter installedPrinter = new InstalledPrinter();
                        // Resolves to an empty string when the returned details carry no printer
                        // or no printer name.
                        installedPrinter.PrinterName = ZPL.details.Printer == null || ZPL.details.Printer.PrinterName == null ? string.Empty : ZPL.details.Printer.PrinterName;
                        // set client printer
                        cpj.ClientPrinter = string.IsNullOrEmpty(installedPrinter.PrinterName) ? new DefaultPrinter() : installedPrinter;

                        //Label content to print
                        cpj.PrinterCommands = ZPL.zpl;

                        //Send print job to printer!
                        _jSPrintManager.SendClientPrintJob(cpj);

                        // With the default-printer fallback, PrinterName is empty, so the message
                        // reads "Added To  Print Queue".
                        returnDto = new()
                        {
                            status = true,
                            StatusMessage = "Added To " + installedPrinter.PrinterName + " Print Queue"
                        };
                    }
                    else
                    {
                        returnDto = new()
                        {
                            status = false,
                            StatusMessage = Translate("Printer Is No Connected")
                        };
                    }
                }

                // Reached on every path that does not throw, including the null-barcode case.
                ShowToast(returnDto);
            }
            catch (Exception)
            {

                // Rethrows to the caller. Both PrintButtonClicked and the dialog's print handler
                // catch the exception and report it through Error.
                throw;
            }
        }
        /// <summary>
        /// Success results produce a success toast, and every other result produces an error toast
        /// with the same message.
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

        /// <summary>
        /// Overwritten by the reference capture when the printer-selection tooltip renders.
        /// OpenAsync in PrintButtonClicked acts on that rendered instance.
        /// </summary>
        public SfTooltip PrinterTooltip { get; set; } = new SfTooltip();
        public string PrinterConnectionMsg { get; set; } = "Cannot Connect to Print Manager, Contact IT Support";

        public Dictionary<string, string> PDictionary { get; set; } = new();

        /// <summary>
        /// For a LangCode of "en" in any letter case, the text is returned unchanged. Otherwise the
        /// text is looked up in PDictionary, and a missing key yields the default value null. For
        /// example, LangCode "AR" with "Weight" returns the Arabic entry.
        /// </summary>
        public string Translate(string txt)
        {
            if (_languageHelper.LangCode.ToLower() == "en")
                return txt;
            return PDictionary.GetValueOrDefault(txt);
        }

        /// <summary>
        /// Builds the markup by hand. Sequence numbers are fixed literals that rise through the
        /// code, so the renderer can match frames between renders. Gaps in the numbering are
        /// allowed, but the numbers should stay constant.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // PrintDetails.barcode is null when the Barcode parameter is null. Perms is null only
            // if the permission service returns null. Either case renders the disabled "No Barcode
            // Found" button instead.
            if (PrintDetails.barcode != null && Perms != null)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex flex-wrap gap-1");

                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "textdir");
                // The overlay is absolutely positioned by the style block, so it sits over the
                // barcode rather than pushing it down.
                if (IsSystemGenerated)
                {
                    builder.OpenElement(4, "div");
                    builder.AddAttribute(5, "class", "overlay");
                    builder.AddContent(6, Translate("System Generated"));
                    builder.CloseElement();
                }
                // The inline preview reads the Barcode parameter directly. The dialog preview
                // reads PrintDetails.barcode instead.
                builder.OpenComponent<SfBarcodeGenerator>(7);
                builder.AddAttribute(8, "Width", "180");
                builder.AddAttribute(9, "Height", "65");
                builder.AddAttribute(10, "Type", LabelBarcodeType);
                builder.AddAttribute(11, "Value", Barcode);
                builder.CloseComponent();
                builder.CloseElement();

                // Without the "PRINT" permission, only the barcode and the hidden dialog are
                // rendered.
                if (Perms.ContainsKey("PRINT"))
                {
                    // Shows the connection helper until it reports a connection or the print
                    // manager is already open. The EventCallback re-renders this component once
                    // the flag changes.
                    if (!PrinterIsConnected && _jSPrintManager.Status != JSPMWSStatus.Open)
                    {
                        builder.OpenElement(12, "div");
                        builder.AddAttribute(13, "class", "d-flex flex-wrap p-1");
                        builder.OpenComponent<JsPrintManagerConnectionHelper>(14);
                        builder.AddAttribute(15, "PrinterIsConnected", EventCallback.Factory.Create<bool>(this, (bool connected) => { PrinterIsConnected = connected; }));
                        builder.CloseComponent();
                        builder.CloseElement();
                    }
                    else
                    {
                        builder.OpenElement(16, "div");
                        builder.AddAttribute(17, "class", "d-flex flex-wrap p-1");

                        builder.OpenElement(18, "div");
                        // Two-way bound to PrintDetails.NumOflabels, the same value the dialog's
                        // label box edits.
                        builder.OpenComponent<SfNumericTextBox<double>>(19);
                        builder.AddAttribute(20, "ShowSpinButton", false);
                        builder.AddAttribute(21, "Value", PrintDetails.NumOflabels);
                        builder.AddAttribute(22, "ValueChanged", EventCallback.Factory.Create<double>(this, (double labels) => { PrintDetails.NumOflabels = labels; }));
                        builder.AddAttribute(23, "ValueExpression", (Expression<Func<double>>)(() => PrintDetails.NumOflabels));
                        builder.CloseComponent();
                        builder.CloseElement();

                        // Both tooltips depend on ShowPrintOptions, including the print button
                        // itself.
                        if (ShowPrintOptions)
                        {
                            builder.OpenElement(24, "div");
                            // Its child content is the print button. It targets "#btn", the
                            // chevron button defined in the second tooltip.
                            builder.OpenComponent<SfTooltip>(25);
                            builder.AddAttribute(26, "ID", "PrinterConnectionTooltip");
                            builder.AddAttribute(27, "Target", "#btn");
                            builder.AddAttribute(28, "OpensOn", "Click");
                            builder.AddAttribute(29, "Position", Syncfusion.Blazor.Popups.Position.BottomCenter);
                            builder.AddAttribute(30, "ChildContent", (RenderFragment)(tooltipContent =>
                            {
                                tooltipContent.OpenComponent<SfButton>(31);
                                tooltipContent.AddAttribute(32, "IconCss", "e-icons e-print");
                                tooltipContent.AddAttribute(33, "CssClass", "e-flat e-primary");
                                // The same handler that decides between printing at once and
                                // opening the weight dialog.
                                tooltipContent.AddAttribute(34, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, PrintButtonClicked));
                                tooltipContent.CloseComponent();
                            }));
                            builder.CloseComponent();
                            builder.CloseElement();

                            builder.OpenElement(36, "div");
                            // Its child content is the chevron button with ID "btn". Clicking that
                            // button opens this tooltip's printer combo box below it.
                            builder.OpenComponent<SfTooltip>(37);
                            builder.AddAttribute(38, "ID", "Tooltip");
                            builder.AddAttribute(39, "Target", "#btn");
                            builder.AddAttribute(40, "OpensOn", "Click");
                            builder.AddAttribute(41, "Position", Syncfusion.Blazor.Popups.Position.RightCenter);
                            builder.AddAttribute(42, "ChildContent", (RenderFragment)(tooltipContent =>
                            {
                                tooltipContent.OpenComponent<SfButton>(43);
                                tooltipContent.AddAttribute(44, "ID", "btn");
                                tooltipContent.AddAttribute(45, "CssClass", "e-round e-outline");
                                tooltipContent.AddAttribute(46, "IconCss", "e-icons e-chevron-down");
                                tooltipContent.AddAttribute(47, "IsPrimary", true);
                                tooltipContent.CloseComponent();
                            }));
                            builder.AddAttribute(48, "ContentTemplate", (RenderFragment)(template =>
                            {
                                template.OpenElement(49, "div");
                                template.OpenComponent<SfComboBox<string, LocationPrinterViewModel>>(50);
                                template.AddAttribute(51, "Placeholder", Translate("Select a Printer"));
                                template.AddAttribute(52, "ChildContent", (RenderFragment)(comboContent =>
                                {
                                    comboContent.OpenComponent<SfDataManager>(53);
                                    // Printers are loaded from the relative Web API route through
                                    // the WebApi adaptor, so the path resolves against the app's
                                    // base address.
                                    comboContent.AddAttribute(54, "Adaptor", Syncfusion.Blazor.Adaptors.WebApiAdaptor);
                                    comboContent.AddAttribute(55, "Url", "api/LocationPrinter/GetAllLocationPrinters/0");
                                    comboContent.CloseComponent();

                                    comboContent.OpenComponent<ComboBoxEvents<string, LocationPrinterViewModel>>(57);
                                    // Stores the picked printer in PrintDetails, so the next print
                                    // skips the default lookup.
                                    comboContent.AddAttribute(58, "OnValueSelect", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<LocationPrinterViewModel>>(this, (Syncfusion.Blazor.DropDowns.SelectEventArgs<LocationPrinterViewModel> selected) => { PrintDetails.Printer = selected.ItemData; }));
                                    comboContent.CloseComponent();

                                    comboContent.OpenComponent<ComboBoxFieldSettings>(60);
                                    // Printers are grouped by ConnectionType, keyed by Id and
                                    // shown by PrinterName.
                                    comboContent.AddAttribute(61, "GroupBy", "ConnectionType");
                                    comboContent.AddAttribute(62, "Value", "Id");
                                    comboContent.AddAttribute(63, "Text", "PrinterName");
                                    comboContent.CloseComponent();
                                }));
                                template.CloseComponent();
                                template.CloseElement();
                            }));
                            // Reference captures must come after all attributes of the component.
                            // This capture keeps PrinterTooltip pointing at the rendered instance
                            // for OpenAsync.
                            builder.AddComponentReferenceCapture(64, tooltip => PrinterTooltip = (SfTooltip)tooltip);
                            builder.CloseComponent();
                            builder.CloseElement();
                        }

                        builder.CloseElement();
                    }
                }

                builder.CloseElement();

                // The dialog is a sibling of the controls container. It is always present in this
                // branch and shown only when ScaleBarcode is true.
                builder.OpenComponent<SfDialog>(65);
                builder.AddAttribute(66, "IsModal", true);
                builder.AddAttribute(67, "Width", "400px");
                builder.AddAttribute(68, "AllowDragging", true);
                builder.AddAttribute(69, "ShowCloseIcon", true);
                builder.AddAttribute(70, "Visible", ScaleBarcode);
                builder.AddAttribute(71, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool visible) => { ScaleBarcode = visible; }));
                builder.AddAttribute(72, "ChildContent", (RenderFragment)(dialog =>
                {
                    dialog.OpenComponent<DialogTemplates>(73);
                    dialog.AddAttribute(74, "Header", (RenderFragment)(header =>
                    {
                        header.AddContent(75, Translate("Printer Dialog"));
                    }));
                    dialog.AddAttribute(76, "Content", (RenderFragment)(content =>
                    {
                        content.OpenElement(77, "div");
                        content.AddAttribute(78, "class", "row");
                        content.OpenElement(79, "div");
                        content.AddAttribute(80, "class", "col-md");
                        content.OpenComponent<SfBarcodeGenerator>(81);
                        content.AddAttribute(82, "Width", "180");
                        content.AddAttribute(83, "Height", "100");
                        content.AddAttribute(84, "Type", LabelBarcodeType);
                        // Shows the barcode held in the print request, which is the same value
                        // that is sent to GetBarcodeZPL.
                        content.AddAttribute(85, "Value", PrintDetails.barcode);
                        content.CloseComponent();
                        content.CloseElement();
                        content.CloseElement();

                        content.OpenElement(87, "div");
                        content.AddAttribute(88, "class", "row");
                        content.OpenElement(89, "div");
                        content.AddAttribute(90, "class", "col-md");
                        content.OpenComponent<Cards.GridItem>(91);
                        content.AddAttribute(92, "Name", Translate("Weight"));
                        content.AddAttribute(93, "ChildContent", (RenderFragment)(weightItem =>
                        {
                            // Three decimals with format N3, so an entered weight of 1.5 is
                            // displayed as 1.500 and stored in PrintDetails.weight.
                            weightItem.OpenComponent<SfNumericTextBox<double>>(94);
                            weightItem.AddAttribute(95, "ShowSpinButton", false);
                            weightItem.AddAttribute(96, "Decimals", (int?)3);
                            weightItem.AddAttribute(97, "Format", "N3");
                            weightItem.AddAttribute(98, "Value", PrintDetails.weight);
                            weightItem.AddAttribute(99, "ValueChanged", EventCallback.Factory.Create<double>(this, (double weight) => { PrintDetails.weight = weight; }));
                            weightItem.AddAttribute(100, "ValueExpression", (Expression<Func<double>>)(() => PrintDetails.weight));
                            weightItem.CloseComponent();
                        }));
                        content.CloseComponent();
                        content.CloseElement();
                        content.CloseElement();

                        // Printer choice and label count sit in two half-width columns on one row.
                        content.OpenElement(102, "div");
                        content.AddAttribute(103, "class", "row");

                        content.OpenElement(104, "div");
                        content.AddAttribute(105, "class", "col-sm-6");
                        content.OpenComponent<Cards.GridItem>(106);
                        content.AddAttribute(107, "Name", Translate("Printer"));
                        content.AddAttribute(108, "ChildContent", (RenderFragment)(printerItem =>
                        {
                            // Writes to the same PrintDetails.Printer as the tooltip's combo box,
                            // so a choice made in either place is used by the next print.
                            printerItem.OpenComponent<SfComboBox<string, LocationPrinterViewModel>>(109);
                            printerItem.AddAttribute(110, "Placeholder", Translate("Select a Printer"));
                            printerItem.AddAttribute(111, "ChildContent", (RenderFragment)(comboContent =>
                            {
                                comboContent.OpenComponent<SfDataManager>(112);
                                comboContent.AddAttribute(113, "Adaptor", Syncfusion.Blazor.Adaptors.WebApiAdaptor);
                                comboContent.AddAttribute(114, "Url", "api/LocationPrinter/GetAllLocationPrinters/0");
                                comboContent.CloseComponent();

                                comboContent.OpenComponent<ComboBoxEvents<string, LocationPrinterViewModel>>(116);
                                comboContent.AddAttribute(117, "OnValueSelect", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<LocationPrinterViewModel>>(this, (Syncfusion.Blazor.DropDowns.SelectEventArgs<LocationPrinterViewModel> selected) => { PrintDetails.Printer = selected.ItemData; }));
                                comboContent.CloseComponent();

                                comboContent.OpenComponent<ComboBoxFieldSettings>(119);
                                comboContent.AddAttribute(120, "GroupBy", "ConnectionType");
                                comboContent.AddAttribute(121, "Value", "Id");
                                comboContent.AddAttribute(122, "Text", "PrinterName");
                                comboContent.CloseComponent();
                            }));
                            printerItem.CloseComponent();
                        }));
                        content.CloseComponent();
                        content.CloseElement();

                        content.OpenElement(124, "div");
                        content.AddAttribute(125, "class", "col-sm-6");
                        content.OpenComponent<Cards.GridItem>(126);
                        content.AddAttribute(127, "Name", Translate("Number of Labels"));
                        content.AddAttribute(128, "ChildContent", (RenderFragment)(labelsItem =>
                        {
                            labelsItem.OpenComponent<SfNumericTextBox<double>>(129);
                            labelsItem.AddAttribute(130, "ShowSpinButton", false);
                            labelsItem.AddAttribute(131, "Value", PrintDetails.NumOflabels);
                            labelsItem.AddAttribute(132, "ValueChanged", EventCallback.Factory.Create<double>(this, (double labels) => { PrintDetails.NumOflabels = labels; }));
                            labelsItem.AddAttribute(133, "ValueExpression", (Expression<Func<double>>)(() => PrintDetails.NumOflabels));
                            labelsItem.CloseComponent();
                        }));
                        content.CloseComponent();
                        content.CloseElement();

                        content.CloseElement();
                    }));
                    dialog.CloseComponent();

                    dialog.OpenComponent<DialogButtons>(135);
                    dialog.AddAttribute(136, "ChildContent", (RenderFragment)(buttons =>
                    {
                        buttons.OpenComponent<DialogButton>(137);
                        buttons.AddAttribute(138, "IsPrimary", true);
                        buttons.AddAttribute(139, "Content", Translate("PRINT"));
                        // Print rethrows, so this handler catches and reports the exception
                        // itself. ScaleBarcode is left unchanged, so the dialog stays open after
                        // printing.
                        buttons.AddAttribute(140, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async (MouseEventArgs e) => { try { await Print(); } catch (Exception ex) { await Error.ProcessError(ex, _languageHelper.IsRTL); } }));
                        buttons.CloseComponent();
                    }));
                    dialog.CloseComponent();
                }));
                builder.CloseComponent();
            }
            else
            {
                // Shown when there is no barcode or no permission data. The button is disabled and
                // only shows the translated message.
                builder.OpenElement(141, "div");
                builder.OpenElement(142, "button");
                builder.AddAttribute(143, "disabled");
                builder.AddContent(144, Translate("No Barcode Found"));
                builder.CloseElement();
                builder.CloseElement();
            }

            // Emitted in both branches. The .textdir rule keeps the barcode area left-to-right
            // even in right-to-left layouts, and the #Tooltip rules style the printer-selection
            // tooltip by its ID.
            builder.AddMarkupContent(145, "<style>\n\n\n    .textdir {\n        direction: ltr;\n    }\n\n    table {\n        width: 100%\n    }\n\n    td {\n        text-align: center;\n        vertical-align: central;\n    }\n\n    /* To specify font size and background color of SFNumericTextBox*/\n    .e-numeric.e-control-wrapper.e-input-group .e-input-group-icon {\n        font-size: 20px;\n    }\n\n    .button {\n        border: none;\n        transition: 0.4s;\n        opacity: 0.6;\n        background-color: transparent;\n        background-repeat: no-repeat;\n        border: none;\n    }\n\n        .button:hover {\n            opacity: 1\n        }\n\n    #Tooltip.e-tooltip-wrap.e-popup {\n        background-color: white;\n        border: 1px solid white;\n    }\n\n    #Tooltip.e-tooltip-wrap .e-arrow-tip-outer.e-tip-top {\n        border-bottom: 8px solid white;\n        border-left: 8px solid rgba(0,0,0,0);\n        border-right: 8px solid rgba(0,0,0,0);\n    }\n\n    .overlay {\n        position: absolute;\n        background-color: whitesmoke;\n        padding: 0px 2px 0px 2px;\n        font-weight: bold;\n        border-radius: 2px;\n        color: #00B04D;\n        font-size: 1.3rem;\n        box-shadow: rgba(0, 0, 0, 0.35) 0px 5px 15px;\n    }\n</style>");
        }


    }
}
