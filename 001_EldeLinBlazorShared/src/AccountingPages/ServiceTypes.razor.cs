/*
 * Backs the service types page: a Syncfusion grid of service types whose add, edit and delete
 * actions are saved through the service service. On load it reads the service types and the
 * dictionary for screen 212, sets Render, and then reads the list again inside a try before hiding
 * the spinner. ActionBeginHandler chooses between add and update based on the entered name and the
 * current list. After each add or update it calls Saveservice on a ProductAccountSetupsComp
 * instance and reloads the list. ApplicationException messages are used as dictionary keys for the
 * warning toast.
 */
using Blazored.Toast.Services;
using EldeLin.Application.Shared.Custom_Exceptions;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Pages;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;

namespace EldeLin.Blazor.Shared.AccountingPages
{
    public class ServiceTypeBase:ComponentBase
    {
        [Inject] public NavigationManager                   NavigationManager   { get; set; }
        [Inject] public IServiceService                     ServiceService      { get; set; }
        [Inject] public IDictionaryService                  DictionaryService   { get; set; }
        [Inject] public IToastService                       toastService        { get; set; }
        public          SfGrid<ServiceType>                 ServiceTypeGrid     { get; set; } = new SfGrid<ServiceType>();
        public          Dictionary<string, string>          OPDictionary        { get; set; } = new Dictionary<string, string>();
        public          bool                                Render              { get; set; }
        public          List<ServiceType>                   ServiceTypes        { get; set; } = new List<ServiceType>();
        /// <summary>
        /// Created with new here rather than injected; its Saveservice runs after every successful
        /// add or update.
        /// </summary>
        public          ProductAccountSetupsComp            productAccount      { get; set; } = new ProductAccountSetupsComp();
        public          Dictionary<string, string>          Perms               { get; set; } = new Dictionary<string, string>();
        public          int                                 screenid            { get;       set; } = 212;
        public          bool                                SpinnerVisible      { get;      set; } = true;


        protected override async Task OnInitializedAsync()
        {
            // These first loads are outside the try, so a failure here escapes OnInitializedAsync
            // and Render stays false.
            ServiceTypes = (await ServiceService.GetAllServiceTypess()).ToList();
            OPDictionary = await DictionaryService.GetDictionary(212);
            Render       = true;
            try
            {
                // On failure the message goes only to the console and SpinnerVisible stays true.
                ServiceTypes = (await ServiceService.GetAllServiceTypess()).ToList();
                SpinnerVisible = false;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// async void with no catch; each input value is passed to the grid search.
        /// </summary>
        public async void OnInput(InputEventArgs args)
        {
            await ServiceTypeGrid.SearchAsync(args.Value);
        }
        public async void ActionBeginHandler(ActionEventArgs<ServiceType> Args)
        {
            try
            {
                if (Args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save))
                {
                    // The name check passes only when no existing service type has the same
                    // name, so an empty list allows the add branch to run.
                    if (Args.Action=="Add"&&!string.IsNullOrEmpty(Args.Data.ServiceTypeName)&&!ServiceTypes.Any(t=>t.ServiceTypeName==Args.Data.ServiceTypeName))
                    {
                        if (Args.Data.ServiceTypeName == null || Args.Data.ServiceTypeName == "")
                        {
                            Args.Cancel = true;
                            throw new ApplicationException("Please set the service name");
                        }
                        await ServiceService.AddServiceType(Args.Data);
                        await productAccount.Saveservice();
                        ServiceTypes = (await ServiceService.GetAllServiceTypess()).ToList();
                        await ServiceTypeGrid.AddRecordAsync();
                        Args.Cancel = false;
                        await ServiceTypeGrid.Refresh();
                        toastService.ShowSuccess(OPDictionary["Services saved successfully"]);
                    }
                    else if (!string.IsNullOrEmpty(Args.Data.ServiceTypeName) && ServiceTypes.Any(t=>t.ServiceTypeName != Args.Data.ServiceTypeName))
                    {
                        await ServiceService.UpdateServiceType(Args.Data);
                        await productAccount.Saveservice();
                        ServiceTypes = (await ServiceService.GetAllServiceTypess()).ToList();
                        await ServiceTypeGrid.UpdateRowAsync(Args.RowIndex, Args.Data);
                        Args.Cancel = false;
                        toastService.ShowSuccess(OPDictionary["Services saved successfully"]);
                    }

                }
                // Deletes at once, with no confirmation, and Cancel is not set, so the grid also
                // removes the row itself.
                if (Args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Delete))
                {
                    await ServiceService.DeleteServiceType(Args.Data.Id);
                    ServiceTypes = (await ServiceService.GetAllServiceTypess()).ToList();
                }
            }
            catch (ApplicationException ex)
            {
                // If the message is not a dictionary key, GetValueOrDefault returns null and the
                // toast has no text.
                toastService.ShowWarning(OPDictionary.GetValueOrDefault(ex.Message));
            }
            catch (ValidationException)
            {
                Args.Cancel = true;
            }
        }

    }
}
