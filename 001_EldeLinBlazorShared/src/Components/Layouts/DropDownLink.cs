using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components.Layouts
{
    /// <summary>
    /// One entry of a main-menu drop-down: a link to Href, and, when SubMenu is given, the nested
    /// entries that open beside it. An entry built from a user menu can be dragged onto the side
    /// bar, which reads the dragged menu from ModuleSideBarService.SelectedUserMenu.
    /// </summary>
    public class DropDownLink : ComponentBase
    {
        [Inject]
        public ModuleSideBarService moduleSideBarService { get; set; }

        [Parameter]
        public string Href { get; set; }

        [Parameter]
        public RenderFragment ChildContent { get; set; }

        [Parameter]
        public RenderFragment SubMenu { get; set; }

        [Parameter]
        public UserMenuViewModel menu { get; set; }

        private void HandleDragStart()
        {
            moduleSideBarService.SelectedUserMenu = menu;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "link");
            builder.OpenElement(2, "a");
            builder.AddAttribute(3, "href", Href);
            if (menu != null)
            {
                builder.AddAttribute(4, "draggable", "true");
                builder.AddAttribute(5, "ondragstart", EventCallback.Factory.Create<DragEventArgs>(this, HandleDragStart));
            }
            builder.AddContent(6, ChildContent);
            builder.CloseElement();
            if (SubMenu != null)
            {
                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "links");
                builder.AddContent(9, SubMenu);
                builder.CloseElement();
            }
            builder.CloseElement();
        }
    }
}
