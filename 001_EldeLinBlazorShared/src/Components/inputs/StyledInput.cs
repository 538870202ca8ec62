/*
 * Renders a wrapper with an optional label, then either the caller's Template or an SfTextBox
 * wired to Value, then a validation message when one can be shown. Edits in the text box go
 * through OnValueChanged, which stores the text locally before raising ValueChanged, so a parent
 * can bind Value two-way. When Template is given, Type, isDisabled, Value, Max and ValueExpression
 * are not used.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Inputs;

namespace EldeLin.Blazor.Shared.Components.inputs
{
	/// <summary>
	/// A labelled field: a text box bound to Value, or the caller's own Template (a drop-down...).
	/// Inside an EditForm, ValidationFor shows that field's validation messages under it; Max limits
	/// the typed length.
	/// </summary>
	public class StyledInput : ComponentBase
	{
		[Parameter] public string Label { get; set; }
		[Parameter] public RenderFragment Template { get; set; }
		[Parameter] public InputType Type { get; set; } = InputType.Text;
		[Parameter] public bool isDisabled { get; set; }
		[Parameter] public int Max { get; set; }
		[Parameter] public Expression<Func<object>> ValidationFor { get; set; }
		[Parameter] public string Value { get; set; }
		[Parameter] public EventCallback<string> ValueChanged { get; set; }
		[Parameter] public Expression<Func<string>> ValueExpression { get; set; }
		[CascadingParameter] public EditContext EditContext { get; set; }

		private async Task OnValueChanged(string value)
		{
			Value = value;
			await ValueChanged.InvokeAsync(value);
		}

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "form-control-wrapper");
			// A blank or whitespace Label renders no label element.
			if (!string.IsNullOrWhiteSpace(Label))
			{
				builder.OpenElement(2, "label");
				builder.AddAttribute(3, "class", "label");
				builder.AddContent(4, Label);
				builder.CloseElement();
			}
			if (Template != null)
			{
				builder.AddContent(5, Template);
			}
			else
			{
				builder.OpenComponent<SfTextBox>(6);
				builder.AddAttribute(7, "Type", Type);
				builder.AddAttribute(8, "Enabled", !isDisabled);
				builder.AddAttribute(9, "Value", Value);
				builder.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<string>(this, OnValueChanged));
				// ValueExpression is passed on only when the parent supplies one, for example
				// through @bind-Value.
				if (ValueExpression != null)
				{
					builder.AddAttribute(11, "ValueExpression", ValueExpression);
				}
				if (Max > 0)
				{
					builder.AddAttribute(12, "maxlength", Max);
				}
				builder.CloseComponent();
			}
			// ValidationMessage needs an EditContext, so outside an EditForm the message is left
			// out instead of failing. ValidationFor alone is not enough to show it.
			if (ValidationFor != null && EditContext != null)
			{
				builder.OpenComponent<ValidationMessage<object>>(13);
				builder.AddAttribute(14, "For", ValidationFor);
				builder.CloseComponent();
			}
			builder.CloseElement();
		}
	}
}
