/*
 * Renders a byte-valued Syncfusion combo box over nine status entries with Ids 0 to 8. The label
 * set is chosen by the injected LanguageHelper's IsRTL flag. OnInitialized fills statuses before
 * the first render, and the combo box maps Text to Name and Value to Id. A selection writes back
 * through the Value setter, which notifies ValueChanged so a parent can bind two-way.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.DropDowns;

namespace EldeLin.Blazor.Shared.AccountingPages.Components;

public class StatusSelector : ComponentBase
{
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<SfComboBox<byte, ViewModels.Accounting.StatusType>>(0);
		builder.AddAttribute(1, "DataSource", statuses);
		builder.AddAttribute(2, "Value", Value);
		builder.AddAttribute(3, "ValueChanged", EventCallback.Factory.Create<byte>(this, selected => Value = selected));
		// Supplies the bound property expression alongside Value and ValueChanged, the trio Blazor
		// uses for two-way binding.
		builder.AddAttribute(4, "ValueExpression", (Expression<Func<byte>>)(() => Value));
		builder.AddAttribute(5, "ChildContent", (RenderFragment)(fields =>
		{
			fields.OpenComponent<ComboBoxFieldSettings>(6);
			fields.AddAttribute(7, "Text", "Name");
			fields.AddAttribute(8, "Value", "Id");
			fields.CloseComponent();
		}));
		builder.CloseComponent();
	}
	[Inject]
	public LanguageHelper languageHelper { get; set; }
	[Parameter]
	public byte Value
	{
		get => _value;
		set
		{
			// The equality guard keeps a parent re-assigning the same value, such as 3 again, from
			// raising ValueChanged a second time.
			if (value == _value) return;
			_value = value;
			ValueChanged.InvokeAsync(value);
		}
	}
	[Parameter]
	public EventCallback<byte> ValueChanged { get; set; }
	byte _value { get; set; }
	protected override void OnInitialized()
	{
		// Returns early after the right-to-left list, so the English labels below are used only
		// when IsRTL is false.
		if (languageHelper.IsRTL)
		{
			statuses = new()
			{
				new()
				{
					Id=0,
					Name="محذوفة"
				},
				new()
				{
					Id=1,
					Name="جديد"
				},
				new()
				{
					Id=2,
					Name="مرحلة"
				},
				new()
				{
					Id=3,
					Name="مدفوعة جزئيا"
				},
				new()
				{
					Id=4,
					Name="مدفوعة"
				},
				new()
				{
					Id=5,
					Name="معتمد"
				},
				new()
				{
					Id=6,
					Name="مرحل/معكوس"
				},
				new()
				{
					Id=7,
					Name="عكس"
				},
				new()
				{
					Id=8,
					Name="مقفول"
				}
			};
			return;
		}
		statuses = new()
		{
				new()
				{
					Id=0,
					Name="Deleted"
				},
				new()
				{
					Id=1,
					Name="Draft"
				},
				new()
				{
					Id=2,
					Name="Posted"
				},
				new()
				{
					Id=3,
					Name="Partially Paid"
				},
				new()
				{
					Id=4,
					Name="Paid"
				},
				new()
				{
					Id=5,
					Name="Approved"
				},
				new()
				{
					Id=6,
					Name="Reversed"
				},
				new()
				{
					Id=7,
					Name="Reverse"
				},
				new()
				{
					Id=8,
					Name="Locked"
				}
		};
	}
	/// <summary>
	/// Starts empty so DataSource is never null.
	/// </summary>
	public List<ViewModels.Accounting.StatusType> statuses { get; set; } = new();
}
