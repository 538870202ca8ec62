/*
 * Lets the user pick a report, see its templates, and move the report's fields between two list
 * boxes so that the fields in the second box are stored as hidden fields of the selected template.
 * Initialization loads a dictionary and the report list. Choosing a report loads its templates and
 * fields. Choosing a template moves that template's stored hidden fields from ListBox1 to
 * ListBox2. Each drag between the boxes adds or deletes one hidden-field record through
 * ReportDesignerService. RestListBox must run before each new report or template is loaded, so
 * that both boxes return to the full field set and the shared tracking lists and TemplateSelected
 * start empty.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.JSInterop;
using Syncfusion.Blazor.DropDowns;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.Services.Contracts;
using ChangeEventArgs = Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, EldeLin.Blazor.Shared.ViewModels.ReportsView>;


namespace EldeLin.Blazor.Shared.Pages
{
    public class ReportDesignerBase : ComponentBase
    {
        [Inject] public IToastService ToastService { get; set; }
        [Inject] public ReportDesignerService ReportDesignerService { get; set; }
        public List<ReportsView> Reports { get; set; } = new();
        public List<ReportTemplatePrintView> ReportTemplates { get; set; } = new();
        public List<ReportFieldView> ReportFields { get; set; } = new();
        /// <summary>
        /// Field items currently shown in ListBox2; RestListBox puts exactly these back into
        /// ListBox1.
        /// </summary>
        public List<ReportFieldView> ReportFieldsHidden { get; set; } = new();
        /// <summary>
        /// Assigned the same list instance as ReportFields, so RestListBox can strip every field of
        /// the current report from ListBox2.
        /// </summary>
        public List<ReportFieldView> ReportFieldsOriginal { get; set; } = new();
        /// <summary>
        /// Stored hidden-field records of the selected template; ChangeHidden needs their own Id,
        /// not the field Id, to delete them.
        /// </summary>
        public List<ReportTemplateHiddenFieldView> ReportHiddenFields { get; set; } = new();
        public int TemplateSelected { get; set; }
        public int ReportSelected { get; set; }
        public bool Visible { get; set; }
        public bool SettingsDialog { get; set; }

        // Syncfusion ListBox Components 
        public SfListBox<string[], ReportFieldView> ListBox1 { get; set; } = new();
        public SfListBox<string[], ReportFieldView> ListBox2 { get; set; } = new();
        public SfComboBox<int?, ReportsView> ReportDropDown { get; set; } = new();

        public bool IsDisabledAddButton { get; set; } = true;
        [Inject] public IDictionaryService Dictionary { get; set; }
        /// <summary>
        /// Id of the template flagged IsDefault, or 0 when there is none.
        /// </summary>
        public int DefaultTemplate { get; set; } = 0;
        public ReportTemplatePrintView NewTemplate { get; set; } = new();
        public bool IsFactory { get; set; } = false;
        public bool SettingsTemplateIsDisabled { get; set; } = true;
        public Dictionary<string, string> PDictionary { get; set; } = new Dictionary<string, string>();

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // If either call throws, the error is only written to the console and Reports
                // stays an empty list.
                PDictionary = await Dictionary.GetDictionary(289);

                this.Reports = await ReportDesignerService.GetReports();
            }
            catch (Exception e)
            {

                Console.WriteLine("Error:" + e.Message);
            }
        }

        public void RefreshDefualtTemplete()
        {
            // With templates 4 and 7 where only 7 has IsDefault set, the result is 7; with no
            // default or no templates it is 0.
            DefaultTemplate = ReportTemplates.FirstOrDefault(x => x.IsDefault)?.Id ?? 0;
        }

        public async Task GetTemplate(ChangeEventArgs args)
        {
            // The reset runs against the previous report's lists before they are replaced, so the
            // old fields are cleared from the boxes.
            await RestListBox();
            //Get Report Fields
            if (args.Value != null && args.Value != null)
            {
                this.ReportTemplates = await ReportDesignerService.GetReportTemplates(args.Value.Value);
                this.ReportFields = await ReportDesignerService.GetReportFields(args.Value.Value);
                RefreshDefualtTemplete();
                // Shares the list reference rather than copying it, so a later RestListBox removes
                // this report's fields.
                ReportFieldsOriginal = ReportFields;
                this.IsDisabledAddButton = false;
                this.SettingsTemplateIsDisabled = false;
                ReportSelected = args.ItemData.Id;

            }
            else
            {
                ReportTemplates = new List<ReportTemplatePrintView>();
                ReportFields = new List<ReportFieldView>();
                ReportFieldsOriginal = ReportFields;
                IsDisabledAddButton = true;
                ReportSelected = 0;
            }



        }

        /// <summary>
        /// The template Id from the event becomes TemplateSelected, which Change later uses as the
        /// owner of new hidden-field records.
        /// </summary>
        public async Task GetFieldHidden(ChangeEventArgs<int, ReportTemplatePrintView> args)
        {
            await RestListBox();
            this.IsFactory = args.ItemData?.IsFactory ?? false;
            this.TemplateSelected = args.Value;

            SettingsTemplateIsDisabled = false;
            // An Id of 0 means no template, so the settings stay disabled.
            if (this.TemplateSelected == 0)
            {
                SettingsTemplateIsDisabled = true;

            }

            this.ReportHiddenFields = await ReportDesignerService.GetReportHiddenFields(args.Value);


            // Each stored record moves its matching field into ListBox2 and into
            // ReportFieldsHidden. First throws if a record names a field that is not in
            // ReportFields.
            foreach (var Field in this.ReportHiddenFields)
            {
                await ListBox2.AddItemsAsync(ReportFields.Where(x => x.Id == Field.ReportFieldId));
                ReportFieldsHidden.Add(ReportFields.First(x => x.Id == Field.ReportFieldId));
            }

            // All hidden fields leave ListBox1 in a single call once they have been collected.
            await ListBox1.RemoveItemAsync(ReportFieldsHidden);

            // Dragging is switched on only after a template's hidden fields have been laid out.
            ListBox1.AllowDragAndDrop = true;
            ListBox2.AllowDragAndDrop = true;

        }

        /// <summary>
        /// A drop whose target is "Field" returns at once. Any other drop stores only the first
        /// dragged item as hidden, and the record returned by the service is kept for its Id.
        /// </summary>
        public async Task Change(DropEventArgs<ReportFieldView> args)
        {
            if (args.TargetId == "Field")
            {
                return;
            }

            ReportTemplateHiddenFieldView Request = new ReportTemplateHiddenFieldView()
            {
                ReportTemplateId = this.TemplateSelected,
                ReportFieldId = args.Items.First().Id
            };

            ReportHiddenFields.Add(await ReportDesignerService.AddHiddenField(Request));
            ReportFieldsHidden.Add(args.Items.First());


        }

        /// <summary>
        /// A drop onto "Hidden" is ignored. Otherwise the record for the first dragged field is
        /// removed from both local lists before the service deletes it by record Id. First throws
        /// if no record matches.
        /// </summary>
        public async Task ChangeHidden(DropEventArgs<ReportFieldView> args)
        {
            if (args.TargetId == "Hidden")
            {
                return;
            }

            ReportTemplateHiddenFieldView Item = ReportHiddenFields.First(x => x.ReportFieldId == args.Items.First().Id);
            ReportHiddenFields.Remove(Item);
            ReportFieldsHidden.RemoveAll(x => x.Id == Item.ReportFieldId);
            await ReportDesignerService.RemoveHiddenField(Item.Id);
        }

        public async Task Save()
        {
            // The new template is tied to the currently selected report before it is added. The
            // templates are then reloaded so the new one appears and the default is recomputed.
            NewTemplate.ReportId = this.ReportSelected;
            await this.ReportDesignerService.AddTemplate(NewTemplate);
            ReportTemplates = await ReportDesignerService.GetReportTemplates(this.ReportSelected);
            RefreshDefualtTemplete();
            this.StateHasChanged();
            ToastService.ShowSuccess("Template was added successfully");

            Visible = false;
            // A fresh instance is assigned so that the next dialog starts blank.
            NewTemplate = new ReportTemplatePrintView();
        }

        public void Cancel()
        {
            Visible = false;
            NewTemplate = new ReportTemplatePrintView();
        }

        public async Task RestListBox()
        {
            // Hidden fields must be added back to ListBox1 before ReportFieldsHidden is replaced
            // below, or they would be lost from both boxes.
            await ListBox1.AddItemsAsync(ReportFieldsHidden);

            await ListBox2.RemoveItemAsync(ReportFieldsOriginal);

            ReportFieldsHidden = new List<ReportFieldView>();
            ReportHiddenFields = new List<ReportTemplateHiddenFieldView>();
            TemplateSelected = 0;
            IsFactory = false;
        }

        public async Task DeleteTemplate(int TemplateId)
        {
            // Templates are reloaded only when the service returns a non-null result.
            if (await ReportDesignerService.DeleteTemplate(TemplateId) != null)
            {
                ReportTemplates = await ReportDesignerService.GetReportTemplates(this.ReportSelected);
            }
        }

        public async void OnChange(Microsoft.AspNetCore.Components.ChangeEventArgs args)
        {
            // The event value is parsed as a template Id and made the default for ReportSelected.
            // The service's returned list replaces ReportTemplates, but DefaultTemplate is not
            // recomputed here.
            this.ReportTemplates = await ReportDesignerService.SetTemplateDefualt(int.Parse(args.Value?.ToString() ?? string.Empty), ReportSelected);

        }

        public async Task ReportTemplateChangeOrentation(int templateId, bool IsLandscape)
        {
            // The service returns the updated template list, which replaces the local one.
            this.ReportTemplates = await ReportDesignerService.ChangeReportTemplateOrentation(templateId, IsLandscape);

        }



    }
}
