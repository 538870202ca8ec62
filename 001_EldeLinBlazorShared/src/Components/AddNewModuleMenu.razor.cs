/*
 * Shows a dialog for creating a module menu entry, either top-level (ParentId 0) or a child of an
 * existing menu, together with its Arabic translation. OpenDialog loads menus, modules and screens
 * from the dictionary service, presets the module code for a child entry and makes the dialog
 * visible. The render tree binds the form inputs straight onto Module and Translation. Saving
 * works out an ordinal, stores the menu, then stores the translation keyed by the new menu's Id,
 * reloads the menus and passes them back through ModulesParameter. Typing an unknown screen name
 * in the screen combo box offers to create that screen, with four claims, on the spot.
 */
using BlazorInputFile;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Buttons;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.JSInterop;
using Syncfusion.Blazor.TreeGrid;
using Syncfusion.XlsIO;

namespace EldeLin.Blazor.Shared.Components
{
    /// <summary>
    /// Reachable at /AddNewModuleMenu only by authenticated users; when embedded, the host supplies
    /// ParentId and ModulesParameter and calls OpenDialog.
    /// </summary>
    [Authorize]
    [Route("/AddNewModuleMenu")]
    public class AddNewModuleMenu : ComponentBase
    {
        /// <summary>
        /// Full menu list from the service, reloaded by OpenDialog and both before and after a
        /// save; the header and the ordinal calculation read from it.
        /// </summary>
        public IEnumerable<ModuleMenuViewModel> Modules { get; set; } = new List<ModuleMenuViewModel>();
        /// <summary>
        /// Source of the module combo box, which shows ModuleName and writes the chosen ModuleCode
        /// into Module.
        /// </summary>
        public List<ModuleViewModel> ParentModules { get; set; } = new List<ModuleViewModel>();
        /// <summary>
        /// Arabic text bound to the last text box; Id, ModuleMenuId and Lang are filled in only at
        /// save time.
        /// </summary>
        public ModuleMenuDictionaryViewModel Translation { get; set; } = new ModuleMenuDictionaryViewModel();
        /// <summary>
        /// Source of the screen combo box; AddItem appends screens created from the dialog.
        /// </summary>
        public List<ScreenViewModel> Screens { get; set; } = new List<ScreenViewModel>();
        /// <summary>
        /// Menu being built, bound field by field to the form; this class never replaces the
        /// instance, so values from one save are still there the next time the dialog opens.
        /// </summary>
        public ModuleMenuViewModel Module { get; set; } = new ModuleMenuViewModel();
        public bool IsVisible { get; set; }
        /// <summary>
        /// Set to true by CheckNull once name, path and module code are all non-null, and never set
        /// back to false here.
        /// </summary>
        bool ShowAddButtom { get; set; }
        /// <summary>
        /// Last text typed into the screen combo filter; AddItem uses it as the new screen's name.
        /// </summary>
        string Custom { get; set; }
        /// <summary>
        /// Receives the reloaded menu list after a successful save so the host can refresh.
        /// </summary>
        [Parameter] public EventCallback<IEnumerable<ModuleMenuViewModel>> ModulesParameter { get; set; }
        [Inject] public IDictionaryService DictionaryService { get; set; }


        /// <summary>
        /// 0 means a new top-level menu; any other value is the Id of the menu that gets the new
        /// child.
        /// </summary>
        [Parameter] public int ParentId { get; set; }

        /// <summary>
        /// The sequence numbers 0 to 91 are spread across this method, BuildHeader and
        /// BuildContent; each must stay unique and fixed so Blazor's diffing matches frames between
        /// renders. Visibility is two-way: the dialog reads IsVisible and reports closes through
        /// VisibleChanged.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfDialog>(0);
            builder.AddAttribute(1, "ShowCloseIcon", true);
            builder.AddAttribute(2, "Width", "300");
            builder.AddAttribute(3, "AllowDragging", true);
            builder.AddAttribute(4, "Visible", IsVisible);
            builder.AddAttribute(5, "VisibleChanged", EventCallback.Factory.Create<bool>(this, VisibleChanged));
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogTemplates>(7);
                dialogBuilder.AddAttribute(8, "Header", (RenderFragment)BuildHeader);
                dialogBuilder.AddAttribute(13, "Content", (RenderFragment)BuildContent);
                dialogBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(90, "\n\n\n");
            // Emitted as markup beside the dialog; it styles the Save and Discard buttons through
            // the Add-Button class.
            builder.AddMarkupContent(91, "<style>\n\n    .Add-Button{\n        background-color: #2699FB;\n        color: white;\n        border: none;\n        font-size: 1.4rem;\n        padding: 0.4rem 0.8rem;\n        box-shadow: 0px 3px 6px #00000029;\n        border-radius: 0.6rem;\n        font-weight: bold;\n    }\n\n    .content-grid{\n        display: inline-grid;\n        grid-gap: 10px;\n        margin: 10px;\n    }\n\n</style>");
        }

        private void BuildHeader(RenderTreeBuilder builder)
        {
            // With ParentId 0 a fixed heading is shown; otherwise the heading names the parent,
            // for example "Add New Child for Sales" when the menu with Id ParentId is named Sales.
            if (ParentId == 0)
            {
                builder.AddMarkupContent(9, "<h1>Add New Parent</h1>");
                return;
            }

            builder.OpenElement(10, "h1");
            builder.AddContent(11, "Add New Child for ");
            // Depends on Modules holding a menu whose Id equals ParentId, which OpenDialog loads
            // before showing the dialog.
            builder.AddContent(12, Modules.FirstOrDefault(b => b.Id == ParentId).MenuName);
            builder.CloseElement();
        }

        private void BuildContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", " p-2 d-flex flex-column gap-4");

            builder.OpenComponent<SfComboBox<string, ModuleViewModel>>(16);
            builder.AddAttribute(17, "DataSource", ParentModules);
            builder.AddAttribute(18, "Autofill", true);
            builder.AddAttribute(19, "AllowFiltering", true);
            builder.AddAttribute(20, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
            builder.AddAttribute(21, "Value", Module.ModuleCode);
            // Selecting a module writes its code into Module.ModuleCode; for a child, OpenDialog
            // has already set this from the parent.
            builder.AddAttribute(22, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Module.ModuleCode = value));
            builder.AddAttribute(23, "ValueExpression", (Expression<Func<string>>)(() => Module.ModuleCode));
            builder.AddAttribute(24, "ChildContent", (RenderFragment)(fieldBuilder =>
            {
                fieldBuilder.OpenComponent<ComboBoxFieldSettings>(25);
                fieldBuilder.AddAttribute(26, "Text", "ModuleName");
                fieldBuilder.AddAttribute(27, "Value", "ModuleCode");
                fieldBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(28, "\n                    ");

            builder.OpenComponent<SfTextBox>(29);
            builder.AddAttribute(30, "Enabled", true);
            // Each of the three text boxes re-runs CheckNull on change, so the flag reflects
            // whichever field was filled last.
            builder.AddAttribute(31, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, CheckNull));
            builder.AddAttribute(32, "Placeholder", "Enter Menu Name");
            builder.AddAttribute(33, "Value", Module.MenuName);
            builder.AddAttribute(34, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Module.MenuName = value));
            builder.AddAttribute(35, "ValueExpression", (Expression<Func<string>>)(() => Module.MenuName));
            builder.CloseComponent();
            builder.AddMarkupContent(36, "\n                    ");

            builder.OpenComponent<SfTextBox>(37);
            builder.AddAttribute(38, "Enabled", true);
            builder.AddAttribute(39, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, CheckNull));
            builder.AddAttribute(40, "Placeholder", "Enter Menu Path");
            builder.AddAttribute(41, "Value", Module.MenuPath);
            builder.AddAttribute(42, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Module.MenuPath = value));
            builder.AddAttribute(43, "ValueExpression", (Expression<Func<string>>)(() => Module.MenuPath));
            builder.CloseComponent();
            builder.AddMarkupContent(44, "\n                ");

            // The screen value is a nullable int, so the combo can start with no screen selected;
            // the Filtering event records what was typed, and the empty-result template offers to
            // create that screen.
            builder.OpenComponent<SfComboBox<int?, ScreenViewModel>>(45);
            builder.AddAttribute(46, "DataSource", Screens);
            builder.AddAttribute(47, "Autofill", true);
            builder.AddAttribute(48, "AllowFiltering", true);
            builder.AddAttribute(49, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
            builder.AddAttribute(50, "Value", Module.ScreenId);
            builder.AddAttribute(51, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Module.ScreenId = value));
            builder.AddAttribute(52, "ValueExpression", (Expression<Func<int?>>)(() => Module.ScreenId));
            builder.AddAttribute(53, "ChildContent", (RenderFragment)(comboBuilder =>
            {
                comboBuilder.OpenComponent<ComboBoxFieldSettings>(54);
                comboBuilder.AddAttribute(55, "Text", "ScreenName");
                comboBuilder.AddAttribute(56, "Value", "Id");
                comboBuilder.CloseComponent();
                comboBuilder.AddMarkupContent(57, "\n                    ");

                comboBuilder.OpenComponent<ComboBoxEvents<int?, ScreenViewModel>>(58);
                comboBuilder.AddAttribute(59, "Filtering", EventCallback.Factory.Create<FilteringEventArgs>(this, OnFiltering));
                comboBuilder.CloseComponent();
                comboBuilder.AddMarkupContent(60, "\n                    ");

                comboBuilder.OpenComponent<ComboBoxTemplates<ScreenViewModel>>(61);
                comboBuilder.AddAttribute(62, "NoRecordsTemplate", (RenderFragment)(templateBuilder =>
                {
                    templateBuilder.OpenElement(63, "div");
                    templateBuilder.AddMarkupContent(64, "<div id=\"nodata\">No matched item, do you want to add it as new item in list?</div>\n                                ");
                    // Opened as a plain element, not a component, so it renders as an HTML tag
                    // named SfButton; the onclick handler still reaches AddItem.
                    templateBuilder.OpenElement(65, "SfButton");
                    templateBuilder.AddAttribute(66, "id", "btn");
                    templateBuilder.AddAttribute(67, "class", "e-control e-btn");
                    templateBuilder.AddAttribute(68, "style", "margin-top: 10px");
                    templateBuilder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(69, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, AddItem));
                    templateBuilder.AddContent(70, "Add New Screen");
                    templateBuilder.CloseElement();
                    templateBuilder.CloseElement();
                }));
                comboBuilder.CloseComponent();
            }));
            // Keeps the combo instance in ComboObj so AddItem can push the new item into its list
            // and close its popup.
            builder.AddComponentReferenceCapture(71, value => ComboObj = (SfComboBox<int?, ScreenViewModel>)value);
            builder.CloseComponent();
            builder.AddMarkupContent(72, "\n                    ");

            builder.OpenComponent<SfTextBox>(73);
            builder.AddAttribute(74, "Enabled", true);
            builder.AddAttribute(75, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, CheckNull));
            builder.AddAttribute(76, "Placeholder", "Enter Arabic Translation");
            builder.AddAttribute(77, "Value", Translation.KeyName);
            builder.AddAttribute(78, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Translation.KeyName = value));
            builder.AddAttribute(79, "ValueExpression", (Expression<Func<string>>)(() => Translation.KeyName));
            builder.CloseComponent();
            builder.AddMarkupContent(80, "\n                    ");

            builder.OpenElement(81, "button");
            builder.AddAttribute(82, "class", "Add-Button");
            // Save runs AddProRef; the button is active whether or not CheckNull has passed.
            builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(83, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, AddProRef));
            builder.AddContent(84, "Save");
            builder.CloseElement();
            builder.AddMarkupContent(85, "\n                    ");

            builder.OpenElement(86, "button");
            builder.AddAttribute(87, "class", "Add-Button");
            builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(88, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Discard));
            builder.AddContent(89, "Discard");
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Stores the typed text for AddItem; setting PreventDefaultAction to false leaves the
        /// combo box's own filtering in effect.
        /// </summary>
        async Task OnFiltering(FilteringEventArgs args)
        {
            Custom = args.Text;
            args.PreventDefaultAction = false;

            Query query = new Query().Where(new WhereFilter()
            {
                Field = "Name",
                Operator = "contains",
                value = args.Text,
                IgnoreCase = true
            });
        }

        SfComboBox<int?, ScreenViewModel> ComboObj;

        /// <summary>
        /// The three lists are fetched one after another. For a child entry the parent's module
        /// code is copied into Module before the dialog is shown.
        /// </summary>
        public async Task OpenDialog()
        {

            Modules = await DictionaryService.GetModuleMenus();
            this.ParentModules = (await DictionaryService.GetAllModules()).ToList();
            Screens = (await DictionaryService.GetAllScreens()).ToList();
            if (ParentId != 0)
            {
                if (ParentId != 0)
                {
                    // Example: ParentId 7, where menu 7 has module code FIN, presets the module
                    // combo to FIN.
                    Module.ModuleCode = Modules.FirstOrDefault(b => b.Id == ParentId).ModuleCode;
                }
            }
            IsVisible = true;

            // Re-renders so the dialog appears already populated with the loaded lists.
            StateHasChanged();
        }

        /// <summary>
        /// Returns five letters, each drawn from A to Z, giving 26^5 = 11,881,376 possible codes; a
        /// new Random is created on every call.
        /// </summary>
        private string GenerateCode()
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            int length = 5;
            Random random = new Random();
            StringBuilder stringBuilder = new StringBuilder(length);

            for (int i = 0; i < length; i++)
            {
                stringBuilder.Append(chars[random.Next(chars.Length)]);
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Builds a screen of type 1 from the filter text and the current module code, shows it in
        /// the combo, then saves it. It then creates four claims for it and selects it for the menu
        /// being built.
        /// </summary>
        private async Task AddItem()
        {
            var customData = new ScreenViewModel
                {
                    ScreenName = Custom,
                    Id = 0,
                    ScreenCode = GenerateCode(),
                    ModuleCode =Module.ModuleCode,
                    ScreenTypeId = 1
                };

            // The item appears in the combo and in Screens with Id 0 first; the same object later
            // receives the server Id, so both lists see the update.
            await ComboObj.AddItemsAsync(new List<ScreenViewModel> { customData }, null);
            Screens.Add(customData);
            await ComboObj.HidePopupAsync();
            var NewScreen = await DictionaryService.AddNewScreen(customData);
            customData.Id = NewScreen.Id;

            // The claims use the code, Id and name returned by the service, not the locally
            // generated values, pairing ClaimTypeId 1 to 4 with VIEW, ADD, EDIT and DELETE.
            ScreenClaimDto ViewClaim = new ScreenClaimDto
                {
                    Id = 0,
                    ScreenCode = NewScreen.ScreenCode,
                    ScreenId = NewScreen.Id,
                    ClaimName = "View " + NewScreen.ScreenName,
                    ClaimType = "VIEW",
                    ClaimTypeId = 1
            };

            ScreenClaimDto AddClaim = new ScreenClaimDto
                {
                    Id = 0,
                    ScreenCode = NewScreen.ScreenCode,
                    ScreenId = NewScreen.Id,
                    ClaimName = "Add " +  NewScreen.ScreenName,
                    ClaimType = "ADD",
                    ClaimTypeId = 2
            };

            ScreenClaimDto EditClaim = new ScreenClaimDto
                {
                    Id = 0,
                    ScreenCode = NewScreen.ScreenCode,
                    ScreenId = NewScreen.Id,
                    ClaimName = "Edit " + NewScreen.ScreenName,
                    ClaimType = "EDIT",
                    ClaimTypeId = 3
            };

            ScreenClaimDto DeleteClaim = new ScreenClaimDto
                {
                    Id = 0,
                    ScreenCode = NewScreen.ScreenCode,
                    ScreenId = NewScreen.Id,
                    ClaimName = "Delete " +  NewScreen.ScreenName,
                    ClaimType = "DELETE",
                    ClaimTypeId = 4
                };


           // The claims are stored one at a time, each awaited, in the order Add, Edit, View,
           // Delete, each with 0 as the second argument.
           await DictionaryService.AddNewScreenClaim(AddClaim, 0);
           await DictionaryService.AddNewScreenClaim(EditClaim, 0);
           await DictionaryService.AddNewScreenClaim(ViewClaim, 0);
           await DictionaryService.AddNewScreenClaim(DeleteClaim, 0);

            // Selects the new screen as the screen for the menu being built.
            Module.ScreenId = NewScreen.Id;
        }

        /// <summary>
        /// Keeps IsVisible in step when the dialog closes itself, for example through its close
        /// icon.
        /// </summary>
        public void VisibleChanged(bool args)
        {
            IsVisible = args;
        }
        /// <summary>
        /// Hides the dialog only; whatever was typed into Module and Translation stays.
        /// </summary>
        public void Discard()
        {
            IsVisible = false;
        }
        /// <summary>
        /// Only null blocks the flag, so an empty string counts as filled.
        /// </summary>
        public void CheckNull()
        {
            if (Module.MenuName != null && Module.MenuPath != null && Module.ModuleCode != null)
            {
                ShowAddButtom = true;
            }
        }

        /// <summary>
        /// Reloads the menus so the ordinal counts current data, then saves the menu and its
        /// translation, hides the dialog and reports the new list. Example: a top-level menu for
        /// module FIN with two existing top-level FIN menus gets Ordinal 3; a child of menu 7 that
        /// already has four children gets Ordinal 5.
        /// </summary>
        public async Task AddProRef()
        {
            Modules = await DictionaryService.GetModuleMenus();
            var ExistedParents = Modules.Where(b => b.ParentId == null && b.ModuleCode == Module.ModuleCode);

            if (ParentId == 0)
            {
                Module.ParentId = null;
                if (Modules != null)
                {
                    Module.Ordinal = (byte?)(ExistedParents.Count() + 1);
                }
                else
                {
                    Module.Ordinal = 1;
                }
            }
            else
            {
                Module.ParentId = ParentId;
                var existedChilds = Modules.Where(b => b.ParentId == ParentId);
                if (existedChilds != null)
                {
                    Module.Ordinal = (byte?)(existedChilds.Count() + 1);
                }

                else
                {
                    Module.Ordinal = 1;
                }
            }
            
            // The menu must be saved first, because the translation needs the Id the service
            // returns.
            var Model = await DictionaryService.AddNewModuleMenu(Module);

            Translation.Id = 0;
            Translation.ModuleMenuId = Model.Id;
            // Every translation saved here is marked as Arabic, matching the "Enter Arabic
            // Translation" field.
            Translation.Lang = "AR";
            await DictionaryService.AddNewModuleMenuDictionary(Translation);
            IsVisible = false;

            // Reloaded again so the host receives the new menu with its server-assigned values;
            // the callback is started without being awaited.
            Modules = await DictionaryService.GetModuleMenus();
            ModulesParameter.InvokeAsync(Modules);
            StateHasChanged();
        }
    }
}
