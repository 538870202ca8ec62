/*
 * Backs a page that lists account types in a Syncfusion grid and saves the grid's add, edit and
 * delete actions through the account types service. On load it reads the user's permissions for
 * screen code "AAT", the account type list and the localized message dictionary for screen 67; the
 * Add and Cancel toolbar items appear only with the "ADD" permission. The grid calls
 * ActionBeginHandler before it applies a change, and a duplicate name sets Cancel so the grid
 * drops the change. Errors go to the cascading Error component together with the language's RTL
 * flag.
 */
using System.ComponentModel.DataAnnotations;
using Blazored.Toast.Services;
using EldeLin.Application.Shared.Custom_Exceptions;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using static System.Net.Mime.MediaTypeNames;

namespace EldeLin.Blazor.Shared.AccountingPages
{
    public class AccountTypesBase:ComponentBase
    {
        /// <summary>
        /// Only key presence matters here; "ADD" decides whether the toolbar is built.
        /// </summary>
        public      Dictionary<string, string> Perms { get; set; }

        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject] public IAccountTypesService AccountTypesService { get; set; }
        [Inject] public IToastService toastService { get; set; }
        [Inject] public LanguageHelper _languageHelper { get; set; }
        [Parameter] public IEnumerable<AccountTypesView> AccountTypesViewModel { get; set; }
        [CascadingParameter] public Error Error { get; set; } = new Error();
        public Dictionary<string, string> ATDictionary { get; set; }
        [Inject] public IDictionaryService DictionaryService { get; set; }
        
        public SfGrid<AccountTypesView>               AccountTypesGrid { get; set; }
        public string                                 ErrorMessage     { get; set; }
        /// <summary>
        /// Set true only after the account type list loads, before the dictionary is fetched.
        /// </summary>
        public bool                                   pdic             = false;
        public int                                    screenid         { get; set; }
        public List<string>                           ToolbarItems     { get; set; }
        [Inject] public IAuthService authService { get; set; }

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // Permissions are read first, so a failure here skips all later loading and goes
                // straight to the catch.
                Perms = await authService.GetUserScreenPerms("AAT"); ;

                screenid = 67;
                AccountTypesViewModel = (await AccountTypesService.GetAccountTypes()).ToList();
                pdic = true;
                ATDictionary = await DictionaryService.GetDictionary(screenid);
                // Without "ADD", ToolbarItems stays null rather than an empty list.
                if (Perms.ContainsKey("ADD"))
                {
                    ToolbarItems = new List<string>
                    {
                        "Add",
                        "Cancel",
                    };
                }
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex,_languageHelper.IsRTL);
            }
        }
        /// <summary>
        /// async void handler: each input event passes its current value to the grid search, and no
        /// catch surrounds it.
        /// </summary>
        public async void OnInput(InputEventArgs args)
        {
            await AccountTypesGrid.SearchAsync(args.Value);
        }
        /// <summary>
        /// async void; a failure from the service or a missing dictionary key goes to the cascading
        /// Error component.
        /// </summary>
        public async void ActionBeginHandler(ActionEventArgs<AccountTypesView> Args)
        {
          try
          {
            if (Args.RequestType == Syncfusion.Blazor.Grids.Action.Save)
            {
                if (Args.Action == "Add")
                {
                    // Either name matching is enough to reject; with an existing "Cash"/"Caisse",
                    // a new "Cash"/"Other" is refused. Two null TypeName2 values compare equal
                    // with ==, so they also count as a match.
                    if (AccountTypesViewModel.Any(c => c.TypeName == Args.Data.TypeName || c.TypeName2 == Args.Data.TypeName2))
                    {
                        // A missing key makes FirstOrDefault return a default pair whose Value is
                        // null, so the English text is shown; the indexer calls below throw
                        // KeyNotFoundException instead.
                        toastService.ShowError(ATDictionary.FirstOrDefault(r => r.Key == "Duplicated Name Or Foreign Name Not Allowed").Value ?? "Duplicated Name Or Foreign Name Not Allowed");
                        Args.Data.TypeName2 = Args.Data.TypeName = "";
                        // No await comes before this point, so Cancel is set while the grid is
                        // still waiting on the synchronous part of this async void handler.
                        Args.Cancel = true;
                        return;
                    }
                    await AccountTypesService.AddAccountType(Args.Data);
                    await AccountTypesGrid.AddRecordAsync();
                    toastService.ShowSuccess(ATDictionary["Data was added successfully"]);

                }
                else
                {
                    // The edited row's own Id is excluded, so saving it with unchanged names does
                    // not count as a duplicate.
                    if (AccountTypesViewModel.Any(c => (c.TypeName == Args.Data.TypeName || c.TypeName2 == Args.Data.TypeName2) && c.Id != Args.Data.Id ))
                    {
                        toastService.ShowError(ATDictionary.FirstOrDefault(r => r.Key == "Duplicated Name Or Foreign Name Not Allowed").Value ?? "Duplicated Name Or Foreign Name Not Allowed");
                        Args.Cancel = true;
                        return;
                    }
                    await AccountTypesService.UpdateAccountType(Args.Data);
                    // The list is reloaded after an update so later duplicate checks see the new
                    // names.
                    AccountTypesViewModel = (await AccountTypesService.GetAccountTypes()).ToList();
                    await AccountTypesGrid.UpdateRowAsync(Args.RowIndex, Args.Data);
                    toastService.ShowSuccess(ATDictionary["Data was updated successfully"]);
                }
            }
            else if (Args.RequestType == Syncfusion.Blazor.Grids.Action.Delete)
            {
                // Deletion goes to the service at once, by Id, with no confirmation step.
                await AccountTypesService.DeleteAccountType(Args.Data.Id);
                await AccountTypesGrid.Refresh();
                toastService.ShowSuccess(ATDictionary["Data was deleted successfully"]);
            }
          }
          catch (Exception ex)
          {
            await Error.ProcessError(ex, _languageHelper.IsRTL);
          }
        }
      
    }
}
