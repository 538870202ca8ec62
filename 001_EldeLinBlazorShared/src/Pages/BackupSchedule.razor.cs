/*
 * Renders a backup schedule editor from state held by `BackUpSchedulesBase`: a frequency-type
 * combo box, an optional group of option checkboxes and an optional grid of 24 hour checkboxes.
 * Every label is looked up in `Dictionary` through `DictionaryExtension.GetValueOrDefault`. The
 * type selection is written straight into `BackUpSchedules.FrequencyTypeId`. Checkbox changes go
 * to `CheckedChangedHandler` and `TimeCheckedChangedHandler`. Each checkbox's checked state is
 * worked out again on every render from `BackUpSchedules.FrequencyList` or `TimeList`.
 */
using System.Linq;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Pages;

public class BackupSchedule : BackUpSchedulesBase
{
	/// <summary>
	/// Builds one outer column holding up to three sections: a header row, an options block and a
	/// time block. The header row always renders, but its combo box and the other two blocks each
	/// depend on their own condition.
	/// </summary>
	protected override void BuildRenderTree(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
	{
		__builder.OpenElement(0, "div");
		__builder.AddAttribute(1, "class", "d-flex flex-column gap-5");
		__builder.AddAttribute(2, "style", "padding: 0 1rem;");
		__builder.OpenElement(3, "div");
		__builder.AddAttribute(4, "class", "d-flex align-items-center gap-2");
		__builder.OpenComponent<EldeLin.Blazor.Shared.Components.Layouts.Title>(5);
		__builder.AddAttribute(6, "ChildContent", (RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) =>
		{
			// The header text comes from looking up the "Frequency" key in `Dictionary`, not from
			// a literal, so it follows the active translation.
			__builder2.AddContent(7, global::EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(Dictionary, "Frequency"));
		}
		));
		__builder.CloseComponent();
		// The combo box is skipped when `FrequencyTypeId` is 0 or `backUpFrequencyTypes` is empty,
		// so in either case the header row shows only its title.
		if (BackUpSchedules.FrequencyTypeId != 0 && backUpFrequencyTypes.Count > 0)
		{
			__builder.OpenComponent<global::Syncfusion.Blazor.DropDowns.SfComboBox<byte, EldeLin.Blazor.Shared.ViewModels.BackUpFrequencyType>>(8);
			__builder.AddAttribute(9, "DataSource", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Collections.Generic.IEnumerable<EldeLin.Blazor.Shared.ViewModels.BackUpFrequencyType>>(backUpFrequencyTypes));
			__builder.AddAttribute(10, "Enabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(!IsDisabled));
			__builder.AddAttribute(11, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<byte>(BackUpSchedules.FrequencyTypeId));
			// Together with `Value` and `ValueExpression`, this callback makes a two-way binding:
			// picking an entry assigns the byte directly to `BackUpSchedules.FrequencyTypeId`,
			// with no handler in between.
			__builder.AddAttribute(12, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<byte>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<byte>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<byte>(this, __value => BackUpSchedules.FrequencyTypeId = __value, BackUpSchedules.FrequencyTypeId))));
			__builder.AddAttribute(13, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<byte>>>(() => BackUpSchedules.FrequencyTypeId));
			__builder.AddAttribute(14, "ChildContent", (RenderFragment)(__builder2 =>
			{
				__builder2.OpenComponent<global::Syncfusion.Blazor.DropDowns.ComboBoxFieldSettings>(15);
				// `Id` supplies the bound byte value and `TypeName` the text used for matching and
				// display.
				__builder2.AddAttribute(16, "Value", "Id");
				__builder2.AddAttribute(17, "Text", "TypeName");
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(18, "\n\t\t\t\t");
				__builder2.OpenComponent<global::Syncfusion.Blazor.DropDowns.ComboBoxEvents<byte, EldeLin.Blazor.Shared.ViewModels.BackUpFrequencyType>>(19);
				__builder2.AddAttribute(20, "OnValueSelect", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Syncfusion.Blazor.DropDowns.SelectEventArgs<EldeLin.Blazor.Shared.ViewModels.BackUpFrequencyType>>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Syncfusion.Blazor.DropDowns.SelectEventArgs<EldeLin.Blazor.Shared.ViewModels.BackUpFrequencyType>>(this, (global::Syncfusion.Blazor.DropDowns.SelectEventArgs<EldeLin.Blazor.Shared.ViewModels.BackUpFrequencyType> e) =>
				{
					// Separately from the bound value write, the whole selected
					// `BackUpFrequencyType` item is passed to `FreqSelectedHandler`.
					FreqSelectedHandler(e.ItemData);
				})));
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(21, "\n\t\t\t\t");
				__builder2.OpenComponent<global::Syncfusion.Blazor.DropDowns.ComboBoxTemplates<EldeLin.Blazor.Shared.ViewModels.BackUpFrequencyType>>(22);
				__builder2.AddAttribute(23, "ItemTemplate", (RenderFragment<EldeLin.Blazor.Shared.ViewModels.BackUpFrequencyType>)((context) => (__builder3) =>
				{
					__builder3.OpenElement(24, "span");
					// `TypeName` is used as a dictionary key, so the drop-down list shows the
					// translated name rather than the raw one.
					__builder3.AddContent(25, global::EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(Dictionary, context.TypeName));
					__builder3.CloseElement();
				}));
				__builder2.CloseComponent();
			}));
			__builder.CloseComponent();
		}
		__builder.CloseElement();
		// The options block appears only when `frequency.Options` has at least one entry.
		if (frequency.Options.Count > 0)
		{
			__builder.OpenElement(26, "div");
			__builder.AddAttribute(27, "class", "d-flex flex-column gap-1");
			__builder.OpenComponent<EldeLin.Blazor.Shared.Components.Layouts.Title>(28);
			__builder.AddAttribute(29, "ChildContent", (RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) =>
			{
				__builder2.AddContent(30, global::EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(Dictionary, "Options"));
			}
			));
			__builder.CloseComponent();
			__builder.AddMarkupContent(31, "\n\t\t\t");
			__builder.OpenElement(32, "div");
			__builder.AddAttribute(33, "class", "d-flex align-items-center gap-4 flex-wrap");
			// A C# `foreach` variable is new on each pass, so every checkbox's callback captures
			// its own `option`.
			foreach (var option in frequency.Options)
			{
				__builder.OpenElement(34, "div");
				__builder.OpenComponent<global::Syncfusion.Blazor.Buttons.SfCheckBox<bool>>(35);
				__builder.AddAttribute(36, "Disabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(IsDisabled));
				// A box is ticked only if `FrequencyList` holds the option id as a string and the
				// current type equals `frequency.Id`. For example, option 3 is checked when the
				// list contains "3" and the two ids match.
				__builder.AddAttribute(37, "Checked", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(BackUpSchedules.FrequencyList.Any(fl => fl.Equals(option.Id.ToString())) && BackUpSchedules.FrequencyTypeId == frequency.Id));
				__builder.AddAttribute(38, "CheckedChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<bool>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, (bool e) =>
					{
						// Both the new checked state and the whole option object are passed to
						// `CheckedChangedHandler`.
						CheckedChangedHandler(e, option);
					})));
				__builder.CloseComponent();
				__builder.AddMarkupContent(39, "\n\t\t\t\t\t\t");
				__builder.AddContent(40, global::EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(Dictionary, option.Name));
				__builder.CloseElement();
			}
			__builder.CloseElement();
			__builder.CloseElement();
		}
		// The time block is hidden only when `FrequencyTypeId` is exactly 1; it is shown for every
		// other value, including 0.
		if (BackUpSchedules.FrequencyTypeId != 1)
		{
			__builder.OpenElement(41, "div");
			__builder.AddAttribute(42, "class", "d-flex flex-column gap-1");
			__builder.OpenComponent<EldeLin.Blazor.Shared.Components.Layouts.Title>(43);
			__builder.AddAttribute(44, "ChildContent", (RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) =>
			{
				__builder2.AddContent(45, global::EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(Dictionary, "Time"));
			}
			));
			__builder.CloseComponent();
			__builder.AddMarkupContent(46, "\n\t\t\t");
			__builder.OpenElement(47, "div");
			__builder.AddAttribute(48, "class", "d-flex align-items-center gap-4 flex-wrap");
			// Produces one checkbox per hour, from 0 through 23.
			foreach (var Time in Enumerable.Range(0, 24).ToList())
			{
				__builder.OpenElement(49, "div");
				__builder.OpenComponent<global::Syncfusion.Blazor.Buttons.SfCheckBox<bool>>(50);
				__builder.AddAttribute(51, "Disabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(IsDisabled));
				// Hours are matched as unpadded strings, so hour 7 is ticked by "7" but not by
				// "07". As with the options, the type must also equal `frequency.Id`.
				__builder.AddAttribute(52, "Checked", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(BackUpSchedules.TimeList.Any(fl => fl.Equals(Time.ToString())) && BackUpSchedules.FrequencyTypeId == frequency.Id));
				__builder.AddAttribute(53, "CheckedChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<bool>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, (bool e) =>
					{
						// The hour is passed in the same unpadded string form that the checked
						// test looks for in `TimeList`.
						TimeCheckedChangedHandler(e, Time.ToString());
					})));
				__builder.CloseComponent();
				__builder.AddMarkupContent(54, "\n\t\t\t\t\t\t");
				// The label is the bare hour number and does not go through the dictionary.
				__builder.AddContent(55, Time);
				__builder.CloseElement();
			}
			__builder.CloseElement();
			__builder.CloseElement();
		}
		__builder.CloseElement();
	}
}
