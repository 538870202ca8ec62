/*
 * Edits one printer record and its receipt lines. It either loads an existing printer by Id or
 * starts a new one with one empty line for each of line types 1 to 4. After loading, CloneData
 * keeps a snapshot. The edit methods change printer.Lines and set ChangeOccured. Save stores the
 * record and refreshes the snapshot, and ConfirmDiscard rebuilds the printer from that snapshot.
 * PrintTest saves pending changes, sends the lines grouped by type, and downloads the base64 PDF
 * it gets back.
 */
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.helper;
using Blazored.Toast.Services;
using Microsoft.JSInterop;

namespace EldeLin.Blazor.Shared.PointofSales.Components
{
    [Authorize]
    public partial class Printer
    {
        private int _Id;

        private bool _ShowDialogBox;

        [Parameter]
        public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Setting the same Id again returns here, so ChangeOccured is reset only when the
                // Id actually changes.
                if(_Id == value)
                {
                    return;
                }
                _Id = value;
                ChangeOccured = false;
            }
        }

        [Parameter]
        public bool ShowDialogBox
        {
            get { return _ShowDialogBox; }
            set
            {
                // The guard keeps ShowDialogBoxChanged from firing on every assignment. The
                // callback is started but not awaited.
                if (_ShowDialogBox == value) { return; }
                _ShowDialogBox = value;
                ShowDialogBoxChanged.InvokeAsync(value);
            }
        }

        [Parameter]
        public EventCallback<bool> ShowDialogBoxChanged { get; set; }

        [Inject]
        public PrinterService PrinterService { get; set; }

        [Inject]
        public IToastService toastService { get; set; }

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        [Inject]
        public IJSRuntime jS { get; set; }

        [Inject]
        LanguageHelper _languageHelper { get; set; }

        [Inject]
        public HttpClientHelper HttpClientHelper { get; set; }

        [Inject]
        public IDictionaryService dictionaryService { get; set; }
        public Dictionary<string, string> langDictionary { get; set; }

        public PrinterView printer { get; set; } = new PrinterView();

        public PrinterView printerCopy { get; set; } = new PrinterView();

        public List<LineView> lineCopies { get; set; } = new List<LineView>();

        public ReportPDFView pdf { get; set; } = new ReportPDFView();

        public PrinterTestView PrinterTestData { get; set; } = new PrinterTestView();

        public bool ChangeOccured { get; set; }

        /// <summary>
        /// An Id of zero or less means the form is creating a new printer.
        /// </summary>
        public bool IsEditPage => Id > 0;

        public string AlertMessage { get; set; } = "No Alert Found";

        public bool ShowAlertDialogBox { get; set; }

        public bool DuplicateRecord { get; set; }

        public bool IsRender { get; set; }

        protected override async Task OnParametersSetAsync()
        {
            // The dictionary is keyed by English phrases. Save looks up "Printer Record Has been
            // saved", so that key must exist.
            langDictionary = await dictionaryService.GetDictionary(240);
            if (IsEditPage)
            {
                printer = await PrinterService.GetPrinter(Id);

            }
            else
            {
                // Type 2 gets a starting line here, but no method below adds more type 2 lines,
                // and PrintTest does not send them.
                List<LineView> newLines = new List<LineView>
                {
                   new LineView { LineTypeId = 1, Font = "arial", LineText = "" },
                   new LineView { LineTypeId = 2, Font = "arial", LineText = "" },
                   new LineView { LineTypeId = 3, Font = "arial", LineText = "" },
                   new LineView { LineTypeId = 4, Font = "arial", LineText = "" },
                };
                printer = new PrinterView
                {
                    Lines = newLines
                };
            }
            ChangeOccured = false;

            IsRender = true;
            // The snapshot is taken after loading, so a discard returns to the loaded state.
            CloneData();
        }

        public void CloneData()
        {
            printerCopy = printer.Clone();
            // The lines are cloned into their own list, and ConfirmDiscard rebuilds printer.Lines
            // from this list.
            lineCopies = printer.Lines.Select(l => l.Clone()).ToList();
        }

        public void AddNewHeader()
        {
            // While the printer has no name, Changehappend leaves ChangeOccured false, so adding
            // lines to an unnamed new printer does not count as a change.
            Changehappend();
            printer.Lines.Add(new LineView { LineTypeId = 1, Font = "arial", LineText = "" });
        }

        public void AddNewFooter()
        {
            Changehappend();
            printer.Lines.Add(new LineView { LineTypeId = 3, Font = "arial", LineText = "" });
        }

        public void AddNewReplacementFooter()
        {
            Changehappend();
            printer.Lines.Add(new LineView { LineTypeId = 4, Font = "arial", LineText = "" });
        }

        public void RemoveLine(LineView line)
        {
            Changehappend();
            printer.Lines.Remove(line);
        }

        public void close()
        {
            DuplicateRecord = false;
            ShowAlertDialogBox = false;
        }

        public void dialogeClose()
        {
            ShowDialogBox = false;
            DuplicateRecord = false;
            ShowAlertDialogBox = false;
        }

        public async Task Save()
        {
            // With no name, Save returns without storing anything or showing a message.
            if (string.IsNullOrEmpty(printer.PrinterName))
            {
                return;
            }
            if (IsEditPage)
            {
                await PrinterService.UpdatePrinter(printer);
            }
            else
            {
                // The name is checked for duplicates only when creating; updates skip this check.
                var p=await PrinterService.GetPrinterByName(printer.PrinterName);
                if (p != null)
                {
                    DuplicateRecord = true;
                    AlertMessage = "The Printer Record Already Exists";
                    ShowAlertDialogBox = true;
                    return;
                }
                await PrinterService.AddPrinter(printer);
            }
            // The snapshot is refreshed so a later discard returns to the saved state, not the
            // loaded one.
            CloneData();

            toastService.ShowSuccess(langDictionary["Printer Record Has been saved"]);
            ChangeOccured = false;
            // This goes through the property setter, which raises ShowDialogBoxChanged for the
            // parent.
            ShowDialogBox = false;
        }

        public void Discard()
        {
            AlertMessage = "Are You Sure? You Want To Discard The Changes.";
            // DuplicateRecord is false here, which marks this alert as the discard confirmation
            // rather than the duplicate warning.
            DuplicateRecord = false;
            ShowAlertDialogBox = true;
        }

        public void ConfirmDiscard()
        {
            // The printer is rebuilt from clones so the snapshot stays unchanged and can serve
            // repeated discards.
            printer = printerCopy.Clone();
            printer.Lines = lineCopies.Select(l => l.Clone()).ToList();
            ChangeOccured = false;
            ShowAlertDialogBox = false;
            DuplicateRecord = false;
        }

        public void Changehappend()
        {
            if (string.IsNullOrEmpty(printer.PrinterName))
            {
                return;
            }
            ChangeOccured = true;
        }

        public void Changehappend(string Name)
        {
            // An empty name clears the change flag, even if lines were edited before.
            if (string.IsNullOrEmpty(Name))
            {
                printer.PrinterName = Name;
                ChangeOccured = false;
                return;
            }
            // The name is trimmed before it is stored, so " Kitchen " becomes "Kitchen".
            printer.PrinterName = Name.Trim();
            ChangeOccured = true;
        }

        public async Task PrintTest()
        {
            // Pending edits are saved first. If Save returns early because the name is empty or a
            // duplicate, the test still runs with the unsaved lines.
            if (ChangeOccured)
            {
                await Save();
            }
            PrinterTestData.HeaderLines=printer.Lines.Where(p=>p.LineTypeId==1).ToList();
            PrinterTestData.FooterLines=printer.Lines.Where(p=>p.LineTypeId==3).ToList();
            PrinterTestData.ReplacementFooterLines=printer.Lines.Where(p=>p.LineTypeId==4).ToList();
            // Id is the parameter value, and Save does not change it. A printer that was just
            // created is therefore sent with the Id it had when the page opened.
            string response=await PrinterService.PrinterTest(Id,PrinterTestData);
            // The response must be valid base64, or Convert.FromBase64String throws
            // FormatException before any file is saved.
            await FileUtil.SaveAs(jS, "PrinterTest.pdf", Convert.FromBase64String(response));
        }

        public void GoToPrinters()
        {
            // The relative URI "Printers" is resolved against the app's base address.
            NavigationManager.NavigateTo("Printers");
        }
    }
}
