/*
 * Shows the email body sentences in an editable grid, together with the email types and a
 * dictionary of translated labels, all loaded once in OnInitializedAsync. The render tree is built
 * by hand. Everything sits inside a Perm component, whose child content receives a permission
 * dictionary: the EDIT key adds the Add toolbar button and unlocks some columns, and the DELETE
 * key adds a delete command column. Nothing inside Perm renders until IsRender is set at the end
 * of initialization, so the grid never binds to lists that are still empty. Saving a batch of grid
 * edits runs through BeforeBatchSaveHandler. It cancels the grid's own save, sends each change to
 * the service and then reloads the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.CustomerRelationships
{
    [Authorize]
    [Layout(typeof(CRLayout))]
    [Route("/EmailPlaceholders")]
    public class EmailPlaceholders: ComponentBase
    {
        [Inject]
        public NavigationManager NavigationManager { get; set; }

        [Inject]
        public EmailPlaceholdersService _EmailPlaceholdersService { get; set; }

        [Inject]
        public IToastService ToastService { get; set; }

        [Inject]
        public IDictionaryService DictionaryService { get; set; }

        [Inject]
        public LanguageHelper _LanguageHelper { get; set; }
        /// <summary>
        /// Looks up the English text as an exact key, including any leading or trailing spaces, and
        /// returns null when the key is absent. Every label is therefore null until the dictionary
        /// has loaded or when a translation is missing.
        /// </summary>
        public string Translate(string Text)
        {
            return Dictionary.GetValueOrDefault(Text);
        }
        /// <summary>
        /// Passed to GridSearchSettings as its Fields, so the search bar only matches against these
        /// three properties.
        /// </summary>
        public string[] SearchCols = new string[] { "TemplateKey", "TextValue", "ForeignTextValue" };
        public List<EmailBodySentenceView> EmailBodySentences { get; set; } = new();
        public List<EmailTypesView> EmailTypes { get; set; } = new();
        /// <summary>
        /// Without EDIT permission, the toolbar has no Add button. BuildRenderTree replaces the
        /// list when EDIT is present and never switches it back to this shorter list.
        /// </summary>
        public List<string> ToolbarAdd { get; set; } = new List<string> { "Update", "Cancel", "ColumnChooser" };
        /// <summary>
        /// Gates the page body in BuildRenderTree. It becomes true only after all three loads in
        /// OnInitializedAsync have finished.
        /// </summary>
        public bool IsRender { get; set; }
        public Dictionary<string, string> Dictionary { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// The three loads run one after another and each is awaited. An exception in any of them
        /// leaves IsRender false, so only the permission wrapper and the style block render.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            this.EmailBodySentences = await this._EmailPlaceholdersService!.GetAllEmailBodySentencesAsync();
            this.EmailTypes = await this._EmailPlaceholdersService!.GetAllEmailTypesAsync();
            Dictionary = await DictionaryService!.GetDictionary(3407);

            IsRender = true;
        }
        /// <summary>
        /// Starts as a placeholder instance. The component reference capture in RenderGrid replaces
        /// it with the rendered grid, which OnSearch and BeforeBatchSaveHandler then act on.
        /// </summary>
        public SfGrid<EmailBodySentenceView> SfGrid { get; set; } = new();
        /// <summary>
        /// Forwards the search bar text to the captured grid, which filters its rows over the
        /// SearchCols fields.
        /// </summary>
        public async void OnSearch(string args)
        {
            await this.SfGrid.SearchAsync(args);
        }
        /// <summary>
        /// Setting Cancel keeps the grid from applying the batch itself. Instead, each record goes
        /// to the service one at a time, in the order adds, deletes, updates, and each call is
        /// awaited before the next one starts.
        /// </summary>
        public async Task BeforeBatchSaveHandler(BeforeBatchSaveArgs<EmailBodySentenceView> args)
        {
            args.Cancel = true;
            // Handle affected records
            List<EmailBodySentenceView> recordToUpdate = args.BatchChanges.ChangedRecords;
            List<EmailBodySentenceView> recordToAdd = args.BatchChanges.AddedRecords;
            List<EmailBodySentenceView> recordToDelete = args.BatchChanges.DeletedRecords;

            foreach (EmailBodySentenceView record in recordToAdd)
            {
                // A new row is rejected when the loaded list already holds a row with the same
                // EmailTypeId and TemplateKey. For example, an existing row with type 2 and key
                // "Name" blocks a new row with type 2 and key "Name", while type 3 with "Name" is
                // added. The check only sees the list as it was last loaded, so rows added earlier
                // in the same batch are not compared.
                if (!EmailBodySentences.Any(b => b.EmailTypeId == record.EmailTypeId && b.TemplateKey == record.TemplateKey))
                    await this._EmailPlaceholdersService.AddEmailBodySentenceAsync(record);
                else
                    ToastService.ShowWarning(Translate("The Key Value ") + "{" + record.TemplateKey + "}" + Translate(" is already translated in the screen ") + "{" + record.TemplateKey + "}" + Translate(" The new translation was ignored"));
            }
            // Deletes and updates are keyed by Id, which is the hidden primary key column that the
            // grid tracks for each row.
            foreach (EmailBodySentenceView record in recordToDelete)
            {
                await this._EmailPlaceholdersService.DeleteEmailBodySentenceAsync(record.Id);
            }
            foreach (EmailBodySentenceView record in recordToUpdate)
            {
                await this._EmailPlaceholdersService.UpdateEmailBodySentenceAsync(record.Id, record);
            }
            // The grid's own save was cancelled, so the list is reloaded from the service to
            // reflect what was actually stored. The grid picks up the new list through its
            // DataSource attribute on the next render.
            this.EmailBodySentences = await this._EmailPlaceholdersService!.GetAllEmailBodySentencesAsync();
            this.SfGrid.EditSettings.ShowConfirmDialog = false;
            // The success toast is shown even when some added rows were skipped with a warning,
            // and its text is not passed through Translate.
            ToastService.ShowSuccess("Changes have been saved successfully");
        }

        /// <summary>
        /// The sequence numbers are fixed per source position and must stay unique and stable, so
        /// that Blazor's diffing matches the same frames across renders. The style block is added
        /// after Perm and outside its child content, so it is emitted whatever the permissions are.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.Perm>(0);
            builder.AddAttribute(1, "RedirectRoute", "");
            builder.AddAttribute(2, "ScreenCode", "CJQTC");
            // Perm calls this fragment with a permission dictionary. Only the presence of a key is
            // checked here, and its value is ignored.
            builder.AddAttribute(3, "ChildContent", new RenderFragment<Dictionary<string, string>>(perms => permBuilder =>
            {
                bool EDIT = perms.ContainsKey("EDIT");
                bool DELETE = perms.ContainsKey("DELETE");
                if (EDIT)
                {
                    // This runs during rendering, before RenderGrid reads ToolbarAdd, so the grid
                    // receives the toolbar that includes Add.
                    ToolbarAdd = new List<string> { "Add", "Update", "Cancel", "ColumnChooser" };
                }
                // While initialization is still running, the permission wrapper renders with no
                // content.
                if (IsRender)
                {
                    permBuilder.OpenComponent<EldeLin.Blazor.Shared.Components.Layouts.PageTemplate>(4);
                    permBuilder.AddAttribute(5, "BodyPadding", "1rem");
                    permBuilder.AddAttribute(6, "TopLeft", new RenderFragment(RenderTopLeft));
                    // The sequence numbers jump because the nested fragments use the ranges in
                    // between: 7 to 24 for the top-left area and 26 to 37 for the bottom-left
                    // area.
                    permBuilder.AddAttribute(25, "BottomLeft", new RenderFragment(RenderBottomLeft));
                    // The permission flags are captured in the lambda, so the columns reflect the
                    // permissions from the same Perm render pass.
                    permBuilder.AddAttribute(38, "ChildContent", new RenderFragment(gridBuilder => RenderGrid(gridBuilder, EDIT, DELETE)));
                    permBuilder.CloseComponent();
                }
            }));
            builder.CloseComponent();
            // Among other rules, this defines the colorRed class that the delete command icon uses
            // and recolours the grid's toolbar buttons.
            builder.AddMarkupContent(174, "<style>\n    .colorBlue {\n        color: #2699FB;\n    }\n\n    .colorRed {\n        color: #DE0F0F;\n    }\n\n    button.e-control.e-btn.e-lib.e-tbar-btn.e-tbtn-txt {\n        background: #000042;\n        color: white !important;\n    }\n\n    .e-toolbar .e-toolbar-item .e-tbar-btn .e-tbar-btn-text {\n        color: #ffffff;\n    }\n\n    .e-toolbar .e-toolbar-item .e-tbar-btn:hover {\n        background: #f07124 !important;\n    }\n</style>");
        }

        /// <summary>
        /// Builds the header area: a breadcrumb with a home icon linking to the root and the
        /// translated page name, followed by a bold h1 title.
        /// </summary>
        private void RenderTopLeft(RenderTreeBuilder builder)
        {
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "d-flex flex-column gap-1");

            builder.OpenComponent<Syncfusion.Blazor.Navigations.SfBreadcrumb>(9);
            builder.AddAttribute(10, "ChildContent", new RenderFragment(itemsBuilder =>
            {
                itemsBuilder.OpenComponent<Syncfusion.Blazor.Navigations.BreadcrumbItems>(11);
                itemsBuilder.AddAttribute(12, "ChildContent", new RenderFragment(itemBuilder =>
                {
                    itemBuilder.OpenComponent<Syncfusion.Blazor.Navigations.BreadcrumbItem>(13);
                    itemBuilder.AddAttribute(14, "IconCss", "e-icons e-home");
                    itemBuilder.AddAttribute(15, "Url", "/");
                    itemBuilder.CloseComponent();

                    itemBuilder.OpenComponent<Syncfusion.Blazor.Navigations.BreadcrumbItem>(17);
                    itemBuilder.AddAttribute(18, "Text", Translate("Email Placeholders"));
                    itemBuilder.CloseComponent();
                }));
                itemsBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<EldeLin.Blazor.Shared.Components.Layouts.Title>(20);
            builder.AddAttribute(21, "ChildContent", new RenderFragment(titleBuilder =>
            {
                titleBuilder.OpenElement(22, "h1");
                titleBuilder.AddAttribute(23, "class", "fw-bold");
                titleBuilder.AddContent(24, Translate("Email Placeholder Dictionary"));
                titleBuilder.CloseElement();
            }));
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// Builds a warning banner under the header that tells users to change template keys only
        /// when necessary.
        /// </summary>
        private void RenderBottomLeft(RenderTreeBuilder builder)
        {
            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "d-flex justify-content-start");
            builder.AddAttribute(28, "style", "align-items: center;  padding: 1.5rem 0;");
            builder.AddMarkupContent(29, "<i class=\"fa-solid fa-warning\" aria-hidden=\"true\" style=\"font-size: 2.5rem; color: #ffb818;\"></i>\n                    ");
            builder.OpenElement(30, "h2");
            builder.AddAttribute(31, "style", "padding: 0 1rem; margin: 0; display: inline-block; font-weight: normal;");
            builder.OpenElement(32, "span");
            builder.AddAttribute(33, "style", "color: #ffb818; font-weight: bold;");
            builder.AddContent(34, Translate("Warning"));
            builder.AddContent(35, ":");
            builder.CloseElement();
            builder.AddContent(36, " ");
            builder.AddContent(37, Translate("Please change the key ONLY when absolutely necessary"));
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Binds the grid to EmailBodySentences and configures it as follows: sorted by Id
        /// descending, 30 rows per page, Excel-style filtering, search over SearchCols, a search
        /// bar in the toolbar and batch editing. The canEdit and canDelete flags only reach the
        /// column definitions.
        /// </summary>
        private void RenderGrid(RenderTreeBuilder builder, bool canEdit, bool canDelete)
        {
            builder.OpenComponent<SfGrid<EmailBodySentenceView>>(39);
            builder.AddAttribute(40, "DataSource", EmailBodySentences);
            builder.AddAttribute(41, "ShowColumnChooser", true);
            builder.AddAttribute(42, "AllowTextWrap", true);
            builder.AddAttribute(43, "AllowSorting", true);
            builder.AddAttribute(44, "EnableAdaptiveUI", true);
            builder.AddAttribute(45, "AdaptiveUIMode", AdaptiveMode.Mobile);
            builder.AddAttribute(46, "RowRenderingMode", RowDirection.Vertical);
            builder.AddAttribute(47, "AllowFiltering", true);
            builder.AddAttribute(48, "AllowPaging", true);
            builder.AddAttribute(49, "Toolbar", ToolbarAdd);
            builder.AddAttribute(50, "ChildContent", new RenderFragment(settingsBuilder =>
            {
                settingsBuilder.OpenComponent<GridSortSettings>(51);
                settingsBuilder.AddAttribute(52, "ChildContent", new RenderFragment(sortBuilder =>
                {
                    sortBuilder.OpenComponent<GridSortColumns>(53);
                    sortBuilder.AddAttribute(54, "ChildContent", new RenderFragment(columnBuilder =>
                    {
                        columnBuilder.OpenComponent<GridSortColumn>(55);
                        columnBuilder.AddAttribute(56, "Field", "Id");
                        columnBuilder.AddAttribute(57, "Direction", SortDirection.Descending);
                        columnBuilder.CloseComponent();
                    }));
                    sortBuilder.CloseComponent();
                }));
                settingsBuilder.CloseComponent();

                settingsBuilder.OpenComponent<GridPageSettings>(59);
                settingsBuilder.AddAttribute(60, "PageSize", 30);
                settingsBuilder.CloseComponent();

                settingsBuilder.OpenComponent<GridSearchSettings>(62);
                // Restricts grid searching to the three text fields, so Id and the email type name
                // are not searched.
                settingsBuilder.AddAttribute(63, "Fields", SearchCols);
                settingsBuilder.CloseComponent();

                settingsBuilder.OpenComponent<Syncfusion.Blazor.Navigations.SfToolbar>(65);
                settingsBuilder.AddAttribute(66, "ChildContent", new RenderFragment(toolbarBuilder =>
                {
                    toolbarBuilder.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItems>(67);
                    toolbarBuilder.AddAttribute(68, "ChildContent", new RenderFragment(itemBuilder =>
                    {
                        itemBuilder.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(69);
                        itemBuilder.AddAttribute(70, "Type", Syncfusion.Blazor.Navigations.ItemType.Input);
                        itemBuilder.AddAttribute(71, "Align", Syncfusion.Blazor.Navigations.ItemAlign.Right);
                        itemBuilder.AddAttribute(72, "Template", new RenderFragment(searchBuilder =>
                        {
                            searchBuilder.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.SearchBar2>(73);
                            searchBuilder.AddAttribute(74, "PlaceHolder", Translate("Search"));
                            // The search bar's change event calls OnSearch, which passes the text
                            // to the captured grid.
                            searchBuilder.AddAttribute(75, "OnChange", EventCallback.Factory.Create<string>(this, OnSearch));
                            searchBuilder.CloseComponent();
                        }));
                        itemBuilder.CloseComponent();
                    }));
                    toolbarBuilder.CloseComponent();
                }));
                settingsBuilder.CloseComponent();

                settingsBuilder.OpenComponent<GridEditSettings>(77);
                // These settings allow editing, deleting and adding whatever the permissions are.
                // Permissions act only through the columns' AllowEditing, the Add toolbar button
                // and the presence of the delete column.
                settingsBuilder.AddAttribute(78, "ShowConfirmDialog", true);
                settingsBuilder.AddAttribute(79, "AllowEditing", true);
                settingsBuilder.AddAttribute(80, "AllowDeleting", true);
                settingsBuilder.AddAttribute(81, "AllowAdding", true);
                settingsBuilder.AddAttribute(82, "AllowEditOnDblClick", true);
                // In batch mode, edits collect on the client until the user presses Update, which
                // raises OnBatchSave with every added, changed and deleted row.
                settingsBuilder.AddAttribute(83, "Mode", EditMode.Batch);
                settingsBuilder.CloseComponent();

                settingsBuilder.OpenComponent<GridFilterSettings>(85);
                settingsBuilder.AddAttribute(86, "Type", Syncfusion.Blazor.Grids.FilterType.Excel);
                settingsBuilder.CloseComponent();

                settingsBuilder.OpenComponent<GridEvents<EmailBodySentenceView>>(88);
                // Connects the batch save to BeforeBatchSaveHandler, which replaces the grid's
                // default persistence.
                settingsBuilder.AddAttribute(89, "OnBatchSave", EventCallback.Factory.Create<BeforeBatchSaveArgs<EmailBodySentenceView>>(this, BeforeBatchSaveHandler));
                settingsBuilder.CloseComponent();

                settingsBuilder.OpenComponent<GridColumns>(91);
                settingsBuilder.AddAttribute(92, "ChildContent", new RenderFragment(columnsBuilder => RenderColumns(columnsBuilder, canEdit, canDelete)));
                settingsBuilder.CloseComponent();
            }));
            // Stores the rendered grid instance in SfGrid after each render. OnSearch and the save
            // handler rely on this reference.
            builder.AddComponentReferenceCapture(172, value => SfGrid = (SfGrid<EmailBodySentenceView>)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Defines the grid columns. Some columns depend on the caller's permission flags and on
        /// the language direction, as the individual columns show.
        /// </summary>
        private void RenderColumns(RenderTreeBuilder builder, bool canEdit, bool canDelete)
        {
            // The hidden Id column is the primary key, which batch editing needs in order to
            // identify changed and deleted rows. The column is also kept out of the column
            // chooser.
            builder.OpenComponent<GridColumn>(93);
            builder.AddAttribute(94, "Visible", false);
            builder.AddAttribute(95, "IsPrimaryKey", true);
            builder.AddAttribute(96, "ShowInColumnChooser", false);
            builder.AddAttribute(97, "Field", "Id");
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(99);
            builder.AddAttribute(100, "AllowEditing", canEdit);
            // In a right-to-left language the column binds to the foreign name, and otherwise to
            // the plain name. The cell template below makes the same choice.
            builder.AddAttribute(101, "Field", _LanguageHelper.IsRTL ? "EmailForeignName" : "EmailName");
            builder.AddAttribute(102, "HeaderText", Translate("Email Type Name"));
            builder.AddAttribute(103, "TextAlign", TextAlign.Center);
            builder.AddAttribute(104, "ValidationRules", new ValidationRules { Required = true });
            builder.AddAttribute(105, "Template", new RenderFragment<object>(context => cellBuilder =>
            {
                if (context is EmailBodySentenceView sentence)
                {
                    cellBuilder.OpenElement(106, "h4");
                    cellBuilder.AddAttribute(107, "style", "color: blue;");
                    cellBuilder.AddContent(108, _LanguageHelper.IsRTL ? sentence.EmailForeignName : sentence.EmailName);
                    cellBuilder.CloseElement();
                }
            }));
            // Editing shows a combo box of email types bound to EmailTypeId, listing each type by
            // Name and storing its Id.
            builder.AddAttribute(109, "EditTemplate", new RenderFragment<object>(context => editBuilder =>
            {
                if (context is EmailBodySentenceView sentence)
                {
                    editBuilder.OpenComponent<Syncfusion.Blazor.DropDowns.SfComboBox<int, EmailTypesView>>(110);
                    editBuilder.AddAttribute(111, "DataSource", EmailTypes);
                    editBuilder.AddAttribute(112, "ShowClearButton", false);
                    editBuilder.AddAttribute(113, "Autofill", true);
                    editBuilder.AddAttribute(114, "AllowFiltering", true);
                    editBuilder.AddAttribute(115, "Enabled", true);
                    editBuilder.AddAttribute(116, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                    editBuilder.AddAttribute(117, "Value", sentence.EmailTypeId);
                    editBuilder.AddAttribute(118, "ValueChanged", EventCallback.Factory.Create<int>(this, value => sentence.EmailTypeId = value));
                    editBuilder.AddAttribute(119, "ValueExpression", (Expression<Func<int>>)(() => sentence.EmailTypeId));
                    editBuilder.AddAttribute(120, "ChildContent", new RenderFragment(comboBuilder =>
                    {
                        comboBuilder.OpenComponent<Syncfusion.Blazor.DropDowns.ComboBoxEvents<int, EmailTypesView>>(121);
                        // Selecting an item also copies its Name into EmailName, so the row
                        // displays the new type's name. EmailForeignName is not updated here.
                        comboBuilder.AddAttribute(122, "OnValueSelect", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<EmailTypesView>>(this, selectArgs => sentence.EmailName = selectArgs.ItemData.Name));
                        comboBuilder.CloseComponent();

                        comboBuilder.OpenComponent<Syncfusion.Blazor.DropDowns.ComboBoxFieldSettings>(124);
                        comboBuilder.AddAttribute(125, "Text", "Name");
                        comboBuilder.AddAttribute(126, "Value", "Id");
                        comboBuilder.CloseComponent();
                    }));
                    editBuilder.CloseComponent();
                }
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(128);
            builder.AddAttribute(129, "Field", "TemplateKey");
            builder.AddAttribute(130, "AllowSearching", true);
            builder.AddAttribute(131, "HeaderText", Translate("Template Key"));
            builder.AddAttribute(132, "ValidationRules", new ValidationRules { Required = true });
            builder.AddAttribute(133, "Visible", true);
            builder.AddAttribute(134, "AllowEditing", canEdit);
            // The cell displays TemplateKeyPlaceholder, while the value that is edited and
            // validated is TemplateKey.
            builder.AddAttribute(135, "Template", new RenderFragment<object>(context => cellBuilder =>
            {
                if (context is EmailBodySentenceView sentence)
                {
                    cellBuilder.OpenElement(136, "h4");
                    cellBuilder.AddContent(137, sentence.TemplateKeyPlaceholder);
                    cellBuilder.CloseElement();
                }
            }));
            builder.CloseComponent();

            // This column and the foreign value column set no AllowEditing attribute, so they stay
            // editable without EDIT permission. Both are required on save.
            builder.OpenComponent<GridColumn>(139);
            builder.AddAttribute(140, "Field", "TextValue");
            builder.AddAttribute(141, "AllowSearching", true);
            builder.AddAttribute(142, "HeaderText", Translate("Key Value"));
            builder.AddAttribute(143, "ValidationRules", new ValidationRules { Required = true });
            builder.AddAttribute(144, "Visible", true);
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(146);
            builder.AddAttribute(147, "Field", "ForeignTextValue");
            builder.AddAttribute(148, "AllowSearching", true);
            builder.AddAttribute(149, "ValidationRules", new ValidationRules { Required = true });
            builder.AddAttribute(150, "HeaderText", Translate("Key Foreign Value"));
            builder.AddAttribute(151, "Visible", true);
            builder.CloseComponent();

            // Language code is read-only and cannot be filtered. Its edit template shows the
            // current value as blue text instead of an input.
            builder.OpenComponent<GridColumn>(153);
            builder.AddAttribute(154, "AllowEditing", false);
            builder.AddAttribute(155, "Field", "LanguageCode");
            builder.AddAttribute(156, "AllowFiltering", false);
            builder.AddAttribute(157, "HeaderText", Translate("Language Code"));
            builder.AddAttribute(158, "TextAlign", TextAlign.Center);
            builder.AddAttribute(159, "Width", "130px");
            builder.AddAttribute(160, "EditTemplate", new RenderFragment<object>(context => editBuilder =>
            {
                if (context is EmailBodySentenceView sentence)
                {
                    editBuilder.OpenElement(161, "h3");
                    editBuilder.AddAttribute(162, "style", "color: blue;");
                    editBuilder.AddContent(163, sentence.LanguageCode);
                    editBuilder.CloseElement();
                }
            }));
            builder.CloseComponent();

            // The delete command column is added only when the permission dictionary contains
            // DELETE.
            if (canDelete)
            {
                builder.OpenComponent<GridColumn>(164);
                builder.AddAttribute(165, "Width", "125px");
                builder.AddAttribute(166, "ChildContent", new RenderFragment(commandsBuilder =>
                {
                    commandsBuilder.OpenComponent<GridCommandColumns>(167);
                    commandsBuilder.AddAttribute(168, "ChildContent", new RenderFragment(commandBuilder =>
                    {
                        commandBuilder.OpenComponent<GridCommandColumn>(169);
                        commandBuilder.AddAttribute(170, "Type", CommandButtonType.Delete);
                        commandBuilder.AddAttribute(171, "ButtonOption", new CommandButtonOptions
                        {
                            IconCss = "e-icons e-delete colorRed",
                            CssClass = "e-flat",
                            Content = Translate("Delete")
                        });
                        commandBuilder.CloseComponent();
                    }));
                    commandsBuilder.CloseComponent();
                }));
                builder.CloseComponent();
            }
        }
    }
}
