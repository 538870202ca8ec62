/*
 * Backs a Blazor grid of a partner's contacts. Each time parameters are set, it reloads the
 * contact types list from the injected view service. Cancel and Save close or commit the grid's
 * current edit, and ActionBeginHandler reacts to grid save actions by sending the edited contact
 * to the service and refreshing the partner's contacts and the grid row. Exceptions from that
 * handler go to the cascaded Error component.
 */
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Newtonsoft.Json;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Spinner;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Threading.Tasks;


namespace EldeLin.Blazor.Shared.Pages
{
    public partial class PartnerContactsComp : ComponentBase
    {
        [CascadingParameter]
        public Error Error { get; set; } = new Error();

        public SfGrid<PartnerContactsView> ContactsGrid { get; set; }
        public List<ContactTypeView> ContactTypesList { get; set; }

        [Parameter]
        public EventCallback<List<PartnerContactsView>> ContactsForPartnerChanged { get; set; }
        [Parameter]
        public List<PartnerContactsView> ContactsForPartner { get; set; } = new List<PartnerContactsView>();
        [Parameter]
        public int PartnerId { get; set; }
        [Inject]
        public PartnerContactsView partnerContactsView { get; set; }
        [Inject]
        public IToastService toastService { get; set; }
        [Inject]
        public LanguageHelper _languageHelper { get; set; }
        [Parameter]
        public Dictionary<string, string> CDictionary { get; set; } = new Dictionary<string, string>();
        protected override async Task OnParametersSetAsync()
        {
            // This runs on every parameter set, so the contact types are fetched again whenever
            // the parent re-renders this component.
            ContactTypesList = (await partnerContactsView.GetAllContacts()).ToList();
        }
        public async Task Cancel()
        {
            await this.ContactsGrid.CloseEditAsync();
        }
        public async Task Save()
        {

            await this.ContactsGrid.EndEditAsync();
        }
        public async void ActionBeginHandler(ActionEventArgs<PartnerContactsView> Args)
        {
            try
            {
                // Only saves of an existing row (Id above zero) for a known partner reach the
                // service. New rows with Id 0, or a PartnerId of 0, pass through with no call and
                // no toast.
                if (Args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save) && PartnerId > 0 && Args.Data.Id > 0)
                {
                    var CarInsertview = await partnerContactsView.EditContact(Args.Data.Id, Args.Data);
                    ContactsForPartner.Add(CarInsertview);
                    // The reloaded list from the service replaces the list that the returned
                    // contact was just added to.
                    ContactsForPartner = (await partnerContactsView.GetContactsByPartnerId(PartnerId)).ToList();
                    await this.ContactsGrid.UpdateRowAsync(Args.RowIndex, Args.Data);
                    toastService.ShowSuccess("Contact Details Saved Successfully");
                }

            }
            catch (Exception ex)
            {
                // The exception is passed along with the current right-to-left flag from the
                // language helper.
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }

        }
        [Inject] private NavigationManager NavigationManager { get; set; }
    }
}
