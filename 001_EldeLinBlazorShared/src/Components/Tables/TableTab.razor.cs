/*
 * Renders one clickable tab for an enclosing TableLayout of the same item type, and reads and sets
 * that layout's ActiveTab. Each distinct Tab value is added to the layout's Tabs when parameters
 * are set. A click marks this tab active and then runs OnClick.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace EldeLin.Blazor.Shared.Components.Tables
{
    public class TableTab<TItem> : ComponentBase
    {
        [CascadingParameter] TableLayout<TItem>? tableLayout { get; set; }
        [Parameter] public EventCallback OnClick { get; set; }
        [Parameter] public string Tab { get; set; } = string.Empty;
        [Parameter] public RenderFragment? ChildContent { get; set; }
        public string PrevTab { get; set; } = string.Empty;
        public string Active
        {
            get
            {
                // Rendering outside a TableLayout<TItem> throws here because of the null-forgiving
                // access. The comparison is case-sensitive, and a null ActiveTab marks no tab as
                // active.
                if (!Tab.Equals(tableLayout!.ActiveTab))
                    return "";
                return "active";
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "tab " + Active);
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClickHandler));
            builder.AddContent(3, Tab);
            builder.CloseElement();
        }

        protected override void OnParametersSet()
        {
            // PrevTab stops repeat parameter passes from adding the same name again. A changed Tab
            // adds the new name but does not remove the old one.
            if (string.IsNullOrEmpty(Tab) || PrevTab == Tab)
                return;
            PrevTab = Tab;
            tableLayout?.Tabs.Add(Tab);
        }

        public async Task OnClickHandler()
        {
            if (tableLayout is not null)
                tableLayout.ActiveTab = Tab;
            await OnClick.InvokeAsync();
        }
    }
}
