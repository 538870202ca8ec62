/*
 * Renders a Syncfusion multi-select of the locations the current user can access; UserLocations is
 * loaded from IUserLocationAccessService each time parameters are set. Selecting, removing or
 * clearing options updates the Locations id list, then raises LocationsChanged and
 * LocationsRefresh in that order. It then updates LocationsDisplay with location names and raises
 * LocationsDisplayChanged. Select and remove change the parent's lists in place, while clearing
 * replaces both with new empty lists. Dropdown items and chips share one template that prefixes
 * the location code, except for an entry with Id 0.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;

using Syncfusion.Blazor.DropDowns;

namespace EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents;

public class LocationMultiSelection:ComponentBase
{
    [Inject] public IUserLocationAccessService UserLocationAccessService { get; set; } = default!;

    [Parameter] public bool? enable { get; set; } = true;

    [Parameter]
    public List<short> Locations { get; set; } = new();
    [Parameter]
    public List<string> LocationsDisplay { get; set; } = new();
    
    [Parameter] public EventCallback<List<short>> LocationsChanged { get; set; }
    [Parameter] public EventCallback<List<short>> LocationsRefresh { get; set; }  //to refresh datasource in the grid

    [Parameter] public EventCallback<List<string>> LocationsDisplayChanged { get; set; }

    /// <summary>
    /// Passed as the control's DataSource and replaced as a whole on each parameter update, not
    /// merged.
    /// </summary>
    public List<UserLocationAccessView> UserLocations { get; set; } = new();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SfMultiSelect<List<short>, UserLocationAccessView>>(0);
        builder.AddAttribute(1, "Enabled", enable.Value);
        builder.AddAttribute(2, "Placeholder", Translate("Select a Locations"));
        builder.AddAttribute(3, "DataSource", UserLocations);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MultiSelectFieldSettings>(5);
            content.AddAttribute(6, "Text", "LocationName");
            content.AddAttribute(7, "Value", "LocationId");
            content.CloseComponent();
            content.AddMarkupContent(8, "\n    ");
            content.OpenComponent<MultiSelectEvents<List<short>, UserLocationAccessView>>(9);
            content.AddAttribute(10, "OnValueRemove", EventCallback.Factory.Create<RemoveEventArgs<UserLocationAccessView>>(this, HandleRemoveSelect));
            content.AddAttribute(11, "Cleared", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Clearedhandler));
            content.AddAttribute(12, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<UserLocationAccessView>>(this, HandleSelect));
            content.CloseComponent();
            content.AddMarkupContent(13, "\n    ");
            content.OpenComponent<MultiSelectTemplates<UserLocationAccessView>>(14);
            // The same fragment renders both the dropdown rows and the selected chips, so both
            // show the same text.
            content.AddAttribute(15, "ItemTemplate", (RenderFragment<UserLocationAccessView>)LocationTemplate);
            content.AddAttribute(16, "ValueTemplate", (RenderFragment<UserLocationAccessView>)LocationTemplate);
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Id 0 shows only the name; any other Id shows code and name, e.g. code "WH1" and name "Main"
    /// give "WH1 - Main". The two branches use different sequence numbers, so the diff treats them
    /// as distinct content.
    /// </summary>
    private static RenderFragment LocationTemplate(UserLocationAccessView location) => template =>
    {
        template.OpenElement(0, "span");
        if (location.Id == 0)
            template.AddContent(1, location.LocationName);
        else
            template.AddContent(2, location.LocationCode + " - " + location.LocationName);
        template.CloseElement();
    };

    /// <summary>
    /// Runs after every parameter update, so each parent re-render triggers a fresh
    /// GetUserLocations(true) call and rebuilds the list.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        UserLocations = (await UserLocationAccessService.GetUserLocations(true)).ToList();
    }

    /// <summary>
    /// Removes by LocationId from the id list and by LocationName from the display list; each
    /// Remove drops only the first equal entry.
    /// </summary>
    public async Task HandleRemoveSelect(RemoveEventArgs<UserLocationAccessView> args)
    {
        Locations.Remove(args.ItemData.LocationId);
        await LocationsChanged.InvokeAsync(Locations);
        await LocationsRefresh.InvokeAsync(Locations);
        if(LocationsDisplay is not null)
        {
            LocationsDisplay.Remove(args.ItemData.LocationName);
            await LocationsDisplayChanged.InvokeAsync(LocationsDisplay);
        }
    }
    
    /// <summary>
    /// Appends without a duplicate check; the id list is reported through both callbacks before the
    /// display list changes.
    /// </summary>
    public async Task HandleSelect(SelectEventArgs<UserLocationAccessView> args)
    {
        Locations.Add(args.ItemData.LocationId);
        await LocationsChanged.InvokeAsync(Locations);
        await LocationsRefresh.InvokeAsync(Locations);
        if(LocationsDisplay is not null)
        {
            LocationsDisplay.Add(args.ItemData.LocationName);
            await LocationsDisplayChanged.InvokeAsync(LocationsDisplay);
        }
    }
     [Inject] private LanguageHelper languageHelper { get; set; } = default!;
    /// <summary>
    /// Case-insensitive language check; non-ar codes return the key unchanged.
    /// </summary>
    private string Translate(string key)
    {
        if (languageHelper.LangCode.ToLower() == "ar")
            return Lang.GetValueOrDefault(key);
        return key;
    }
    /// <summary>
    /// Assigns new empty lists instead of calling Clear, so the parent receives fresh instances and
    /// any list objects it still holds keep their old contents.
    /// </summary>
    private async Task Clearedhandler(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
    {
        Locations =  new();
        await LocationsChanged.InvokeAsync(Locations);
        await LocationsRefresh.InvokeAsync(Locations);
        if (LocationsDisplay is not null)
        {
            LocationsDisplay = new();
            await LocationsDisplayChanged.InvokeAsync(LocationsDisplay);
        }
    }

    /// <summary>
    /// Keys must equal the strings passed to Translate exactly.
    /// </summary>
    public Dictionary<string, string> Lang { get; set; } = new()
    {
            {"Select a Locations","اختر المواقع"},
     };
}
