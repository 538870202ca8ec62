/*
 * Wraps EditForm so that once its own validation passes, each StyledInputV2 in Inputs is also
 * validated before OnValidSubmit runs. The Inputs list is cascaded to the child content, and
 * ChildContent is rendered with Value.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components.inputs;

public class MdForm<TValue> : ComponentBase
{
    [Parameter]
    public TValue? Value { get; set; }
    
    [Parameter]
    public RenderFragment<TValue> ChildContent { get; set; }= null!;

    [Parameter]
    public EventCallback OnValidSubmit { get; set; }
    public List<StyledInputV2> Inputs { get; set; } = new List<StyledInputV2>();

    /// <summary>
    /// Validates every input before checking IsValid, so each one updates its state; a single
    /// invalid input stops the submit.
    /// </summary>
    public void Submit()
    {
        foreach (var input in Inputs)
        {
            input.Validate();
        }

        if (Inputs.Any(v => v.IsValid == false))
        {
            return;
        }
        
        OnValidSubmit.InvokeAsync();
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<EditForm>(0);
        __builder.AddAttribute(1, "Model", Value);
        // EditForm calls Submit only after its own EditContext validation succeeds.
        __builder.AddAttribute(2, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Submit));
        __builder.AddAttribute(3, "ChildContent", (RenderFragment<EditContext>)(context => form =>
        {
            form.OpenComponent<CascadingValue<List<StyledInputV2>>>(4);
            form.AddAttribute(5, "Value", Inputs);
            form.AddAttribute(6, "ChildContent", (RenderFragment)(inner => inner.AddContent(7, ChildContent(Value!))));
            form.CloseComponent();
        }));
        __builder.CloseComponent();
    }
}
