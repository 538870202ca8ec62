/*
 * Backs a page where screen dictionary entries, each a key with a value tied to a screen, are
 * edited in a batch-edit grid. On initialization it loads the entries, the screens, the model
 * types and a string dictionary used for warning texts, and sets dic only if every load succeeds.
 * On a batch save it cancels the grid's own save and sends additions, then deletions, then updates
 * to the service, and then reloads the list.
 */
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.Services.Contracts;

namespace EldeLin.Blazor.Shared.Pages
{
    public class ScreenDictionaryBase : ComponentBase
    {
        [Inject] public NavigationManager NavigationManager { get; set; }

        [Inject] public IDictionaryService DictionaryService { get; set; }


        [Inject] public IToastService ToastService { get; set; }


        public List<ScreenDictionaryViewModel> screenDictionaryViewModels { get; set; } = new List<ScreenDictionaryViewModel>();
        public List<ScreenViewModel> screens { get; set; } = new List<ScreenViewModel>();
        public List<ModelTypeViewModel> modeltypes { get; set; } = new List<ModelTypeViewModel>();
        /// <summary>
        /// Keyed by the phrases used in the duplicate warning, each of which must be present or the
        /// indexer throws.
        /// </summary>
        public Dictionary<string, string> MDictionary { get; set; } = new Dictionary<string, string>();
        public List<string> ToolbarAdd { get; set; } = new List<string>()
        {
            "Update" ,"Cancel" ,"ColumnChooser"
        };
        public string[] SearchCols = new string[] { "KeyValue", "KeyName", "ScreenName" };
        /// <summary>
        /// Becomes true only after all four loads have finished without an exception.
        /// </summary>
        public bool dic { get; set; } = false;


        protected override async Task OnInitializedAsync()
        {
            try
            {
                screenDictionaryViewModels = (await DictionaryService.GetScreenDictionaries()).ToList();
                screens = (await DictionaryService.GetAllScreens()).ToList();
                modeltypes = (await DictionaryService.GetModelTypes()).ToList();
                MDictionary = await DictionaryService.GetDictionary(235);
                dic = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        public SfGrid<ScreenDictionaryViewModel> SfGrid { get; set; } = new SfGrid<ScreenDictionaryViewModel>();
        public async void OnSearch(string args)
        {
            await SfGrid.SearchAsync(args);
        }

        public async Task BeforeBatchSaveHandler(BeforeBatchSaveArgs<ScreenDictionaryViewModel> args)
        {
            // Setting Cancel stops the grid from applying the batch itself, so the service calls
            // below are what persist the changes.
            args.Cancel = true;

            var updates = args.BatchChanges.ChangedRecords;
            var adds = args.BatchChanges.AddedRecords;
            var deletes = args.BatchChanges.DeletedRecords;

           
            foreach (var add in adds)
            {
                // An addition is sent only if no loaded entry has the same KeyValue and ScreenId.
                // The check uses the list as loaded before this batch, so two additions with the
                // same pair in one batch both pass.
                if (screenDictionaryViewModels.Where
                    (b => b.KeyValue == add.KeyValue && b.ScreenId == add.ScreenId).Count() == 0)
                    await DictionaryService.AddNewScreenDictionary(add);
                else
                    ToastService.ShowWarning(MDictionary["The Key Value "] + "{" + add.KeyValue + "}" + MDictionary[" is already translated in the screen "] + "{" + add.ScreenName + "}" + MDictionary[" The new translation was ignored"]);
            }


            foreach (var delete in deletes)
            {                
                await DictionaryService.DeleteScreenDictionary(delete.Id);
            }

            foreach (var update in updates)
            {                
                await DictionaryService.UpdateScreenDictionary(update);
            }
            

            // Reloading makes the next batch's duplicate check see the additions from this one.
            screenDictionaryViewModels = (await DictionaryService.GetScreenDictionaries()).ToList();
            SfGrid.EditSettings.ShowConfirmDialog = false;
        }

    }
}
