/*
 * Backs an authorized page that lists version records in a Syncfusion grid and edits them in a
 * dialog. On start it loads a string dictionary that TranslateTxt uses for labels, and only then
 * lets the page render. A row double-click or NewVersion fills EditingView and opens the dialog.
 * SaveVersion and ConfirmDelete then send EditingView to VersionService, refresh the grid and
 * close the dialog. EditingView is the state these paths share, so save and delete always act on
 * whichever view was opened last.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EldeLin.Application.Shared.Extensions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Pages.Versions;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.Components.Modals;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Shared;

namespace EldeLin.Blazor.Shared.Pages.Versions
{
    [Authorize]
    [Layout(typeof(UserMLayout))]
    [Route("/Versions")]
    public partial class Versions : ComponentBase
    {
        [Inject] private SharedAuthService SharedAuthService { get; set; }
        [Inject] public IDictionaryService Dictionary { get; set; }
        [Inject] public IToastService ToastService { get; set; }
        [Inject] public VersionService VersionService { get; set; }
        [Inject] public LanguageHelper _languageHelper { get; set; }
        public Dictionary<string, string> VDictionary { get; set; } = new();
        public SfGrid<VersionView> VersionGrid { get; set; } = new();
        public bool RenderPage { get; set; }
        public VersionView EditingView { get; set; } = new();
        public bool EditDialogOpened { get; set; } = false;

        public string TranslateTxt(string Txt)
        {
            // Gives null for a key missing from the loaded dictionary, because GetValueOrDefault
            // returns the default of string.
            return VDictionary.GetValueOrDefault(Txt);
        }

        public DeleteConfirmModal ConfirmModal { get; set; }

        protected override async Task OnInitializedAsync()
        {
            try
            {
                VDictionary = await Dictionary.GetDictionary(3374);
                // RenderPage turns true only after the dictionary arrives; if GetDictionary
                // throws, it stays false and the exception propagates.
                RenderPage = true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void OpenEditDialog(RecordDoubleClickEventArgs<VersionView> args)
        {
            // Id 0 marks a row with no stored record, so the dialog gets a blank view instead of
            // that row's data.
            if (args.RowData.Id == 0)
            {
                EditingView = new VersionView();
            }
            else
            {
                EditingView = args.RowData;
            }

            EditDialogOpened = true;
            StateHasChanged();
        }


        public void NewVersion()
        {
            // A new version starts with its Date set to the current local time.
            EditingView = new VersionView() { Date = DateTime.Now };
            EditDialogOpened = true;
            StateHasChanged();
        }

        public async Task SaveVersion()
        {
            try
            {
                // Title and Description must both be non-empty; otherwise a toast is shown and the
                // dialog stays open with nothing saved.
                if (EditingView.VersionTitle.IsNullOrEmpty() || EditingView.Description.IsNullOrEmpty())
                {
                    ToastService.ShowInfo("Title and Description are required");
                    return;
                }

                // Id 0 selects insert: a view from NewVersion goes to NewVersion, while a row with
                // Id 5 goes to UpdateVersion.
                if (EditingView.Id == 0)
                {
                    await VersionService.NewVersion(EditingView);
                }
                else
                {
                    await VersionService.UpdateVersion(EditingView);
                }

                await VersionGrid.Refresh();
                EditDialogOpened = false;
                StateHasChanged();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public async Task ConfirmDelete(bool confirmation)
        {
            if (confirmation)
            {
                // The record deleted is EditingView.Id, so this relies on the dialog having been
                // opened for that record.
                await VersionService.DeleteVersion(EditingView.Id);
                ConfirmModal.close();
                EditDialogOpened = false;
                StateHasChanged();
                await VersionGrid.Refresh();
            }
            else
            {
                ConfirmModal.close();
            }
        }

        public string GetFormat()
        {
            // Returns an empty string when the active company has no date format.
            return SharedAuthService.ActiveCompany.DateFormat ?? "";
        }

        public void Select(SelectingEventArgs args)
        {
            if (args.IsSwiped)
            {
                // Cancelling a swipe-driven selection means tabs change only by a direct
                // selection.
                args.Cancel = true;
            }
        }
    }
}
