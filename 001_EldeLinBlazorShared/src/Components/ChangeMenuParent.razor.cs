/*
 * Shows a dialog for moving one module menu under a different parent menu within the same module.
 * OpenDialog loads every menu from DictionaryService, picks the edited menu by MenuId, drops it
 * from the candidates and keeps only menus with its ModuleCode. It then seeds ParentId from the
 * menu's current parent and shows the dialog. The combo box binds ParentId; Save runs AddProRef,
 * which writes the choice back, updates the menu, reloads all menus and hands them to the owner
 * through ModulesParameter. Discard or the close icon only hide the dialog.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Components
{
    /// <summary>
    /// Registers the component as a routable page at this path, in addition to its use inside other
    /// components.
    /// </summary>
    [Route("/ChangeMenuParent")]
    public class ChangeMenuParent : ComponentBase
    {
        /// <summary>
        /// Candidate parents bound as the combo box DataSource; after a save it holds the full
        /// reloaded list instead.
        /// </summary>
        public List<ModuleMenuViewModel> ModuleMenus { get; set; } = new List<ModuleMenuViewModel>();
        public bool IsVisible { get; set; }
        /// <summary>
        /// The menu being re-parented; OpenDialog swaps in the instance from the loaded list, and
        /// that same object is sent to UpdateModuleMenu.
        /// </summary>
        public ModuleMenuViewModel Menu { get; set; } = new ModuleMenuViewModel();
        private bool ShowAddButtom { get; set; }
        /// <summary>
        /// Selected parent id, two-way bound to the combo box, where 0 means no parent.
        /// </summary>
        public int ParentId { get; set; }

        /// <summary>
        /// Read only inside OpenDialog, so a new MenuId takes effect the next time the dialog is
        /// opened.
        /// </summary>
        [Parameter]
        public int MenuId { get; set; }

        [Inject]
        public IDictionaryService DictionaryService { get; set; }

        [Parameter]
        public EventCallback<IEnumerable<ModuleMenuViewModel>> ModulesParameter { get; set; }

        /// <summary>
        /// Removing the edited menu before filtering keeps it from being offered as its own parent.
        /// For example, with menus 1:A, 2:A, 3:B and 4:A, MenuId 4 and parent 2, the candidates are
        /// 1 and 2, and 2 is preselected. A null ParentId becomes 0 through Convert.ToInt32.
        /// </summary>
        public async Task OpenDialog()
        {
            ModuleMenus = (await DictionaryService.GetModuleMenus()).ToList();
            Menu = ModuleMenus.Where(b => b.Id == MenuId).FirstOrDefault()!;
            ModuleMenus.Remove(Menu);
            ModuleMenus = ModuleMenus.Where(b=>b.ModuleCode == Menu.ModuleCode).ToList();
            ParentId = Convert.ToInt32(Menu.ParentId);
            IsVisible = true;
            // Needed when OpenDialog is called from outside this component's own event handlers,
            // where Blazor does not re-render by itself.
            this.StateHasChanged();
        }



        /// <summary>
        /// Keeps IsVisible in step when the dialog closes itself; otherwise the next render would
        /// pass the old Visible value back.
        /// </summary>
        public void VisibleChanged(bool args)
        {
            IsVisible = args;
        }

        public void Discard()
        {
            IsVisible = false;
        }

        public async Task AddProRef()
        {
            // ParentId is loaded from the edited menu when the dialog opens, so saving
            // without a choice keeps the current parent; 0 stands for a top-level menu (null).
            Menu.ParentId = ParentId == 0 ? null : ParentId;
            await DictionaryService.UpdateModuleMenu(Menu);
            // The reload is not filtered by module, so the owner receives every menu.
            ModuleMenus = (await DictionaryService.GetModuleMenus()).ToList();
            ModulesParameter.InvokeAsync(ModuleMenus);
            this.StateHasChanged();
            // The Save click is an EventCallback bound to this component, so a render follows once
            // this handler finishes and hides the dialog.
            IsVisible = false;
        }

        /// <summary>
        /// Hand-built render tree; the sequence numbers are fixed per source position so the
        /// renderer can match frames between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfDialog>(0);
            builder.AddAttribute(1, "ShowCloseIcon", true);
            builder.AddAttribute(2, "Width", "100");
            builder.AddAttribute(3, "AllowDragging", true);
            builder.AddAttribute(4, "Visible", IsVisible);
            builder.AddAttribute(5, "VisibleChanged", EventCallback.Factory.Create<bool>(this, VisibleChanged));
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(7);
                dialog.AddAttribute(8, "Header", (RenderFragment)(header =>
                {
                    header.AddMarkupContent(9, "\n            Choose a Parent\n        ");
                }));
                dialog.AddAttribute(10, "Content", (RenderFragment)(content =>
                {
                    content.OpenElement(11, "div");
                    content.AddAttribute(12, "class", " p-2 d-flex flex-column gap-4");

                    content.OpenComponent<SfComboBox<int, ModuleMenuViewModel>>(13);
                    content.AddAttribute(14, "DataSource", ModuleMenus);
                    content.AddAttribute(15, "Autofill", true);
                    content.AddAttribute(16, "AllowFiltering", true);
                    content.AddAttribute(17, "FloatLabelType", FloatLabelType.Always);
                    // Value, ValueChanged and ValueExpression together form a two-way binding of
                    // ParentId to the combo box.
                    content.AddAttribute(18, "Value", ParentId);
                    content.AddAttribute(19, "ValueChanged", EventCallback.Factory.Create<int>(this, value => ParentId = value));
                    content.AddAttribute(20, "ValueExpression", (Expression<Func<int>>)(() => ParentId));
                    content.AddAttribute(21, "ChildContent", (RenderFragment)(fields =>
                    {
                        fields.OpenComponent<ComboBoxFieldSettings>(22);
                        // Each item shows MenuName, and choosing one writes that menu's Id into
                        // ParentId.
                        fields.AddAttribute(23, "Text", "MenuName");
                        fields.AddAttribute(24, "Value", "Id");
                        fields.CloseComponent();
                    }));
                    content.CloseComponent();

                    content.AddMarkupContent(25, "\n                \n                    ");
                    content.OpenElement(26, "button");
                    content.AddAttribute(27, "class", "Add-Button");
                    content.AddAttribute(28, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddProRef));
                    content.AddContent(29, "Save");
                    content.CloseElement();

                    content.AddMarkupContent(30, "\n                    ");
                    content.OpenElement(31, "button");
                    content.AddAttribute(32, "class", "Add-Button");
                    content.AddAttribute(33, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Discard));
                    content.AddContent(34, "Discard");
                    content.CloseElement();

                    content.CloseElement();
                }));
                dialog.CloseComponent();
            }));
            builder.CloseComponent();

            builder.AddMarkupContent(35, "\n\n\n");
            // Styles the Add-Button class that both dialog buttons use.
            builder.AddMarkupContent(36, "<style>\n\n    .Add-Button{\n        background-color: #2699FB;\n        color: white;\n        border: none;\n        font-size: 1.4rem;\n        padding: 0.4rem 0.8rem;\n        box-shadow: 0px 3px 6px #00000029;\n        border-radius: 0.6rem;\n        font-weight: bold;\n    }\n\n    .content-grid{\n        display: inline-grid;\n        grid-gap: 10px;\n        margin: 10px;\n    }\n\n</style>");
        }
       
    }
}
