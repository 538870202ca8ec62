/*
 * Renders a labelled text input bound to a string value through InputBase, followed by a
 * validation message for the ValidationFor expression. Focus, blur and parameter updates set
 * Typing, which is appended to the wrapper's class so styling can react to focus or a non-empty
 * value. When InputType is "password" in any letter case, an eye toggle flips ShowPassword, and
 * while it is on the input's type is rendered empty. Parsing accepts any string unchanged.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Linq.Expressions;
namespace EldeLin.Blazor.Shared.Components.inputs;

public class StyledInput2 : InputBase<string>
{
    /// <summary>
    /// Added as a bare attribute to each rendered element; the literal span markup below repeats
    /// this same value, so both must change together.
    /// </summary>
    private const string CssScope = "b-tqyzznzjcs";

    public bool ShowPassword { get; set; }=false;
    
    [Parameter, EditorRequired]
	public Expression<Func<string>> ValidationFor { get; set; }
         
    [Parameter]
    public string Label { get; set; }

    [Parameter]
	public bool IsRtl { get; set; }
    public string Rtl
    {
	    get => IsRtl ? "rtl" : "";
    }
    [Parameter]public string InputType { get; set; } = string.Empty;
    public string Typing { get; set; } = "";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // ToLower makes "Password" or "PASSWORD" count the same as "password".
        bool isPassword = InputType.ToLower().Equals("password");

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "input " + Typing);
        builder.AddAttribute(2, CssScope);

        builder.OpenElement(3, "label");
        builder.AddAttribute(4, "class", Rtl);
        builder.AddAttribute(5, CssScope);
        builder.AddContent(6, Label);
        builder.CloseElement();

        builder.AddMarkupContent(7, "\n\t");

        builder.OpenElement(8, "input");
        builder.AddAttribute(9, "onfocus", EventCallback.Factory.Create<FocusEventArgs>(this, HandleFocus));
        builder.AddAttribute(10, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, HandleDeFocus));
        builder.AddAttribute(11, "id", "Email");
        builder.AddAttribute(12, "class", "input-field ");
        // An empty type attribute makes the browser treat the field as plain text, so the password
        // becomes visible instead of masked.
        builder.AddAttribute(13, "type", ShowPassword && isPassword ? "" : InputType);
        builder.AddAttribute(14, "value", BindConverter.FormatValue(CurrentValue));
        // The binder writes edits into CurrentValue, which goes through InputBase so the edit
        // context sees the change; SetUpdatesAttributeName marks this event as updating "value".
        builder.AddAttribute(15, "onchange", EventCallback.Factory.CreateBinder(this, value => CurrentValue = value, CurrentValue));
        builder.SetUpdatesAttributeName("value");
        builder.AddAttribute(16, CssScope);
        builder.CloseElement();

        builder.AddMarkupContent(17, "\n\t<span b-tqyzznzjcs></span>");

        if (isPassword)
        {
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "show-password " + Rtl);
            builder.AddAttribute(20, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowPassword = !ShowPassword));
            builder.AddAttribute(21, CssScope);
            builder.OpenElement(22, "i");
            builder.AddAttribute(23, "class", "fa-solid " + (ShowPassword ? "fa-eye-slash" : "fa-eye"));
            builder.AddAttribute(24, CssScope);
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.CloseElement();

        builder.AddMarkupContent(25, "\n");

        builder.OpenComponent<ValidationMessage<string>>(26);
        builder.AddAttribute(27, "For", ValidationFor);
        builder.CloseComponent();
    }

    protected override void OnParametersSet()
    {
        // Only ever sets Typing here and never clears it, so a pre-filled value gets the class
        // before any focus.
        if (!string.IsNullOrEmpty(CurrentValue))
        {
	        Typing = "typing";
        }
    }
    protected override bool TryParseValueFromString(string value, out string result, out string validationErrorMessage)

    {
	    // Every string is accepted as is, so InputBase never records a parse error for this field.
	    result = value;
	    validationErrorMessage = null;
	    return true;
    }
   
    public void HandleFocus()
    {
	    Typing = "typing";
    }

    public void HandleDeFocus()
    {
	    // Typing stays "typing" after blur while text is present, so the wrapper class still marks
	    // a filled field.
	    if (string.IsNullOrEmpty(CurrentValue))
	    {
		    Typing = "";
	    }
    }
}
