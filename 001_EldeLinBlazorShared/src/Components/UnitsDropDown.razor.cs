/*
 * Shows units of measure in a drop-down whose local data source is fetched once when the component
 * initialises. A load failure is caught, leaving Units unset and the list empty. Changing the
 * selection updates UnitIdValue and raises UnitIdValueChanged. It then looks up the matching unit
 * among the list's items and raises UnitChosen with it.
 */
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.DropDowns;

namespace EldeLin.Blazor.Shared.Components;

public class UnitsDropDown : ComponentBase
{
	[Parameter]
	public byte? UnitIdValue { get; set; }

	[Parameter]
	public EventCallback<byte?> UnitIdValueChanged { get; set; }

	[Parameter]
	public EventCallback<UnitOfMeasureDto> UnitChosen { get; set; }

	[Inject]
	public IUnitsOfMeasureService unitsOfMeasureService { get; set; }

	public IEnumerable<UnitOfMeasureDto> Units { get; set; }

	/// <summary>
	/// Filled by the reference capture during rendering; Changed reads its items through it.
	/// </summary>
	SfDropDownList<byte?, UnitOfMeasureDto> UnitDropDown;

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<SfDropDownList<byte?, UnitOfMeasureDto>>(0);
		builder.AddAttribute(1, "ID", "ProductUnitId");
		builder.AddAttribute(2, "Value", UnitIdValue);
		builder.AddAttribute(3, "DataSource", Units);
		builder.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<byte?>(this, Changed));
		builder.AddAttribute(5, "ChildContent", (RenderFragment)(listContent =>
		{
			listContent.OpenComponent<DropDownListFieldSettings>(6);
			listContent.AddAttribute(7, "Text", "UnitCode");
			listContent.AddAttribute(8, "Value", "Id");
			listContent.CloseComponent();
		}));
		builder.AddComponentReferenceCapture(9, value => UnitDropDown = (SfDropDownList<byte?, UnitOfMeasureDto>)value);
		builder.CloseComponent();
	}

	protected override async Task OnInitializedAsync()
	{
		try
		{
            Units = await unitsOfMeasureService.GetUnits();
		}
		catch (Exception)
		{
		}
	}

	public async Task Changed(byte? value)
	{
		try
		{
			UnitIdValue = value;
            await UnitIdValueChanged.InvokeAsync(UnitIdValue);

            var data = await UnitDropDown.GetItemsAsync();
            // Clearing the selection or an id not in the items makes this null, and UnitChosen is
            // raised with null.
            var UnitData = data.FirstOrDefault(S => S.Id == value);
            await UnitChosen.InvokeAsync(UnitData);
		}
		catch (Exception)
		{
		}
	}
}
