/*
 * Backs a page listing screens together with their claims. On initialization it loads screens,
 * screen types and modules, and sets RenderPage only if all three loads succeed. Saving a screen
 * row with an Id below 1 creates the screen and then four claims for it: View, Add, Edit and
 * Delete, with ClaimTypeId 1 to 4. Saving a row with any other Id updates the screen. Claims are
 * added through the AddNewClaim dialog, edited by cell save, or deleted by Id, and the screen list
 * is fetched again after each add or delete.
 */
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Pages
{
    public class ScreensBase : ComponentBase
    {

        [Inject] public IDictionaryService DictionaryService { get; set; }

        public List<ScreenViewModel> screens { get; set; } = new List<ScreenViewModel>();
        public ScreenViewModel AddedScreen { get; set; } = new ScreenViewModel();
        public List<ModuleViewModel> screenModules { get; set; } = new List<ModuleViewModel>();
        public List<ScreenTypeViewModel> screenTypes { get; set; } = new List<ScreenTypeViewModel>();



        public bool RenderPage { get; set; }


        protected override async Task OnInitializedAsync()
        {
            try
            {
                screens = (await DictionaryService.GetAllScreens()).ToList();
                screenTypes = (await DictionaryService.GetScreenTypes()).ToList();
                screenModules = (await DictionaryService.GetAllModules()).ToList();
                RenderPage = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        public SfGrid<ScreenViewModel> SfGrid { get; set; } = new SfGrid<ScreenViewModel>();
        public SfGrid<ScreenClaimDto> ClaismGrid { get; set; } = new SfGrid<ScreenClaimDto>();
        public async void OnInput(InputEventArgs args)
        {
            await SfGrid.SearchAsync(args.Value);
        }
        /// <summary>
        /// A null argument empties the list instead of failing.
        /// </summary>
        public void ReloadList(IEnumerable<ScreenViewModel> NewScreens)
        {
            screens = NewScreens == null ? new List<ScreenViewModel>() : NewScreens.ToList();
        }
        public AddNewClaim AddClaim { get; set; }
        /// <summary>
        /// If no component is bound to AddClaim, a new one is created. The dialog gets the screen's
        /// code and Id, and the screens are refetched afterwards so the new claim appears.
        /// </summary>
        public async Task AddClaimCall(int ScreenId, string ScreenCode)
        {
            if (AddClaim == null)
                AddClaim = new AddNewClaim();
            AddClaim.ScreenCode = ScreenCode;
            AddClaim.ScreenId = ScreenId;
            await AddClaim.OpenDialog();
            screens = (await DictionaryService.GetAllScreens()).ToList();
        }
        public async Task Delete(ScreenClaimDto Solvatro)
        {
            await DictionaryService.DeleteScreenClaim(Solvatro.Id);
            screens = (await DictionaryService.GetAllScreens()).ToList();
        }
        public async Task UpdateClaim(CellSaveArgs<ScreenClaimDto> args)
        {
            await DictionaryService.UpdateClaim(args.Data);
        }
        /// <summary>
        /// A row is saved only when ModuleCode, ScreenCode and ScreenName are set and ScreenTypeId
        /// is 1 or 2. Any other row is ignored without a message.
        /// </summary>
        public async Task BeforeBatchAddHandler(CellSaveArgs<ScreenViewModel> args)
        {
            if (args.Data.ModuleCode != null && args.Data.ScreenCode != null
                && args.Data.ScreenName != null && (args.Data.ScreenTypeId == 1 || args.Data.ScreenTypeId == 2))
            {
                // An Id below 1 marks a row that has not yet been stored.
                if (args.Data.Id < 1)
                {
                    // AddedScreen holds the last screen created here. A second save of the same
                    // unsaved row with code X finds X already in AddedScreen and creates nothing.
                    if (AddedScreen.ScreenCode != args.Data.ScreenCode)
                    {
                        args.Data.Id = 0;
                        AddedScreen = await DictionaryService.AddNewScreen(args.Data);
                        // Every claim uses the Id returned by AddNewScreen as its ScreenId, so the
                        // screen must be added before the claims.
                        var ViewClaim = new ScreenClaimDto()
                        {
                            Id = 0,
                            ScreenCode = args.Data.ScreenCode,
                            ScreenId = AddedScreen.Id,
                            ClaimName = "View " + args.Data.ScreenName,
                            ClaimType = "VIEW",
                            ClaimTypeId = 1
                        };
                        // Inside this block, this local variable hides the page's AddClaim dialog
                        // property.
                        var AddClaim = new ScreenClaimDto()
                        {
                            Id = 0,
                            ScreenCode = args.Data.ScreenCode,
                            ScreenId = AddedScreen.Id,
                            ClaimName = "Add " + args.Data.ScreenName,
                            ClaimType = "ADD",
                            ClaimTypeId = 2
                        };
                        var EditClaim = new ScreenClaimDto()
                        {
                            Id = 0,
                            ScreenCode = args.Data.ScreenCode,
                            ScreenId = AddedScreen.Id,
                            ClaimName = "Edit " + args.Data.ScreenName,
                            ClaimType = "EDIT",
                            ClaimTypeId = 3
                        };
                        var DeleteClaim = new ScreenClaimDto()
                        {
                            Id = 0,
                            ScreenCode = args.Data.ScreenCode,
                            ScreenId = AddedScreen.Id,
                            ClaimName = "Delete " + args.Data.ScreenName,
                            ClaimType = "DELETE",
                            ClaimTypeId = 4
                        };
                        // The claims are sent one after another in the order Add, Edit, View,
                        // Delete.
                        await DictionaryService.AddNewScreenClaim( AddClaim, 0);
                        await DictionaryService.AddNewScreenClaim( EditClaim, 0);
                        await DictionaryService.AddNewScreenClaim(ViewClaim, 0);
                        await DictionaryService.AddNewScreenClaim( DeleteClaim, 0);
                    }
                }
                else
                {

                    // An existing screen is sent back unchanged to be updated.
                    await DictionaryService.UpdateScreen(args.Data);
                }
            }
        }




    }
}
