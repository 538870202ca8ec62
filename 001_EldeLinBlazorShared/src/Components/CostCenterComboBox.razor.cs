/*
 * Renders a Syncfusion combo box of cost centers grouped by division, and keeps a nullable id
 * bound two ways with the parent. OnInitialized picks the grouping field by text direction before
 * the first render. OnInitializedAsync then loads the list if the parent gave none, may narrow it,
 * and may pick a default id. Every write to Value, from the combo box or from the default, goes
 * through the setter, which notifies the parent through ValueChanged.
 */
using Blazored.LocalStorage;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.DropDowns;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Components;

public class CostCenterComboBox : ComponentBase
{
    [Inject] public LanguageHelper languageHelper { get; set; }
    [Inject] public CostCenterSevice costCenterSevice { get; set; }

    [Parameter]
    public int? Value
    {
        get => _value;
        // The equality guard means writing the same id again raises no ValueChanged, so a parent
        // that feeds the value back through binding does not start a loop of notifications.
        set
        {
            if (value == _value) return;

            _value = value;
            ValueChanged.InvokeAsync(_value);
        }
    }

    [Parameter] public EventCallback<int?> ValueChanged { get; set; }
    [Parameter] public EventCallback<CostCenterView> ItemSelected { get; set; }

    [Parameter] public IEnumerable<CostCenterView> costCenters { get; set; } = new List<CostCenterView>();

    [Parameter] public bool ShowClearButton { get; set; }
    [Parameter] public bool UseDefaultValue { get; set; } = true;
    [Parameter] public bool EnableEditing { get; set; } = true;

    [Parameter] public bool IsLocationOnly { get; set; }

    private int? _value { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SfComboBox<int?, CostCenterView>>(0);
        builder.AddAttribute(1, "Enabled", EnableEditing);
        builder.AddAttribute(2, "AllowFiltering", true);
        builder.AddAttribute(3, "DataSource", costCenters);
        builder.AddAttribute(4, "ShowClearButton", ShowClearButton);
        builder.AddAttribute(5, "Value", Value);
        // The combo box writes through the Value setter, so a user's pick reaches the parent by
        // ValueChanged, while ItemSelected below reports the whole item for the same change.
        builder.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create<int?>(this, selected => Value = selected));
        builder.AddAttribute(7, "ValueExpression", (Expression<Func<int?>>)(() => Value));
        builder.AddAttribute(8, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<ComboBoxEvents<int?, CostCenterView>>(9);
            content.AddAttribute(10, "ValueChange",
                EventCallback.Factory.Create<ChangeEventArgs<int?, CostCenterView>>(this, e => ItemSelected.InvokeAsync(e.ItemData)));
            content.CloseComponent();

            content.OpenComponent<ComboBoxFieldSettings>(12);
            // DevisionLang holds a property name of CostCenterView, set in OnInitialized, so the
            // groups show the division name that matches the current text direction.
            content.AddAttribute(13, "GroupBy", DevisionLang);
            content.AddAttribute(14, "Text", "CostCentreName");
            content.AddAttribute(15, "Value", "Id");
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    protected override void OnInitialized()
    {
        if (languageHelper.IsRTL)
        {
            DevisionLang = "DivisionName2";
        }
        else
        {
            DevisionLang = "DivisionName";
        }
    }

    protected override async Task OnInitializedAsync()
    {
        // The service is asked only when the parent passed no entries, and a list given by the
        // parent is used as is.
        if (costCenters.Count() == 0)
        {
            costCenters = await costCenterSevice.GetCostCenters(null);
        }


        if (IsLocationOnly)
        {
            // This filter runs first, so the default value below is one that the list shows.
            costCenters = costCenters.Where(v => v.DivisionId == 1).ToList();
        }

        // A Value of 0 counts as no selection, like null. For example, with Value null and a first
        // entry whose Id is 7, Value becomes 7 and the parent is told. With an empty list
        // FirstOrDefault gives null, the setter sees no change, and nothing is raised.
        if ((Value == 0 || Value == null) && UseDefaultValue)
        {
            Value = costCenters.FirstOrDefault()?.Id;
        }
    }

    public string DevisionLang { get; set; } = string.Empty;

    /// <summary>
    /// Sets DevisionLang by the same rule as OnInitialized; the combo box groups by the new field
    /// only after the component renders again.
    /// </summary>
    public void GetDivisionLang()
    {
        if (languageHelper.IsRTL)
        {
            DevisionLang = "DivisionName2";
        }
        else
        {
            DevisionLang = "DivisionName";
        }
    }
}
