/*
 * Renders a Syncfusion drop-down of the locations the user can access, bound to the parent by a
 * short LocationId through Value and ValueChanged. The list is fetched once, on the first
 * parameter pass, and kept for the component's lifetime. Later parameter updates change only the
 * bound value and the enabled state.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using System.Diagnostics.CodeAnalysis;
using Syncfusion.Blazor.DropDowns;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Components;

public class LocationSelect : ComponentBase
{
    [Inject] public IUserLocationAccessService UserLocationAccessService { get; set; }
    [Inject] private LanguageHelper _languageHelper { get; set; }

    [Parameter] public EventCallback<UnitOfMeasureDto> LocationChosen { get; set; }

    [Parameter] public short Value { get; set; }
    [Parameter] public EventCallback<short> ValueChanged { get; set; }

    [Parameter] public bool IsEnabled { get; set; } = true;

    private List<UserLocationAccessView> UserLocations { get; set; } = new List<UserLocationAccessView>();
    /// <summary>
    /// After each render, the reference capture in BuildRenderTree replaces this with the rendered
    /// drop-down instance.
    /// </summary>
    private SfDropDownList<short, UserLocationAccessView> DropDown { get; set; } = new SfDropDownList<short, UserLocationAccessView>();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SfDropDownList<short, UserLocationAccessView>>(0);
        builder.AddAttribute(1, "EnableRtl", _languageHelper.IsRTL);
        builder.AddAttribute(2, "Enabled", IsEnabled);
        builder.AddAttribute(3, "DataSource", UserLocations);
        builder.AddAttribute(4, "Value", Value);
        builder.AddAttribute(5, "ValueChanged", EventCallback.Factory.Create<short>(this, valueChanged));
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<DropDownListFieldSettings>(7);
            content.AddAttribute(8, "Text", "LocationName");
            // The bound value is each entry's LocationId, so Value must hold a location id for the
            // drop-down to show a selection.
            content.AddAttribute(9, "Value", "LocationId");
            content.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(10, component => DropDown = (SfDropDownList<short, UserLocationAccessView>)component);
        builder.CloseComponent();
    }

    public async Task valueChanged(short value)
    {
        try
        {
            // Zero is never passed up, so a change to 0 leaves the parent's value as it was.
            if (value != 0)
            {
                Value = value;
                await ValueChanged.InvokeAsync(Value);
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// This flag counts parameter passes, not renders: it lets OnParametersSetAsync call the
    /// service only on the first pass.
    /// </summary>
    private bool firstRender { get; set; } = true;

    protected override async Task OnParametersSetAsync()
    {
        if (!firstRender)
        {
            return;
        }
        firstRender = false;
        UserLocations = (await UserLocationAccessService.GetUserLocations(true)).ToList();

        if (UserLocations.Any(c => c.Id == Value))
        {
            return;
        }
    }
}
