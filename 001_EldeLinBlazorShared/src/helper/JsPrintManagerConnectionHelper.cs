/*
 * Shows a button that opens a JSPrintManager connection to the local print manager, tells the
 * parent the result through PrinterIsConnected, and opens an install-help dialog when no print
 * manager answers. OnInitializedAsync builds the license address and calls ConnectPrinter at once
 * if the local-storage flag "ConnectPrinterAutomatically" is true. ConnectPrinter registers the
 * event handlers and starts the connection. StatusChangedHandler then reacts to Open by saving the
 * flag and requesting printers, and to Closed or Blocked by clearing the flag, showing one info
 * toast and unsubscribing. The flag, the toast state and the dialog visibility are fields these
 * methods share.
 */
using System;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.Components.inputs;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;
using Neodynamic.Blazor;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.helper
{
    public class JsPrintManagerConnectionHelper : ComponentBase
    {
        [Inject]
        private NavigationManager navigationManager { get; set; } = default!;
        [Inject]
        private LanguageHelper languageHelper { get; set; } = default!;
        [Inject]
        private IToastService ToastService { get; set; } = default!;
        [Inject]
        private ILocalStorageService LocalStorage { get; set; } = default!;
        [Inject]
        private IConfiguration Configuration { get; set; } = default!;


        [Inject]
        private JSPrintManager JSPrintManager { get; set; } = default!;

        [Inject]
        private IJSRuntime JSRuntime { get; set; } = default!;
        /// <summary>
        /// Overwritten by the reference capture, which exists only in the not-connected button
        /// branch; until that renders, StartLoading and EndLoading act on this unrendered instance.
        /// </summary>
        MdButton ConnectionButton = new();
        private bool isWebAssembly = true;
        /// <summary>
        /// Despite the name, this marks only the first ConnectPrinter call; every later call resets
        /// isToastShown so a manual retry can toast again.
        /// </summary>
        private bool isFirstRender = true;
        private bool ShowDialog { get; set; } = false;
        /// <summary>
        /// Set after a failure toast. It suppresses the success toast and further failure toasts
        /// until the next ConnectPrinter call clears it.
        /// </summary>
        private bool isToastShown = false;

        public String printerConnectionMsg { get; set; } = String.Empty;
        public String ApiAddress { get; set; } = String.Empty;
        /// <summary>
        /// Copied from local storage on init; while it is true, a successful connection shows no
        /// success toast.
        /// </summary>
        private bool autoConnectPrinter = false;

        [Parameter]
        public EventCallback<bool> PrinterIsConnected { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Status is read on every render, and StatusChangedHandler calls StateHasChanged, so
            // the button switches between a disabled "connected" state and an active "connect"
            // state.
            if (JSPrintManager.Status == JSPMWSStatus.Open)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex flex-column gap-2");
                builder.OpenComponent<MdButton>(2);
                builder.AddAttribute(3, "IsDisabled", true);
                builder.AddAttribute(4, "IconClass", "fa-solid fa-desktop");
                builder.AddAttribute(5, "OnClick", EventCallback.Factory.Create(this, ConnectPrinter));
                builder.AddAttribute(6, "IsWhite", true);
                builder.AddAttribute(7, "ChildContent", (RenderFragment)(content =>
                    content.AddContent(8, languageHelper.IsRTL ? "طابعة متصلة" : "Printer Connected")));
                builder.CloseComponent();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "d-flex flex-column gap-2");
                builder.OpenComponent<MdButton>(11);
                builder.AddAttribute(12, "IconClass", "fa-solid fa-desktop");
                builder.AddAttribute(13, "OnClick", EventCallback.Factory.Create(this, ConnectPrinter));
                builder.AddAttribute(14, "ChildContent", (RenderFragment)(content =>
                    content.AddContent(15, languageHelper.IsRTL ? "توصيل الطابعة" : "Connect Printer")));
                // Only this branch keeps ConnectionButton pointing at a rendered button.
                builder.AddComponentReferenceCapture(16, reference => ConnectionButton = (MdButton)reference);
                builder.CloseComponent();
                builder.CloseElement();
            }

            builder.OpenComponent<SfDialog>(17);
            builder.AddAttribute(18, "IsModal", true);
            builder.AddAttribute(19, "Width", "500px");
            builder.AddAttribute(20, "AllowDragging", true);
            builder.AddAttribute(21, "ShowCloseIcon", true);
            // Two-way binding: VisibleChanged writes ShowDialog back when the user closes the
            // dialog. Only a Closed status in StatusChangedHandler sets it to true.
            builder.AddAttribute(22, "Visible", ShowDialog);
            builder.AddAttribute(23, "VisibleChanged", EventCallback.Factory.Create<bool>(this, visible => ShowDialog = visible));
            builder.AddAttribute(24, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(25);
                dialog.AddAttribute(26, "Header", (RenderFragment)(header =>
                {
                    header.OpenElement(27, "b");
                    header.AddContent(28, languageHelper.IsRTL ? "فشل الاتصال بالطابعة" : "Connection to Printer Failed");
                    header.CloseElement();
                }));
                dialog.AddAttribute(29, "Content", (RenderFragment)(body =>
                {
                    // The instructions are fixed English markup; only the header and the download
                    // label follow IsRTL.
                    body.AddMarkupContent(30, "<h3>Make Sure the Print Manager is Installed</h3>\n            ");
                    body.OpenElement(31, "ol");
                    body.AddMarkupContent(32, "<li><h3>Search you Apps list For <b>JsPrintManager 7.0</b></h3></li>\n                ");
                    body.OpenElement(33, "li");
                    body.OpenElement(34, "h3");
                    body.AddAttribute(35, "style", "display: flex;");
                    body.AddMarkupContent(36, "\n                        If you Can't find it &nbsp; &nbsp; &nbsp;\n\n                        ");
                    body.OpenElement(37, "a");
                    body.AddAttribute(38, "href", "PrintManager/GalneZaJsPrintManager7.exe");
                    // The download attribute makes the browser save the file from this relative
                    // path instead of navigating to it.
                    body.AddAttribute(39, "download");
                    body.AddAttribute(40, "style", "text-decoration: none; color: darkblue;");
                    body.OpenElement(41, "div");
                    body.AddAttribute(42, "class", "d-flex flex-row gap-1");
                    body.AddMarkupContent(43, "<i class=\"fa fa-download\" aria-hidden=\"true\"></i>\n                                ");
                    body.AddContent(44, languageHelper.IsRTL ? "تحميل برنامج الطابعة" : "Download Print Manager");
                    body.CloseElement();
                    body.CloseElement();
                    body.CloseElement();
                    body.CloseElement();
                    body.AddMarkupContent(45, "\n                ");
                    body.AddMarkupContent(46, "<li><h3>after downloading, please run the <b>GalneZaJsPrintManager7.exe</b> file (double-click on it)</h3></li>\n                ");
                    body.AddMarkupContent(47, "<li><h3>make sure the application is installed successfully</h3></li>\n                ");
                    body.AddMarkupContent(48, "<li><h3>try Connecting to the printer again</h3></li>");
                    body.CloseElement();
                    body.AddMarkupContent(49, "\n            \n            ");
                    body.AddMarkupContent(50, "<h3> If Printing Fails after Downloading the Print Manager, <b>please contact IT Support</b></h3>");
                }));
                dialog.CloseComponent();
            }));
            builder.CloseComponent();
        }

        protected override async Task OnInitializedAsync()
        {
            // Running in the browser means WebAssembly, which takes the configured BaseAddress;
            // otherwise the NavigationManager base URI is used.
            isWebAssembly = OperatingSystem.IsBrowser();

            var wasmApiAddress = Configuration.GetSection("ApplicationSettings").GetValue<String>("BaseAddress") ?? String.Empty;
            var serverApiAddress = navigationManager.BaseUri ?? String.Empty;
            ApiAddress = isWebAssembly ? wasmApiAddress : serverApiAddress;


            // Trailing slashes are trimmed so exactly one slash precedes the licenses segment. An
            // empty base leaves ApiAddress empty instead of producing a bare relative path.
            ApiAddress = string.IsNullOrEmpty(ApiAddress) ? string.Empty : ApiAddress.TrimEnd('/') + "/licenses/jsprintmanager";

            // The flag is written true after a successful connection and removed after a failure,
            // so auto-connect happens only after an earlier success.
            var savedValue = await LocalStorage.GetItemAsync<bool>("ConnectPrinterAutomatically");

            autoConnectPrinter = savedValue;

            if (autoConnectPrinter)
            {
                ConnectPrinter();
            }

        }

        void ConnectPrinter()
        {
            if (isFirstRender)
            {
                isFirstRender = false;
            }
            else
            {
                isToastShown = false;
            }

            // EndLoading runs as soon as Start returns, before any status change arrives.
            ConnectionButton.StartLoading();

            // When already Open, no handlers are added and Start is not called again.
            if (JSPrintManager.Status != JSPMWSStatus.Open)
            {

                // Fires after TryGetPrinters in the Open branch. A null or empty printer list
                // gives a warning toast and skips the re-render.
                JSPrintManager.OnGetPrinters += () =>
                {
                    if (JSPrintManager.Printers == null || JSPrintManager.Printers.Length == 0)
                    {

                        ToastService.ShowWarning("No Installed Printers Found");

                        return;
                    }
                    this.StateHasChanged();
                };

                JSPrintManager.OnStatusChanged += StatusChangedHandler;
                // Connects to the loopback host and passes ApiAddress as the license address.
                JSPrintManager.Start(ApiAddress, 27443, "127.0.0.1", true);
            }
            ConnectionButton.EndLoading();

        }

        async void StatusChangedHandler()
        {
            // Re-renders first so the button shows the new status before the slower awaited steps.
            this.StateHasChanged();
            var status = JSPrintManager.Status;
            if (status == JSPMWSStatus.Open)
            {
                Console.Write("connected");
                await PrinterIsConnected.InvokeAsync(true);
                // The success toast appears only for a manual connection with no failure toast
                // since the last retry.
                if (!autoConnectPrinter && !isToastShown)
                {
                    ToastService.ShowSuccess($@"The Print Manager has been successfully established and connected");
                }
                // Persisting true makes the next page load connect automatically.
                await LocalStorage.SetItemAsync<bool>("ConnectPrinterAutomatically", true);
                JSPrintManager.TryGetPrinters();
            }
            else if (status == JSPMWSStatus.Blocked || status == JSPMWSStatus.Closed)
            {
                await PrinterIsConnected.InvokeAsync(false);

                // Closed means no print manager answered, so the help dialog opens; Blocked sets
                // only the message.
                if (status == JSPMWSStatus.Closed)
                {
                    printerConnectionMsg = $@"Print Manager is not found. Contact IT Support";
                    ShowDialog = true;
                    StateHasChanged();
                }
                else
                {
                    printerConnectionMsg = $@"GalneZa is blocked by the Print Manager";
                }

                // Example: an auto-connect fails, so the toast shows and isToastShown becomes
                // true. A click then calls ConnectPrinter a second time, which resets it, so a
                // second failure toasts again.
                if (!isToastShown)
                {
                    ToastService.ShowInfo($@"{printerConnectionMsg}");
                }
                isToastShown = true;
                // Removing the flag stops auto-connect on the next load.
                await LocalStorage.RemoveItemAsync("ConnectPrinterAutomatically");

                // Detaching after failure means a retry, which reaches Start because the status is
                // not Open, attaches this handler once more.
                JSPrintManager.OnStatusChanged -= StatusChangedHandler;
            }
        }

    }
}
