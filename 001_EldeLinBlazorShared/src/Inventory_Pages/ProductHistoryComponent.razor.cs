/*
 * Shows a product's history in a modal, resizable, draggable dialog of 1300 by 835, whose
 * visibility is two-way bound to Show, so the dialog's own close icon writes false back into Show.
 * The dialog body wraps ProductHistoryComp and hands it IsMaster, ProductId, LocationId and Sku,
 * all inherited from the base type; the history itself comes from that inner component. A style
 * block after the dialog carries the rules, among them modal_container for the wrapper div.
 */
namespace EldeLin.Blazor.Shared.Inventory_Pages;

public class ProductHistoryComponent<TItem>:ProductHistoryComponentBase<TItem>
{
	protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
	{
		// The integer first argument of each builder call is a sequence number that Blazor's diff
		// uses to match frames between renders. Each must stay constant and unique within its
		// builder, so any new call needs a new number rather than a renumbering of the old ones.
		__builder.OpenComponent<global::Syncfusion.Blazor.Popups.SfDialog>(0);
		__builder.AddAttribute(1, "EnableResize", true);
		__builder.AddAttribute(2, "AllowDragging", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
		__builder.AddAttribute(3, "Width", "1300");
		__builder.AddAttribute(4, "Height", "835");
		__builder.AddAttribute(5, "ShowCloseIcon", true);
		__builder.AddAttribute(6, "IsModal", true);
		__builder.AddAttribute(7, "Visible", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(Show));
		// This runs when the dialog changes its own visibility, for example passing false after
		// the close icon is pressed. Assigning Show keeps this component's state in line with what
		// the user sees, and because the callback is bound to this component, it re-renders
		// afterwards.
		__builder.AddAttribute(8, "VisibleChanged", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<bool>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<bool>(this, (__value) => { Show = __value; }, Show))));
		__builder.AddAttribute(9, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
			__builder2.OpenComponent<global::Syncfusion.Blazor.Popups.DialogTemplates>(10);
			__builder2.AddAttribute(11, "Content", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
				__builder3.OpenElement(12, "div");
				__builder3.AddAttribute(13, "class", "modal_container");
				__builder3.AddAttribute(14, "b-7x12plmntn");
				__builder3.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.ProductHistoryComp>(15);
				__builder3.AddAttribute(16, "IsMaster", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(IsMaster));
				// ProductId and LocationId pass on as nullable int and short, so a null arrives at
				// ProductHistoryComp as null and the inner component decides what that shows.
				__builder3.AddAttribute(17, "ProductId", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(ProductId));
				__builder3.AddAttribute(18, "LocationId", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<short?>(LocationId));
				__builder3.AddAttribute(19, "Sku", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Sku));
				__builder3.CloseComponent();
				__builder3.CloseElement();
			}));
			__builder2.CloseComponent();
		}));
		__builder.CloseComponent();
		__builder.AddMarkupContent(20, "\n\n\n");
		__builder.AddMarkupContent(21, @"<style b-7x12plmntn>
    .grid {
        display: inline-grid;
        grid-template-columns: auto auto;
    }

    .negative-number {
        background-color: #df49499e;
    }

    .positive-number {
        background-color: #47cb8e;
    }

    .number {
        padding: 5px;
        border-radius: 10px;
        color: white;
    }

    .modal_container {
        display: flex;
        flex-direction: column;
        gap: 10px;
    }

    .upper_buttons {
        width: fit-content;
    }

    .sup-child-div {
        display: flex;
        flex-direction: column;
        align-items: center;
    }

    .name_div {
        display: flex;
        flex-direction: column;
        align-items: center;
    }

    .unit_div {
        display: flex;
        gap: 8px;
    }

    .product_sku {
        display: flex;
        flex-direction: column;
        align-content: space-around;
        justify-content: center;
        align-items: center;
    }

    .equal-5 {
        background-color: #565e6445 !important;
    }

    .e-grid .equal-5 {
        background-color: #565e6445 !important;
    }

    .header_div {
        display: flex;
        align-items: center;
        justify-content: flex-start;
        gap: 10px;
    }
</style>");
	}
	/// <summary>
	/// A separate fragment holding one div with the text Custom Text; it renders only where some
	/// code invokes it.
	/// </summary>
	global::Microsoft.AspNetCore.Components.RenderFragment Text => (__builder2) => {
		__builder2.AddMarkupContent(22, "<div b-7x12plmntn> Custom Text</div>");
	};
}
