/*
 * Backs a page that edits module menu entries in a tree grid and screen dictionary entries in a
 * plain grid, all through the injected dictionary service. On initialization it loads screens,
 * menu entries, model types and modules, then attaches to each module the menu entries whose
 * ModuleCode matches its own. Before a dialog component opens, the handlers set the dialog's
 * MenuId or the page's ParentId, and most of them then reload the menu list and refresh the tree
 * grid. Moving an entry up or down swaps the Ordinal of two siblings that share a ParentId and
 * saves both. NewScreenId carries a screen picked in a cell editor into the next cell save, which
 * then clears it.
 */
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.TreeGrid;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Pages
{
    public class ModuleMenuDictionaryBase : ComponentBase
    {
        [Inject] public NavigationManager NavigationManager { get; set; }

        [Inject] public IDictionaryService DictionaryService { get; set; }


        public List<ScreenDictionaryViewModel> screenDictionaryViewModels { get; set; } = new List<ScreenDictionaryViewModel>();
        public List<bool> CanEdit { get; set; }
        public List<ModuleMenuViewModel> Modules { get; set; } = new List<ModuleMenuViewModel>();
        public List<ModuleViewModel> ParentModules { get; set; } = new List<ModuleViewModel>();
        public List<ModelTypeViewModel> modeltypes { get; set; } = new List<ModelTypeViewModel>();
        public SfTreeGrid<ModuleMenuViewModel> ModuleMenuDictionaryGrid { get; set; }

        public string[] PagerDropDown { get; set; } = new string[] { "All", "5", "10", "15", "20" };
        public string ErrorMessage { get; set; }
        public SfGrid<ScreenDictionaryViewModel> SfGrid { get; set; }
        public List<ScreenViewModel> Screens { get; set; } = new List<ScreenViewModel>();
        public string[] InitialGrouping { get; set; } = new string[] { "TypeName" };
        /// <summary>
        /// Starts true and is only cleared partway through initialization, so it stays true if
        /// loading fails before that point.
        /// </summary>
        public bool SpinnerVisible { get; set; } = true;




        protected override async Task OnInitializedAsync()
        {
            try
            {
                Screens = (await DictionaryService.GetAllScreens()).ToList();
                Modules = (await DictionaryService.GetModuleMenus()).ToList();
                modeltypes = (await DictionaryService.GetModelTypes()).ToList();
                // The spinner is hidden after menus and model types arrive but before the module
                // list is fetched.
                SpinnerVisible = false;
                ParentModules = (await DictionaryService.GetAllModules()).ToList();
                // Each module receives the entries whose ModuleCode equals its own, so an entry
                // whose code matches no module is listed under none.
                foreach (var module in ParentModules)
                    module.ModuleMenus = Modules.Where(b => b.ModuleCode == module.ModuleCode).ToList();
            }
            catch (Exception ex)
            {
                // Failures are only written to the console. Any list that had not loaded yet keeps
                // its initial empty value.
                Console.WriteLine(ex.Message);
            }
        }
        public async void OnInput(InputEventArgs args)
        {
            await SfGrid.SearchAsync(args.Value);
        }

        public AddNewModuleMenu AddModuleMenu { get; set; }
        public AddNewModuleMenuDictionary AddModuleMenuDictionary { get; set; }
        public ChangeMenuParent ChangeParent { get; set; }
        /// <summary>
        /// A value of 0 means no screen has been picked. ChangeValueForScreen sets it and SaveCell
        /// uses it and resets it.
        /// </summary>
        public int NewScreenId = 0;
        /// <summary>
        /// Set to 0 by AddParent for a top-level entry, or to the clicked entry's Id by AddChild,
        /// just before the add dialog opens.
        /// </summary>
        public int ParentId = 0;
        public int MenuId = 0;



        /// <summary>
        /// Hands the entry's Id to the dictionary dialog and lets the tree grid render again.
        /// Unlike the other dialog handlers, it reloads nothing afterwards.
        /// </summary>
        public async Task AddDictionary(ModuleMenuViewModel parent)
        {
            AddModuleMenuDictionary.MenuId = parent.Id;
            ModuleMenuDictionaryGrid.PreventRender(false);
            await AddModuleMenuDictionary.OpenDialog();

        }

        public async Task AddParent()
        {
            ParentId = 0;
            ModuleMenuDictionaryGrid.PreventRender(false);
            await AddModuleMenu.OpenDialog();
            // After the dialog call completes, the menu list is fetched again and the tree grid
            // refreshed. The per-module groups in ParentModules are not rebuilt here.
            Modules = (await DictionaryService.GetModuleMenus()).ToList();
            await ModuleMenuDictionaryGrid.Refresh();

        }

        public async Task AddChild(ModuleMenuViewModel parent)
        {
            ParentId = parent.Id;
            ModuleMenuDictionaryGrid.PreventRender(false);
            await AddModuleMenu.OpenDialog();
            Modules = (await DictionaryService.GetModuleMenus()).ToList();
            await ModuleMenuDictionaryGrid.Refresh();
        }

        /// <summary>
        /// Replaces the menu list with the given entries and regroups them under every module, the
        /// same way initialization does, before refreshing the grid.
        /// </summary>
        public async Task ReloadList(IEnumerable<ModuleMenuViewModel> modules)
        {
            Modules = modules.ToList();
            foreach (var module in ParentModules)
                module.ModuleMenus = Modules.Where(b => b.ModuleCode == module.ModuleCode).ToList();
            await ModuleMenuDictionaryGrid.RefreshAsync();
        }


        public async Task OrdinalUp(ModuleMenuViewModel parent)
        {
            ModuleMenuDictionaryGrid.PreventRender(false);
            // Looks for the sibling one place above. For an entry at Ordinal 3, the sibling at 2
            // moves to 3 and this entry to 2. An entry at 0 finds no sibling at -1, so nothing
            // changes.
            var UpperModule = Modules.FirstOrDefault(b => b.ParentId == parent.ParentId && b.Ordinal == parent.Ordinal - 1);
            if (UpperModule != null)
            {
                UpperModule.Ordinal = parent.Ordinal;
                parent.Ordinal = (byte)(parent.Ordinal.Value - 1);
                await DictionaryService.UpdateModuleMenu(parent);
                await DictionaryService.UpdateModuleMenu(UpperModule);
                Modules = (await DictionaryService.GetModuleMenus()).ToList();

                // Only the module that owns the moved entry gets its menu group rebuilt from the
                // freshly loaded list.
                ParentModules.FirstOrDefault(b => b.ModuleCode == parent.ModuleCode).ModuleMenus = Modules.Where(b => b.ModuleCode == parent.ModuleCode).ToList();
            }
        }

        public async Task OrdinalDown(ModuleMenuViewModel parent)
        {
            ModuleMenuDictionaryGrid.PreventRender(false);
            // Looks for the sibling one place below. For an entry at Ordinal 2, the sibling at 3
            // moves to 2 and this entry to 3. If there is no such sibling, nothing is saved.
            var LowerModule = Modules.FirstOrDefault(b => b.ParentId == parent.ParentId && b.Ordinal == parent.Ordinal + 1);
            if (LowerModule != null)
            {
                LowerModule.Ordinal = parent.Ordinal;
                parent.Ordinal = (byte)(parent.Ordinal.Value + 1);
                await DictionaryService.UpdateModuleMenu(parent);
                await DictionaryService.UpdateModuleMenu(LowerModule);
                Modules = (await DictionaryService.GetModuleMenus()).ToList();

                ParentModules.FirstOrDefault(b => b.ModuleCode == parent.ModuleCode).ModuleMenus = Modules.Where(b => b.ModuleCode == parent.ModuleCode).ToList();
            }
        }

        public async Task BECOMEAPARENT(ModuleMenuViewModel parent)
        {
            // Moves the entry up one level by finding its current parent. If the entry has no
            // parent in the list, it is already at the top and the method returns.
            var MyParent = Modules.LastOrDefault(b => b.Id == parent.ParentId);
            if (MyParent == null)
                return;
            // Takes the former parent's ParentId and places the entry right after it. A parent at
            // Ordinal 4 puts the entry at 5, and only this entry is saved.
            parent.Ordinal = (byte)(MyParent.Ordinal.Value + 1);
            parent.ParentId = MyParent.ParentId;
            await DictionaryService.UpdateModuleMenu(parent);

            // Modules are reloaded from the service and their menu entries regrouped, and
            // StateHasChanged then redraws the page.
            ParentModules = (await DictionaryService.GetAllModules()).ToList();
            foreach (var module in ParentModules)
                module.ModuleMenus = Modules.Where(b => b.ModuleCode == module.ModuleCode).ToList();

            StateHasChanged();

        }

        public async Task BECOMEACHILD(ModuleMenuViewModel parent)
        {
            // The dialog is told which entry is being re-parented. The menu list is then reloaded
            // and the grid refreshed so the entry shows under its new parent.
            ChangeParent.MenuId = parent.Id;
            await ChangeParent.OpenDialog();
            Modules = (await DictionaryService.GetModuleMenus()).ToList();
            await ModuleMenuDictionaryGrid.Refresh();
        }

        /// <summary>
        /// Shows the picked screen's name on the row at once. The screen's Id is kept in
        /// NewScreenId and only written to the row's ScreenId by SaveCell.
        /// </summary>
        public async Task ChangeValueForScreen(ScreenViewModel screen, ModuleMenuViewModel menu)
        {
            NewScreenId = screen.Id;
            menu.ScreenName = screen.ScreenName;
        }


        /// <summary>
        /// Each edited cell is saved at once. A pending screen pick is applied to ScreenId and
        /// reset to 0, so later cell saves do not reuse it. If the arguments or their data are
        /// null, nothing is saved.
        /// </summary>
        public async Task SaveCell(CellSaveArgs<ModuleMenuViewModel> args)
        {

            if (args?.Data != null)
            {
                if (NewScreenId != 0)
                {
                    args.Data.ScreenId = NewScreenId;
                    NewScreenId = 0;
                }
                await DictionaryService.UpdateModuleMenu(args.Data);
            }
        }

        /// <summary>
        /// Sends added records one by one, then deletes removed ones by Id. Changed records are
        /// read into updates but are not sent here.
        /// </summary>
        public async Task BeforeBatchSaveHandler(BeforeBatchSaveArgs<ScreenDictionaryViewModel> args)
        {
            // Get the instances modified / deleted / added

            var updates = args.BatchChanges.ChangedRecords;
            var adds = args.BatchChanges.AddedRecords;
            var deletes = args.BatchChanges.DeletedRecords;

            foreach (var add in adds)
            {                
                    await DictionaryService.AddNewScreenDictionary(add);
            }

            // Iterate through the deleted records

            foreach (var delete in deletes)
            {
                await DictionaryService.DeleteScreenDictionary(delete.Id);
            }
        }

    }
}
