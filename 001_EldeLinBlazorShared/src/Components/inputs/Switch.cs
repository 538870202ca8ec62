using System.Linq.Expressions;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components.inputs;

/// <summary>Represents an input that should accept bool values.</summary>
/// <remarks><para>Renders the toggle input in a label element with CSS class 'switch'.</para></remarks>
/// <typeparam name="TItem">The type to which the switch input is bound on this page.</typeparam>
public partial class Switch<TItem> : InputBase<bool>
{
    /// <summary>The action to perform when user toggles this input.</summary>
    [Parameter]
    public EventCallback<TItem> OnClick { set; get; }
    [Parameter]
    public bool Enabled { get; set; } = true;

    /// <summary>A reference to the item to which does this component belongs.</summary>
    [Parameter]
    public TItem Item { set; get; }

    /// <summary>Handle the onclick event.</summary>
    public void HandleClick()
    {
        // The markup already omits the handler when disabled; this check also stops direct calls.
        if (!Enabled)
            return;

        // Setting CurrentValue lets InputBase raise ValueChanged and notify the edit context
        // before the parent gets the item.
        CurrentValue = !CurrentValue;
        OnClick.InvokeAsync(Item);
    }

    /// <inheritdoc/>
    protected override bool TryParseValueFromString(string value, out bool result, out string validationErrorMessage)
    {
        // bool.Parse accepts only "True" or "False", ignoring case and surrounding spaces.
        result = bool.Parse(value);
        validationErrorMessage = null;
        return true;
    }
}
