/*
 * Blazor page that opens the point-of-sale shift screen, either for a shift id taken from the
 * route or for the current shift looked up through the shift service. OnInitializedAsync loads the
 * translation dictionary, the user's default location and the shop locations. It then either sets
 * IsShiftRender so the Shift component appears, or, when no shift comes back, raises a
 * confirmation dialog. StartShift and Cancel are wired to that dialog. StartShift reads ADD, which
 * is only set while the Perm child content renders, so it relies on an earlier render.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.PointofSales.Components;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.PointofSales;

/// <summary>
/// The second route has no Id segment, so Id stays 0 and initialization looks up the current shift
/// instead.
/// </summary>
[Route("/Pos/Shifts/{Id:int}")]
[Route("/Pos/Shifts/LocationShift")]
[Authorize]
[Layout(typeof(PointofSalesLayout))]
public class LocationShift : ComponentBase
{
    [Parameter]
    public int Id { get; set; }
    public ShiftView posShift { get; set; } = new();
    public UserLocationAccessView userLocationAccessView { get; set; } = new();

    [Inject]
    public PosShiftService PosShiftService { get; set; } = default!;
    [Inject]
    public NavigationManager Navigation { get; set; } = default!;
    [Inject]
    public IDictionaryService dictionaryService { get; set; } = default!;
    [Inject]
    public IUserLocationAccessService UserLocationAccessService { get; set; } = default!;
    [Inject]
    public IToastService toastService { get; set; } = default!;
    [Inject]
    public ILocationService LocationService { get; set; } = default!;

    public Dictionary<string, string>? langDictionary { get; set; }
    public List<LocationViewModel> locationDtos { get; set; } = new();
    public bool ShowSpinnerDialogBox { get; set; }
    public bool IsShiftRender { get; set; }
    public bool ShowShiftStartdialogBox { get; set; }
    public bool ShowWarning { get; set; }
    /// <summary>
    /// Overwritten on every render of the Perm child content from the permission dictionary, then
    /// read by StartShift when the dialog is confirmed.
    /// </summary>
    public bool ADD { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Perm>(0);
        builder.AddAttribute(1, "Redirect", true);
        builder.AddAttribute(2, "RedirectRoute", "/");
        builder.AddAttribute(3, "ScreenCode", "UNZIR");
        // The child content receives a dictionary keyed by permission names; only the presence of
        // the "ADD" key is checked here.
        builder.AddAttribute(4, "ChildContent", (RenderFragment<Dictionary<string, string>>)(perms => content =>
        {
            ADD = perms.ContainsKey("ADD");
            content.OpenComponent<ScreenExplantionComp>(5);
            content.AddAttribute(6, "Screenid", 243);
            content.AddAttribute(7, "Customid", (int?)328);
            content.AddAttribute(8, "CallerId", 5);
            content.CloseComponent();
            // The null check keeps the indexer from running before the dictionary has loaded; the
            // indexer still throws if a key is absent from the loaded dictionary.
            if (ShowShiftStartdialogBox && langDictionary != null)
            {
                content.OpenComponent<PosDialogBox>(9);
                content.AddAttribute(10, "HeaderText", langDictionary["Confirmation"]);
                content.AddAttribute(11, "IconClass", "fa-solid fa-check-circle");
                content.AddAttribute(12, "Message", langDictionary["No active shift found! Would you like to start a new shift?"]);
                content.AddAttribute(13, "OnClickAction", EventCallback.Factory.Create(this, StartShift));
                content.AddAttribute(14, "OnCancelAction", EventCallback.Factory.Create(this, Cancel));
                content.AddAttribute(15, "IconColor", "green");
                content.AddAttribute(16, "IsVisible", ShowShiftStartdialogBox);
                // Keeps the flag in step when the dialog closes itself, so the next render does
                // not reopen it.
                content.AddAttribute(17, "IsVisibleChanged", EventCallback.Factory.Create<bool>(this, value => ShowShiftStartdialogBox = value));
                content.CloseComponent();
            }
            if (IsShiftRender)
            {
                content.OpenComponent<Shift>(18);
                content.AddAttribute(19, "Id", Id);
                content.CloseComponent();
            }
            // The spinner is only built while no shift is shown and the start dialog flag is on;
            // its own visibility follows ShowSpinnerDialogBox.
            if (!IsShiftRender && ShowShiftStartdialogBox && langDictionary != null)
            {
                content.OpenComponent<PosSpinnerDialogBox>(20);
                content.AddAttribute(21, "Message", langDictionary["Initiating And Retrieving The Shift Record"]);
                content.AddAttribute(22, "IsVisible", ShowSpinnerDialogBox);
                content.AddAttribute(23, "IsVisibleChanged", EventCallback.Factory.Create<bool>(this, value => ShowSpinnerDialogBox = value));
                content.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }

    protected override async Task OnInitializedAsync()
    {
        langDictionary = await dictionaryService.GetDictionary(267);
        var getLocationAccess = (await UserLocationAccessService.GetUserLocations(false)).ToList();
        // Without a location marked IsDefault, an empty view is used, so the LocationId check in
        // StartShift still has an object to read.
        userLocationAccessView = getLocationAccess.FirstOrDefault(v => v.IsDefault) ?? new();
        locationDtos = (await LocationService.ReturnShopLocations()).ToList();
        // Id is 0 only on the route without an id, so only then is a current shift fetched.
        if (Id == 0)
        {
            ShowSpinnerDialogBox = true;
            posShift = await PosShiftService.GetShifts();
            // A null result means no shift was returned; returning here leaves IsShiftRender
            // false, so the dialog is shown instead of the Shift component.
            if (posShift == null)
            {
                ShowSpinnerDialogBox = false;
                ShowShiftStartdialogBox = true;
                return;
            }
            // The looked-up shift's id is handed to the Shift component as its Id parameter.
            Id = posShift.Id;
        }
        IsShiftRender = true;
    }
    public async Task StartShift()
    {
        // Uses the ADD value from the last render; without the "ADD" permission a warning toast is
        // shown and nothing is created.
        if (!ADD)
        {
            toastService.ShowWarning(langDictionary.GetValueOrDefault("Not Enough Permission Found to Create a shift for Point of Sale"));
            return;
        }
        // Example: default location id 4 and shop locations with ids 2 and 4 give a match, so a
        // shift is created; id 7 would show the shop-only warning.
        if (locationDtos.Any(v => v.Id == userLocationAccessView.LocationId))
        {
            posShift = await PosShiftService.CreateShift();
            Id = posShift.Id;
            // Because this runs from an event callback, the component re-renders afterwards and
            // the Shift component appears with the new Id.
            IsShiftRender = true;

        }
        else
        {
            toastService.ShowWarning(langDictionary.GetValueOrDefault("Point of Sale Shift Can Only Be Opened In Sales Shop"));
            return;
        }


    }
    public void Cancel()
    {
        // Declining to start a shift sends the user to the POS home route.
        Navigation.NavigateTo("/POS");
    }

}
