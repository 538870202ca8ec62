/*
 * Offers a single shift choice in a combo box. The box loads shifts from api/Shifts/GetAllShifts
 * through the Web API adaptor, shows each one by SequenceName and stores its Id. The chosen Id
 * flows out through valueChanged, which updates Value and raises ValueChanged for two-way binding.
 * Right-to-left layout follows the injected LanguageHelper, and IsEnabled can switch the box off.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.helper;
using Syncfusion.Blazor;
using Syncfusion.Blazor.DropDowns;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.ViewModels.POS;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM;

namespace EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents;

public class ShiftSelect : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SfComboBox<int, ShiftView>>(0);
        builder.AddAttribute(1, "EnableRtl", _languageHelper.IsRTL);
        builder.AddAttribute(2, "Enabled", IsEnabled);
        builder.AddAttribute(3, "Value", Value);
        // Value goes into the combo one way, and changes come back only through valueChanged. The
        // parent's copy updates only if it handles ValueChanged.
        builder.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<int>(this, valueChanged));
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<Syncfusion.Blazor.DataManager>(6);
            content.AddAttribute(7, "Adaptor", Adaptors.WebApiAdaptor);
            content.AddAttribute(8, "Url", "api/Shifts/GetAllShifts");
            content.CloseComponent();

            content.OpenComponent<ComboBoxFieldSettings>(10);
            content.AddAttribute(11, "Text", "SequenceName");
            content.AddAttribute(12, "Value", "Id");
            content.CloseComponent();
        }));
        // Keeps the rendered combo instance in ComboBox, replacing the instance created by the
        // property initializer.
        builder.AddComponentReferenceCapture(13, reference => ComboBox = (SfComboBox<int, ShiftView>)reference);
        builder.CloseComponent();
    }

    [Parameter]
    public EventCallback<UnitOfMeasureDto> LocationChosen { get; set; }

    [Parameter]
    public int Value { get; set; }

    [Parameter]
    public EventCallback<int> ValueChanged { get; set; }

    public async Task valueChanged(int value)
    {
        try
        {
            // Clearing the combo reports 0, which reaches the parent like any other change.
            // Exceptions from the parent's handler are caught and dropped.
            Value = value;
            await ValueChanged.InvokeAsync(Value);
        }
        catch (Exception ex) { }
    }

    /// <summary>
    /// The firstRender flag lets the body run on the first parameter set only. Every later
    /// parameter update returns at once.
    /// </summary>
    protected override void OnParametersSet()
    {
        if (!firstRender)
            return;

        firstRender = false;

        if (Shifts.Any(c => c.Id == Value))
            return;
    }

    [Inject] private LanguageHelper _languageHelper { get; set; }


    List<ShiftView> Shifts { get; set; } = new List<ShiftView> { };
    SfComboBox<int, ShiftView> ComboBox { get; set; } = new SfComboBox<int, ShiftView>();

    [Parameter]
    public bool IsEnabled { get; set; } = true;

    private bool firstRender { get; set; } = true;
}
