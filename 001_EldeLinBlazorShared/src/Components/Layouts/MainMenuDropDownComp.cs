/*
 * Renders a module's top menu as tabs of drop-downs, built from the signed-in user's menu tree.
 * The menus come from SharedAuthService.ReturnUserMenus and are filtered to ModuleCode. Each one
 * becomes a MainMenuDropDown whose Links hold one DropDownLink per child. A child that has its own
 * children becomes a link carrying a SubMenu of grandchild links, so at most three levels of the
 * tree are shown.
 */
using System.Linq;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace EldeLin.Blazor.Shared.Components.Layouts
{
    public class MainMenuDropDownComp : LayoutComponentBase
    {
        [Inject]
        private SharedAuthService SolvatroService { get; set; } = default!;
        [Inject]
        private IJSRuntime jsRunTime { get; set; } = default!;

        /// <summary>
        /// Compared exactly against each menu's ModuleCode, so with the default empty string only
        /// menus whose code is also empty appear.
        /// </summary>
        [Parameter]
        public string ModuleCode { get; set; } = "";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Tabs>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(tabs =>
            {
                // The query runs inside the Tabs child-content fragment, so the menu list is read
                // again each time that fragment renders, not once when the component starts.
                var moduleMenus = SolvatroService.ReturnUserMenus().Where(m => m.ModuleCode == ModuleCode).ToList();
                foreach (UserMenuViewModel menu in moduleMenus)
                {
                    // Sequence numbers belong to source positions and are reused on every loop
                    // pass, which is how the render-tree diff matches repeated components.
                    tabs.OpenComponent<MainMenuDropDown>(2);
                    tabs.AddAttribute(3, "DropDownName", (RenderFragment)(name => name.AddContent(4, menu.MenuName)));
                    tabs.AddAttribute(5, "Links", (RenderFragment)(links =>
                    {
                        // A null child list counts as empty and gives a drop-down heading with no
                        // links.
                        foreach (UserMenuViewModel child in menu.UserMenus ?? new List<UserMenuViewModel>())
                        {
                            // A null or empty UserMenus counts as zero, making a leaf that gets a
                            // plain link with Href and the menu object. Otherwise the child gets
                            // only a SubMenu and a label, with no Href.
                            if ((child.UserMenus?.Count() ?? 0) == 0)
                            {
                                links.OpenComponent<DropDownLink>(6);
                                links.AddAttribute(7, "menu", child);
                                links.AddAttribute(8, "Href", child.MenuPath);
                                links.AddAttribute(9, "ChildContent", (RenderFragment)(text => text.AddContent(10, child.MenuName)));
                                links.CloseComponent();
                            }
                            else
                            {
                                links.OpenComponent<DropDownLink>(11);
                                links.AddAttribute(12, "SubMenu", (RenderFragment)(subMenu =>
                                {
                                    // Only grandchildren are rendered here; any UserMenus below a
                                    // grandchild are ignored.
                                    foreach (UserMenuViewModel grandchild in child.UserMenus)
                                    {
                                        subMenu.OpenComponent<DropDownLink>(13);
                                        subMenu.AddAttribute(14, "menu", grandchild);
                                        subMenu.AddAttribute(15, "Href", grandchild.MenuPath);
                                        subMenu.AddAttribute(16, "ChildContent", (RenderFragment)(text => text.AddContent(17, grandchild.MenuName)));
                                        subMenu.CloseComponent();
                                    }
                                }));
                                links.AddAttribute(18, "ChildContent", (RenderFragment)(text => text.AddContent(19, child.MenuName)));
                                links.CloseComponent();
                            }
                        }
                    }));
                    tabs.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }
    }
}
