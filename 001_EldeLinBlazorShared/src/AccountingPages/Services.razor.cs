/*
 * Manages services in an editable Syncfusion grid. Initialization loads the services, service
 * types and dictionary 52, whose entries supply labels and toast texts. A grid save validates the
 * row and then adds or updates through IServiceService, reloading the full list afterwards. A grid
 * delete is cancelled and routed through a confirmation modal to Confirmdelete. Caught exceptions
 * go to the cascading Error component together with the RTL flag.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Service = EldeLin.Blazor.Shared.ViewModels.Accounting.Service;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.AccountingPages
{
    public class ServicesBase : ComponentBase
    {
        [Inject]
        public IServiceService ServiceService { get; set; }
        [Inject]
        public IDictionaryService DictionaryService { get; set; }

        [Inject]
        public LanguageHelper _languageHelper { get; set; }
        [Inject]
        private SharedAuthService SharedAuthService { get; set; }
        [Inject]
        public IToastService toastService { get; set; }



        [CascadingParameter]
        public EldeLin.Blazor.Shared.Shared.Error Error { get; set; } = new();

        public string CurrentLang { get; set; } = string.Empty;

        public List<ServiceType> ServiceTypes { get; set; } = new();

        public Dictionary<string, string> OPDictionary { get; set; } = new();

        public List<Service> ServicesDto { get; set; } = new();

        public Service DataToDelete { get; set; } = new();

        public bool Render { get; set; }

        public bool SpinnerVisible { get; set; } = true;

        public string SaveButtonText { get; set; } = string.Empty;

        public SfGrid<Service> ServiceGrid { get; set; }
        public DeleteConfirmModal DeleteConfirmation { get; set; } = new();



        protected override async Task OnInitializedAsync()
        {
            try
            {

                // ActiveCompany is read synchronously, and its language code is stored lowercased.
                CurrentLang = SharedAuthService.ActiveCompany.LanguageCode.ToLower();
                ServicesDto = (await ServiceService.GetAllServices()).ToList();
                ServiceTypes = (await ServiceService.GetAllServiceTypess()).ToList();
                // The calls run one after another, so a failure stops the later loads and leaves
                // the spinner visible and Render false.
                OPDictionary = await DictionaryService.GetDictionary(52);

                SpinnerVisible = false;
                Render = true;
            }
            catch (Exception e)
            {

                await Error.ProcessError(e, _languageHelper.IsRTL);
            }
        }

        public async Task Cancel()
        {
            await ServiceGrid.CloseEditAsync();
        }

        /// <summary>
        /// Id 0 or null marks a new row. As a side effect, SaveButtonText is set so the save button
        /// label matches the dialog header. The dictionary indexer throws if a key is missing.
        /// </summary>
        public string GetHeaderText(Service serv)
        {
            if (serv.Id == 0 || serv.Id == null)
            {
                SaveButtonText = OPDictionary["Add"];
                return OPDictionary["Add New Service"];
            }

            SaveButtonText = OPDictionary["Update"];
            return OPDictionary["Edit"] + " " + serv.Name;
        }


        public async Task Save()
        {
            await ServiceGrid.EndEditAsync();
        }


        /// <summary>
        /// As async void, the grid search is not awaited by the input event that triggers it.
        /// </summary>
        public async void OnInput(Syncfusion.Blazor.Inputs.InputEventArgs args)
        {
            await ServiceGrid.SearchAsync(args.Value);
        }

        /// <summary>
        /// Args.Cancel is set before any await in both the validation and delete paths, so the grid
        /// sees it while the handler is still running synchronously.
        /// </summary>
        public async void ActionBeginHandler(ActionEventArgs<Service> Args)
        {
            try
            {

                if (Args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save))
                {


                    // A missing name or type cancels the grid save and shows a dictionary message.
                    if (string.IsNullOrEmpty(Args.Data.Name) || Args.Data.ServiceTypeId == null)
                    {
                        toastService.ShowInfo(OPDictionary.GetValueOrDefault("Name and Type Cannot be Empty"));
                        Args.Cancel = true;
                        return;
                    }

                    // Negative prices are stored as their absolute value, for example -25 becomes
                    // 25.
                    if(Args.Data.Price < 0)
                        Args.Data.Price = Math.Abs(Args.Data.Price);

                    if (Args.Action == "Add")
                    {
                        Args.Data.Id = 0;
                        await ServiceService.AddService(Args.Data);
                        // The list is reloaded from the service, so the new row shows with its
                        // stored data rather than the grid's copy.
                        ServicesDto = (await ServiceService.GetAllServices()).ToList();
                        await ServiceGrid.AddRecordAsync();


                        toastService.ShowSuccess(OPDictionary.GetValueOrDefault("added successfully"));


                        return;
                    }

                    // Any save that is not an add is treated as an update of the row at
                    // Args.RowIndex.
                    await ServiceService.UpdateService(Args.Data);
                    ServicesDto = (await ServiceService.GetAllServices()).ToList();
                    await ServiceGrid.UpdateRowAsync(Args.RowIndex, Args.Data);
                    toastService.ShowSuccess(OPDictionary.GetValueOrDefault("Updated successfully"));
                }

                if (Args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Delete))
                {
                    // Cancelling keeps the row in the grid. Deletion only happens after the modal
                    // confirms, through Confirmdelete.
                    Args.Cancel = true;
                    DataToDelete = Args.Data;
                    DeleteConfirmation.Show();
                }
            }
            catch (Exception e)
            {

                await Error.ProcessError(e, _languageHelper.IsRTL);
            }
        }


        /// <summary>
        /// A refused confirmation does nothing here. After a delete, the reloaded list is checked:
        /// if the service is still there, the delete did not take effect and the transactions
        /// warning is shown instead of success.
        /// </summary>
        public async Task Confirmdelete(bool deletConfirmed)
        {
            try
            {
                if(deletConfirmed)
                {
                    await ServiceService.DeleteService(DataToDelete.Id.GetValueOrDefault());
                    ServicesDto = (await ServiceService.GetAllServices()).ToList();
                    DeleteConfirmation.close();
                    if (ServicesDto.Any(s => s.Id == DataToDelete.Id))
                    {
                        toastService.ShowWarning(OPDictionary.GetValueOrDefault("Cannot Delete Service because it Has Transactions"));
                        return;
                    }
                    toastService.ShowSuccess(OPDictionary.GetValueOrDefault("Service deleted successfully"));
                }                
            }
            catch (Exception e)
            {

                await Error.ProcessError(e, _languageHelper.IsRTL);
            }
        }

        /// <summary>
        /// Deletes straight away, without the modal. A null service or an Id of 0 is ignored, and a
        /// null Id passes the check and is sent as 0.
        /// </summary>
        public async Task ConfirmDeleteService(Service service)
        {
            try
            {
                if (service != null)
                {
                    if(service.Id != 0)
                    {
                        await ServiceService.DeleteService(service.Id.GetValueOrDefault());
                        ServicesDto = (await ServiceService.GetAllServices()).ToList();
                        await ServiceGrid.Refresh();
                        toastService.ShowSuccess(OPDictionary.GetValueOrDefault("Service deleted successfully"));
                    }
                }
            }
            catch (Exception e)
            {

                await Error.ProcessError(e, _languageHelper.IsRTL);
            }
        }
    }
}
