/*
 * Backs a Blazor page that lists FAQ rows, each pairing a question and answer with a foreign
 * question and answer, in a Syncfusion grid, and lets the user search, add, edit and delete them.
 * OnInitializedAsync loads modules, rows and a message dictionary from injected services, then
 * sets the flags that show the page. One dialog serves both add and edit. ShowAddnewDialogeBox or
 * ShowDetails fill the shared FaqData and FaqsDictionary objects, and the change handlers update
 * them. Save or Edit then sends them to FAQsService, patches the local list, refreshes the grid
 * and shows a toast.
 */
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.CRMServices;
using EldeLin.Blazor.Shared.Services.Contracts;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.RichTextEditor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.CustomerRelationships
{

    public partial class CrmFAQs : ComponentBase
    {
        int saveInterval { get; set; } = 5000;
        /// <summary>
        /// Commands shown on the rich text editor toolbars, in this order.
        /// </summary>
        public List<ToolbarItemModel> Tools = new List<ToolbarItemModel>()
        {
            
            new ToolbarItemModel(){ Command= ToolbarCommand.Bold},
            new ToolbarItemModel(){ Command= ToolbarCommand.Italic},
            new ToolbarItemModel(){ Command= ToolbarCommand.Underline},
            new ToolbarItemModel(){ Command= ToolbarCommand.SubScript},
            new ToolbarItemModel(){ Command= ToolbarCommand.SuperScript},
            new ToolbarItemModel(){ Command= ToolbarCommand.FormatPainter},
            new ToolbarItemModel(){ Command= ToolbarCommand.OrderedList},
            new ToolbarItemModel(){ Command= ToolbarCommand.UnorderedList},
            new ToolbarItemModel(){ Command= ToolbarCommand.RemoveFormat},
            new ToolbarItemModel(){ Command= ToolbarCommand.CreateLink},
        };

        /// <summary>
        /// Local copy of the rows. Add, edit and delete patch this list after the service call
        /// instead of reloading everything from the service.
        /// </summary>
        public List<FaqsDictionaryView> FaqDictionary { get; set; } = new List<FaqsDictionaryView>();
        /// <summary>
        /// The row that was double-clicked in ShowDetails. Edit removes it from FaqDictionary so
        /// that the row returned by the service takes its place.
        /// </summary>
        public FaqsDictionaryView TempFaqDictionary { get; set; } = new FaqsDictionaryView();
        [Inject]
        public CRMAgentsService CrmAgentService { get; set; }
        [Inject]
        public FAQsService fAQsService { get; set; }

        public SfGrid<FaqsDictionaryView> SfGrid { get; set; } = new SfGrid<FaqsDictionaryView>();

        [Inject]
        public IDictionaryService dictionaryService { get; set; }
        /// <summary>
        /// Keyed by the English message text. GetValueOrDefault returns null when a key is missing,
        /// so the toast then has no text.
        /// </summary>
        public Dictionary<string, string> langDictionary { get; set; }
        [Inject]
        public IToastService toastService { get; set; }
        [Inject]
        public LanguageHelper _languageHelper { get; set; }
        public bool EditMode { get; set; }
        public bool IsRender { get; set; } = false;
        public bool AddnewDialogeBox { get; set; } = false;
        public bool ShowLoadingSpinner { get; set; } = true;
        public bool ShowDisclaimer { get; set; }
        public Syncfusion.Blazor.RichTextEditor.SfRichTextEditor RteObj;
        public Syncfusion.Blazor.RichTextEditor.SfRichTextEditor RteObjAR;
        public List<ModuleView> Modules { get; set; } = new List<ModuleView>();
        public FaqView FaqData { get; set; } = new FaqView();
        public FaqsDictionaryView FaqsDictionary { get; set; } = new FaqsDictionaryView();
        /// <summary>
        /// Columns that the grid search in OnInput matches against.
        /// </summary>
        public string[] SearchCols = new string[] { "Answer", "Question", "ForeignQuestion", "ForeignAnswer", "ModuleCode" };
        [Inject]
        public SupportTicketService supportTicketService { get; set; }
        protected override async Task OnInitializedAsync()
        {

            Modules = await fAQsService.GetAllModules();
            FaqDictionary = (await fAQsService.GetFaqDictionaries()).ToList();

            langDictionary = await dictionaryService.GetDictionary(323);
          
            // Set only after all three loads finish, so the page never renders with partly loaded
            // data.
            IsRender = true;
            ShowLoadingSpinner = false;
            ShowDisclaimer = true;

        }
        /// <summary>
        /// Passes each keystroke's value to the grid search, filtering the grid on every input
        /// event.
        /// </summary>
        public async void OnInput(InputEventArgs args)
        {
            await SfGrid.SearchAsync(args.Value);
        }
        public async Task DeleteDictionary( FaqsDictionaryView Dictionary)
        {
            // The service delete runs first, so the local row is removed only once that call
            // returns.
            await fAQsService.DeleteFaqDictionaries(Dictionary);
            FaqDictionary.Remove(Dictionary);
            // A failing grid refresh is swallowed here so that the success toast is still shown.
            // The same pattern is repeated in Save and Edit.
            try
            {
                await SfGrid.Refresh();
            }
            catch (Exception)
            {

            }
            toastService.ShowSuccess(langDictionary.GetValueOrDefault("FAQ has been Deleted Successfully"));
        }
        public async Task Save()
        {
            // Copies the main question and answer onto the foreign entry and attaches it as the
            // FAQ's only foreign item. For example, after ShowAddnewDialogeBox, ForeignFAQs goes
            // from 0 to 1 item.
            FaqsDictionary.Question = FaqData.Question;
            FaqsDictionary.Answer = FaqData.Answer;
            FaqData.ForeignFAQs.Add(FaqsDictionary);
            var add = await fAQsService.AddFaqDictionaries(FaqData);
            // The dialog closes before the returned row is added, and the grid refresh then shows
            // the new row.
            AddnewDialogeBox = false;
            FaqDictionary.Add(add);
            try
            {
                await SfGrid.Refresh();
            }
            catch (Exception)
            {

            }
            toastService.ShowSuccess(langDictionary.GetValueOrDefault("FAQ has been Added Successfully"));
        }  
        public async Task Edit()
        {
            FaqsDictionary.Question = FaqData.Question;
            FaqsDictionary.Answer = FaqData.Answer;
            // ShowDetails created ForeignFAQs as an empty list, so this makes the edited entry its
            // sole item.
            FaqData.ForeignFAQs.Add(FaqsDictionary);
            var edit = await fAQsService.EditFaqDictionaries(FaqData);
            EditMode = true;
            AddnewDialogeBox = false;
            // Removing the old instance and adding the service's result replaces the row, which
            // then sits at the end of the list.
            FaqDictionary.Remove(TempFaqDictionary);
            FaqDictionary.Add(edit);
            try
            {
                await SfGrid.Refresh();
            }
            catch (Exception)
            {

            }
            toastService.ShowSuccess(langDictionary.GetValueOrDefault("Changes have been Saved Successfully"));
        }
        public void ShowAddnewDialogeBox()
        {
            AddnewDialogeBox = true;
            // Fresh objects discard any values left from an earlier add or edit.
            FaqData = new FaqView();
            FaqData.ForeignFAQs = new List<FaqsDictionaryView>();
            FaqsDictionary = new FaqsDictionaryView();
            // Zero ids mark FaqData and FaqsDictionary as new records rather than existing ones.
            FaqData.Id = 0;
            FaqsDictionary.Id = 0;
            FaqsDictionary.FaqsId = 0;
        }
        public void AssignModuleCode(ChangeEventArgs<string, ModuleView> args)
        {
            // Requires the selected code to exist in Modules. With no match FirstOrDefault yields
            // null, and the next line throws.
            var ModuleName = Modules.Where(v => v.ModuleCode == args.Value).FirstOrDefault();
            FaqData.ModuleName = ModuleName.ModuleName;
            FaqsDictionary.ModuleCode = ModuleName.ModuleCode;
            FaqsDictionary.ModuleName = ModuleName.ModuleName;
        }
        /// <summary>
        /// Rich text editor change handler for the foreign answer. It writes straight into the
        /// shared FaqsDictionary.
        /// </summary>
        private void UpdateForeignAnswer(Syncfusion.Blazor.RichTextEditor.ChangeEventArgs args)
        {
            FaqsDictionary.ForeignAnswer = args.Value;
        }
        /// <summary>
        /// Rich text editor change handler for the main answer. Save and Edit later copy this value
        /// onto FaqsDictionary.
        /// </summary>
        private void UpdateAnswer(Syncfusion.Blazor.RichTextEditor.ChangeEventArgs args)
        {
            FaqData.Answer = args.Value;
        }
        public void HandleClose()
        {
            EditMode = false;
            AddnewDialogeBox = false;
        }
        /// <summary>
        /// Copies the row's fields into new objects, so edits in the dialog leave the grid row
        /// untouched until Edit saves. EditMode plus an open dialog selects the edit path.
        /// </summary>
        public void ShowDetails(RecordDoubleClickEventArgs<FaqsDictionaryView> args)
        {
            TempFaqDictionary = args.RowData;
            FaqData = new FaqView();
            FaqData.Id = args.RowData.FaqsId;
            FaqData.ModuleCode = args.RowData.ModuleCode;
            FaqData.ModuleName = args.RowData.ModuleName;
            FaqData.Question = args.RowData.Question;
            FaqData.Answer = args.RowData.Answer;
            FaqData.ForeignFAQs = new List<FaqsDictionaryView>();
            FaqsDictionary = new FaqsDictionaryView();
            FaqsDictionary.Id = args.RowData.Id;
            FaqsDictionary.FaqsId = args.RowData.FaqsId;
            FaqsDictionary.Lang = args.RowData.Lang;
            FaqsDictionary.ModuleCode = args.RowData.ModuleCode;
            FaqsDictionary.ModuleName = args.RowData.ModuleName;
            FaqsDictionary.Question = args.RowData.Question;
            FaqsDictionary.Answer = args.RowData.Answer;
            FaqsDictionary.ForeignQuestion = args.RowData.ForeignQuestion;
            FaqsDictionary.ForeignAnswer = args.RowData.ForeignAnswer;
            EditMode = true;
            AddnewDialogeBox = true;
        }
    }
}
