/*
 * Blazor dialog component that adds a claim to a screen. OpenDialog copies ScreenCode and ScreenId
 * into screenClaimDto, loads the claim types and shows the dialog. Text typed into the type combo
 * box is kept in Custom, and AddItem turns it into a new claim type whose saved Id becomes TypeId.
 * AddProRef saves the claim with TypeId, reloads all screens, passes them to the parent through
 * the callback and hides the dialog.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Domain.Entities;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;

namespace EldeLin.Blazor.Shared.Components
{
    [Authorize]
    [Route("/AddNewClaim")]
    public partial class AddNewClaim : ComponentBase
    {
        public string ScreenCode { get; set; } = "";
        public bool IsVisible { get; set; }
        private bool ShowAddButtom { get; set; }
        public int DictionaryId { get; set; }
        public byte TypeId { get; set; } = 1;
        public List<ScreenViewModel> screens { get; set; } = new List<ScreenViewModel>();
        private string Custom { get; set; }
        public int ScreenId { get; set; }
        public ScreenClaimDto screenClaimDto { get; set; } = new ScreenClaimDto();
        public List<ScreenClaimTypeViewModel> ScreenTypes { get; set; } = new List<ScreenClaimTypeViewModel>();

        [Parameter]
        public EventCallback<IEnumerable<ScreenViewModel>> ScreenViewModelParameter { get; set; }
        [Inject]
        public IDictionaryService DictionaryService { get; set; }

        private SfComboBox<byte, ScreenClaimTypeViewModel> ComboObj;
        public async Task OpenDialog()
        {
            // ScreenCode and ScreenId must be set before OpenDialog is called, because they are
            // copied into the DTO only here.
            screenClaimDto.ScreenCode = ScreenCode;
            screenClaimDto.ScreenId = ScreenId;
            ScreenTypes = (await DictionaryService.GetScreenClaimTypes()).ToList();
            IsVisible = true;
            // OpenDialog is public and can be called from outside the component's own event
            // handlers, so a rerender is requested explicitly.
            StateHasChanged();
        }
        public void VisibleChanged(bool args)
        {
            IsVisible = args;
        }
        public void Discard()
        {
            IsVisible = false;
        }
        private async Task OnFiltering(FilteringEventArgs args)
        {
            // AddItem reads Custom, so the new type name is whatever text was typed last before
            // the add.
            Custom = args.Text;
            args.PreventDefaultAction = false;
            var data = new Syncfusion.Blazor.Data.Query().Where(new Syncfusion.Blazor.Data.WhereFilter { Field = "Name", Operator = "contains", value = args.Text, IgnoreCase = true });
        }

        private async Task AddItem()
        {
            // The new item goes into the combo and the list with Id 0; only TypeId gets the Id
            // returned by the service.
            ScreenClaimTypeViewModel customData = new ScreenClaimTypeViewModel { ClaimTypeName = Custom, Id = 0 };
            await ComboObj.AddItemsAsync(new List<ScreenClaimTypeViewModel> { customData });
            ScreenTypes.Add(customData);
            await ComboObj.HidePopupAsync();
            var response = await DictionaryService.AddNewScreenClaimType(customData);
            // TypeId starts at 1 and changes only here, and AddProRef sends it with the claim.
            TypeId = response.Id;
        }

        public void CheckNull()
        {
            if (screenClaimDto.ClaimName != null)
            {
                // The add button is shown once ClaimName is non-null.
                ShowAddButtom = true;
            }
        }
        public async Task AddProRef()
        {
            await DictionaryService.AddNewScreenClaim(screenClaimDto, TypeId);
            // Screens are reloaded after the save so the parent receives a list that includes the
            // new claim.
            screens = (await DictionaryService.GetAllScreens()).ToList();
            ScreenViewModelParameter.InvokeAsync(screens);
            IsVisible = false;
        }
    }
}
