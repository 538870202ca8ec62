/*
 * Shows a page, gated by permissions, that lists screen explanations in a Syncfusion grid fed by a
 * Web API endpoint, and lets permitted users add or edit a record in a dialog with a screen picker
 * and two rich-text tabs. OnInitializedAsync loads the localized text dictionary and the screen
 * list, then sets Cdic so the render fragment stops returning empty output. Grid actions go
 * through ActionBeginHandler: a save request calls the injected ScreenExplanationView service's
 * Add or Update and then pushes the change into the grid, while a delete request is cancelled and
 * handed to a confirmation modal whose answer arrives in Confirmdelete. The search box rebuilds
 * GridQuery with an Id parameter that the grid sends with its data requests. The dialog header and
 * its Save button share SaveButtonText, which GetHeaderText sets.
 */
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Blazored.Toast.Services;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using Blazored.Toast;

using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.DropDowns;
using System.Collections;
using System.Linq;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.Services;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Layouts;
using Syncfusion.Blazor.Cards;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor;

namespace EldeLin.Blazor.Shared.Pages.Explanation
{

    [Authorize]
    [Layout(typeof(EldeLin.Blazor.Shared.Shared.UserMLayout))]
    [Route("/ScreenExplanation")]
    public class ScreenExplanation:ComponentBase
    {
        [Inject]
        public IAuthService authService { get; set; }
        /// <summary>
        /// Used only as a data service here: its Add, Update and Delete calls persist changes,
        /// apart from the row objects the grid edits.
        /// </summary>
        [Inject]
        public ScreenExplanationView _ScreenExplanationView { get; set; }
        [Inject]
        private HttpClient Http { get; set; }
        [Inject]
        public IToastService toastService { get; set; }
        [CascadingParameter]
        public string ApiAddress { get; set; } = string.Empty;

        [Inject]
        public LanguageHelper _languageHelper { get; set; }
        /// <summary>
        /// Defaults to a new Error when no cascading value is supplied; each catch block in this
        /// page reports through its ProcessError together with the RTL flag.
        /// </summary>
        [CascadingParameter]
        public Error Error { get; set; } = new Error();
        [Inject]
        public IDictionaryService DictionaryService { get; set; }
        /// <summary>
        /// Replaced by the reference capture during render; Cancel, Save, Confirmdelete and
        /// ActionBeginHandler call methods on it, so they depend on the grid having been rendered.
        /// </summary>
        public SfGrid<ScreenExplanationView> ScreenExplanationGrid { get; set; } = new SfGrid<ScreenExplanationView>();
        /// <summary>
        /// Stays false until both the dictionary and the screen list have loaded; while false the
        /// render fragment returns at once, so no SEDictionary lookup runs against a dictionary
        /// that is still null.
        /// </summary>
        public bool Cdic;
        /// <summary>
        /// Keys are English phrases used as lookup keys; the indexer throws KeyNotFoundException
        /// for any phrase the loaded dictionary lacks.
        /// </summary>
        public Dictionary<string, string> SEDictionary { get; set; }
        /// <summary>
        /// Data source for the dialog's combo box, which shows ScreenName and writes the chosen Id
        /// into the record's ScreenId.
        /// </summary>
        public List<ScreenViewModel> screens { get; set; } = new List<ScreenViewModel>();
        public List<ScreenExplanationView> scExpHeader { get; set; } = new List<ScreenExplanationView>();
        /// <summary>
        /// Holds the row whose delete request was intercepted, so Confirmdelete knows which Id to
        /// delete once the user confirms.
        /// </summary>
        public ScreenExplanationView DataToDelete { get; set; }
        /// <summary>
        /// Written by GetHeaderText when the dialog header renders and read by the footer's Save
        /// button, so the button shows whatever text the header last chose.
        /// </summary>
        public string SaveButtonText { get; set; } = string.Empty;
        public DeleteConfirmModal DeleteConfirmation { get; set; }
        /// <summary>
        /// Null until the first search input; after that it carries the Id parameter for the grid's
        /// requests.
        /// </summary>
        public Query GridQuery { get; set; }
        public SfTextBox SearchBox { get; set; } = new SfTextBox();
        /// <summary>
        /// Set to a single Add item during render when the permissions contain ADD; otherwise it
        /// keeps its current value.
        /// </summary>
        public List<string> ToolbarAdd { get; set; }
        /// <summary>
        /// Passed to the Perm component as ScreenCode; Perm hands back the permission dictionary
        /// that decides which controls appear.
        /// </summary>
        public string screencode { get; set; } = "PNSGR";

        /// <summary>
        /// Everything is wrapped in Perm, whose child content receives a permission dictionary;
        /// only its keys (ADD, EDIT, UserEDIT, DELETE) are checked. The sequence numbers are fixed
        /// per source position, which Blazor's diffing relies on between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.Perm>(0);
            builder.AddAttribute(1, "ScreenCode", screencode);
            builder.AddAttribute(2, "ChildContent", (RenderFragment<Dictionary<string, string>>)(Perms => page =>
            {
                // Until OnInitializedAsync finishes, nothing inside Perm is rendered.
                if (!Cdic)
                {
                    return;
                }

                page.OpenElement(3, "div");
                page.AddAttribute(4, "class", "m-2 p-2");

                page.OpenElement(5, "h3");
                page.AddContent(6, SEDictionary["Screen Explanation"]);
                page.CloseElement();

                page.OpenElement(7, "p");
                page.OpenElement(8, "h4");
                page.AddContent(9, SEDictionary["Find the screen name/ explanation id of the page you wish to put the screen explanation on, then edit the screen explanation for that record."]);
                page.CloseElement();
                page.CloseElement();

                //search card
                page.OpenElement(10, "div");
                page.OpenComponent<SfCard>(11);
                page.AddAttribute(12, "ChildContent", (RenderFragment)(card =>
                {
                    card.OpenComponent<CardContent>(13);
                    card.AddAttribute(14, "ChildContent", (RenderFragment)(search =>
                    {
                        search.OpenElement(15, "div");
                        search.AddAttribute(16, "class", "row d-flex flex-row-reverse");
                        search.OpenElement(17, "div");
                        search.AddAttribute(18, "class", "col-4");
                        search.OpenComponent<SfTextBox>(19);
                        search.AddAttribute(20, "CssClass", "e-icons e-search");
                        search.AddAttribute(21, "Placeholder", SEDictionary["Search by ID"]);
                        // Created appends the search icon once the text box exists, and
                        // ValueChange rebuilds the grid query from the typed value.
                        search.AddAttribute(22, "Created", EventCallback.Factory.Create<object>(this, OnSearchBoxCreated));
                        search.AddAttribute(23, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, OnSearchBoxInput));
                        // OnSearchBoxCreated calls AddIconAsync on SearchBox, so this capture has
                        // to assign it before that callback runs.
                        search.AddComponentReferenceCapture(24, reference => SearchBox = (SfTextBox)reference);
                        search.CloseComponent();
                        search.CloseElement();
                        search.CloseElement();
                    }));
                    card.CloseComponent();
                }));
                page.CloseComponent();
                page.CloseElement();

                // Evaluated on every render, before the grid's Toolbar attribute reads the list.
                if (Perms.ContainsKey("ADD"))
                {
                    ToolbarAdd = new List<string>() { "Add" };
                }

                //grid
                page.OpenComponent<SfGrid<ScreenExplanationView>>(25);
                page.AddAttribute(26, "AllowResizing", true);
                page.AddAttribute(27, "AllowSorting", true);
                page.AddAttribute(28, "AllowGrouping", true);
                page.AddAttribute(29, "AllowPaging", true);
                // Each search replaces GridQuery with a new object, and passing it here on the
                // next render makes the grid request data again with the new parameter.
                page.AddAttribute(30, "Query", GridQuery);
                page.AddAttribute(31, "Toolbar", ToolbarAdd);
                page.AddAttribute(32, "ChildContent", (RenderFragment)(grid =>
                {
                    grid.OpenComponent<SfDataManager>(33);
                    // With the Web API adaptor the grid's data requests go to this relative URL,
                    // together with any parameters added through GridQuery.
                    grid.AddAttribute(34, "Adaptor", Adaptors.WebApiAdaptor);
                    grid.AddAttribute(35, "Url", "api/ScreenExplanation/GetAllScreenExplanationList");
                    grid.CloseComponent();

                    grid.OpenComponent<GridSortSettings>(36);
                    grid.AddAttribute(37, "ChildContent", (RenderFragment)(sortSettings =>
                    {
                        sortSettings.OpenComponent<GridSortColumns>(38);
                        sortSettings.AddAttribute(39, "ChildContent", (RenderFragment)(sortColumns =>
                        {
                            // The initial sort shows the highest Id first.
                            sortColumns.OpenComponent<GridSortColumn>(40);
                            sortColumns.AddAttribute(41, "Field", "Id");
                            sortColumns.AddAttribute(42, "Direction", Syncfusion.Blazor.Grids.SortDirection.Descending);
                            sortColumns.CloseComponent();
                        }));
                        sortSettings.CloseComponent();
                    }));
                    grid.CloseComponent();

                    //edit dialog
                    grid.OpenComponent<GridEditSettings>(43);
                    grid.AddAttribute(44, "Mode", Syncfusion.Blazor.Grids.EditMode.Dialog);
                    // Adding needs ADD; editing is allowed with either EDIT or UserEDIT.
                    grid.AddAttribute(45, "AllowAdding", Perms.ContainsKey("ADD"));
                    grid.AddAttribute(46, "AllowEditing", Perms.ContainsKey("EDIT") || Perms.ContainsKey("UserEDIT"));
                    // GetHeaderText both returns the title and sets SaveButtonText as a side
                    // effect, so this template also decides the footer button's label.
                    grid.AddAttribute(47, "HeaderTemplate", (RenderFragment<object>)(context => header =>
                    {
                        header.OpenElement(48, "span");
                        header.AddContent(49, GetHeaderText(context as ScreenExplanationView));
                        header.CloseElement();
                    }));
                    grid.AddAttribute(50, "Template", (RenderFragment<object>)(context => edit =>
                    {
                        // The combo box and both rich-text tabs all write into this same object.
                        ScreenExplanationView x = context as ScreenExplanationView;

                        edit.OpenElement(51, "div");
                        edit.AddAttribute(52, "class", "m-2 p-2");
                        edit.OpenElement(53, "label");
                        edit.AddAttribute(54, "class", "dialogheader");
                        edit.AddContent(55, SEDictionary["Screen"]);
                        edit.CloseElement();
                        edit.OpenComponent<SfComboBox<int?, ScreenViewModel>>(56);
                        edit.AddAttribute(57, "DataSource", screens);
                        edit.AddAttribute(58, "Autofill", true);
                        edit.AddAttribute(59, "AllowFiltering", true);
                        // The screen picker is enabled only with ADD or EDIT; a user with only
                        // UserEDIT can open the dialog but cannot change the screen.
                        edit.AddAttribute(60, "Enabled", Perms.ContainsKey("ADD") || Perms.ContainsKey("EDIT"));
                        edit.AddAttribute(61, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                        edit.AddAttribute(62, "Value", x.ScreenId);
                        // This binding is wired by hand: ValueChanged writes into x.ScreenId, and
                        // ValueExpression names that property, which Blazor input components need
                        // alongside ValueChanged.
                        edit.AddAttribute(63, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => x.ScreenId = value));
                        edit.AddAttribute(64, "ValueExpression", (System.Linq.Expressions.Expression<Func<int?>>)(() => x.ScreenId));
                        edit.AddAttribute(65, "ChildContent", (RenderFragment)(fields =>
                        {
                            fields.OpenComponent<ComboBoxFieldSettings>(66);
                            fields.AddAttribute(67, "Text", "ScreenName");
                            fields.AddAttribute(68, "Value", "Id");
                            fields.CloseComponent();
                        }));
                        edit.CloseComponent();
                        edit.CloseElement();

                        edit.OpenElement(69, "div");
                        edit.AddAttribute(70, "class", "m-2 p-2");
                        edit.OpenComponent<SfTab>(71);
                        edit.AddAttribute(72, "OverflowMode", Syncfusion.Blazor.Navigations.OverflowMode.Scrollable);
                        // Persistence keeps the selected tab between visits through the browser's
                        // storage.
                        edit.AddAttribute(73, "EnablePersistence", true);
                        edit.AddAttribute(74, "ChildContent", (RenderFragment)(tab =>
                        {
                            tab.OpenComponent<TabItems>(75);
                            tab.AddAttribute(76, "ChildContent", (RenderFragment)(items =>
                            {
                                //explanation tab
                                items.OpenComponent<TabItem>(77);
                                items.AddAttribute(78, "ContentTemplate", (RenderFragment)(editor =>
                                {
                                    // Both tabs host the same editor on the same record and
                                    // dictionary; they differ only in the isEnglish flag, true
                                    // here and false in the foreign tab.
                                    editor.OpenComponent<ScreenExplanationRichTextEditor>(79);
                                    editor.AddAttribute(80, "SEDictionary", SEDictionary);
                                    editor.AddAttribute(81, "isEnglish", true);
                                    editor.AddAttribute(82, "ScExp", x);
                                    editor.CloseComponent();
                                }));
                                items.AddAttribute(83, "ChildContent", (RenderFragment)(tabHeader =>
                                {
                                    tabHeader.OpenComponent<TabHeader>(84);
                                    tabHeader.AddAttribute(85, "Text", SEDictionary["Explanation"]);
                                    tabHeader.CloseComponent();
                                }));
                                items.CloseComponent();

                                //foreign explanation tab
                                items.OpenComponent<TabItem>(86);
                                items.AddAttribute(87, "ContentTemplate", (RenderFragment)(editor =>
                                {
                                    editor.OpenComponent<ScreenExplanationRichTextEditor>(88);
                                    editor.AddAttribute(89, "SEDictionary", SEDictionary);
                                    editor.AddAttribute(90, "isEnglish", false);
                                    editor.AddAttribute(91, "ScExp", x);
                                    editor.CloseComponent();
                                }));
                                items.AddAttribute(92, "ChildContent", (RenderFragment)(tabHeader =>
                                {
                                    tabHeader.OpenComponent<TabHeader>(93);
                                    tabHeader.AddAttribute(94, "Text", SEDictionary["Foreign Explanation"]);
                                    tabHeader.CloseComponent();
                                }));
                                items.CloseComponent();
                            }));
                            tab.CloseComponent();
                        }));
                        edit.CloseComponent();
                        edit.CloseElement();
                    }));
                    grid.AddAttribute(95, "FooterTemplate", (RenderFragment<object>)(context => footer =>
                    {
                        footer.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(96);
                        // Save calls EndEditAsync, which raises the grid's Save action and so
                        // reaches ActionBeginHandler; Cancel closes the dialog without raising it.
                        footer.AddAttribute(97, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Save));
                        footer.AddAttribute(98, "IsPrimary", true);
                        footer.AddAttribute(99, "ChildContent", (RenderFragment)(text => text.AddContent(100, SaveButtonText)));
                        footer.CloseComponent();
                        footer.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(101);
                        footer.AddAttribute(102, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Cancel));
                        footer.AddAttribute(103, "ChildContent", (RenderFragment)(text => text.AddContent(104, SEDictionary["Cancel"])));
                        footer.CloseComponent();
                    }));
                    grid.CloseComponent();

                    grid.OpenComponent<GridPageSettings>(105);
                    // PageCount is the number of page links shown in the pager; PageSize 10 is the
                    // starting number of rows per page, and the user can switch to the listed
                    // sizes or All.
                    grid.AddAttribute(106, "PageCount", 5);
                    grid.AddAttribute(107, "PageSize", 10);
                    grid.AddAttribute(108, "PageSizes", new string[] { "5", "10", "15", "20", "50", "All" });
                    grid.CloseComponent();

                    grid.OpenComponent<GridEvents<ScreenExplanationView>>(109);
                    // Every grid action, including saves and deletes, passes through
                    // ActionBeginHandler before the grid applies it.
                    grid.AddAttribute(110, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<ScreenExplanationView>>(this, ActionBeginHandler));
                    grid.CloseComponent();

                    //columns
                    grid.OpenComponent<GridColumns>(111);
                    grid.AddAttribute(112, "ChildContent", (RenderFragment)(columns =>
                    {
                        columns.OpenComponent<GridColumn>(113);
                        columns.AddAttribute(114, "Field", "Id");
                        columns.AddAttribute(115, "HeaderText", SEDictionary["Id"]);
                        columns.AddAttribute(116, "AllowEditing", false);
                        columns.CloseComponent();

                        columns.OpenComponent<GridColumn>(117);
                        columns.AddAttribute(118, "Field", "ScreenId");
                        columns.AddAttribute(119, "HeaderText", SEDictionary["Screen"]);
                        // Required rules on ScreenId and Explaination stop the dialog from saving
                        // while either is empty.
                        columns.AddAttribute(120, "ValidationRules", new Syncfusion.Blazor.Grids.ValidationRules { Required = true });
                        columns.CloseComponent();

                        columns.OpenComponent<GridColumn>(121);
                        columns.AddAttribute(122, "Field", "Explaination");
                        columns.AddAttribute(123, "HeaderText", SEDictionary["Explanation"]);
                        columns.AddAttribute(124, "ValidationRules", new Syncfusion.Blazor.Grids.ValidationRules { Required = true });
                        columns.CloseComponent();

                        columns.OpenComponent<GridColumn>(125);
                        columns.AddAttribute(126, "Field", "ForeignExplanation");
                        columns.AddAttribute(127, "HeaderText", SEDictionary["Foreign Explanation"]);
                        columns.CloseComponent();

                        // The operations column appears with EDIT or DELETE, but the only button
                        // added inside it is Edit, for EDIT or UserEDIT; a user with only UserEDIT
                        // gets no operations column.
                        if (Perms.ContainsKey("EDIT") || Perms.ContainsKey("DELETE"))
                        {
                            columns.OpenComponent<GridColumn>(128);
                            columns.AddAttribute(129, "HeaderText", SEDictionary["Operations"]);
                            columns.AddAttribute(130, "ChildContent", (RenderFragment)(operations =>
                            {
                                operations.OpenComponent<GridCommandColumns>(131);
                                operations.AddAttribute(132, "ChildContent", (RenderFragment)(commands =>
                                {
                                    if (Perms.ContainsKey("EDIT") || Perms.ContainsKey("UserEDIT"))
                                    {
                                        commands.OpenComponent<GridCommandColumn>(133);
                                        commands.AddAttribute(134, "Type", CommandButtonType.Edit);
                                        commands.AddAttribute(135, "ButtonOption", new CommandButtonOptions() { IconCss = "e-icons e-edit", CssClass = "e-flat" });
                                        commands.CloseComponent();
                                    }
                                }));
                                operations.CloseComponent();
                            }));
                            columns.CloseComponent();
                        }
                    }));
                    grid.CloseComponent();
                }));
                // Captures the grid instance that the event handlers use.
                page.AddComponentReferenceCapture(136, reference => ScreenExplanationGrid = (SfGrid<ScreenExplanationView>)reference);
                page.CloseComponent();
                page.CloseElement();
            }));
            builder.CloseComponent();
            // Page styles: alternate rows get the same background as other rows, the edit dialog
            // is sized to 100vh wide and 85vh high, and the Explaination validation message is
            // moved down 80px.
            builder.AddMarkupContent(137, "<style>\n    .e-grid .e-altrow {\n        background-color: #ffffff !important;\n    }\n\n    .e-dialog.e-popup {\n        width: 100vh !important;\n        height: 85vh !important;\n    }\n\n    div#Explaination_Error {\n        top: 80px !important;\n    }\n</style>");
        }

        /// <summary>
        /// Loads the dictionary and then the screen list, one after the other; if either call
        /// throws, Cdic stays false, so the page renders nothing inside Perm and the error goes to
        /// Error.ProcessError.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {//Load ScreenExplanation Dictionary Here In this code line: 
                SEDictionary = await DictionaryService.GetDictionary(298);
                screens = (await DictionaryService.GetAllScreens()).ToList();

                Cdic = true;
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }


        /// <summary>
        /// Runs once the text box is created and adds the icon after its input, using the reference
        /// captured during render.
        /// </summary>
        public async Task OnSearchBoxCreated()
        {
            //Image of search
            await SearchBox.AddIconAsync("append", "e-icons e-search", null);
        }

        // This will fire whenever any change in the value of the SfTextBox
        public void OnSearchBoxInput(Syncfusion.Blazor.Inputs.ChangedEventArgs eventArgs)
        {//when Textbox value(search) change we check if id goes to query else code
            // Each change builds a fresh Query holding only the Id parameter, e.g. entering 42
            // sends Id=42 with the next grid request. The callback targets this component, so it
            // re-renders and hands the new query to the grid.
            GridQuery = new Query().AddParams("Id", eventArgs.Value);
}

        #region Grid Events


        /// <summary>
        /// Discards the dialog's edits without raising the Save action.
        /// </summary>
        public async Task Cancel()//when we use edit or insert mode and we click in cancel or cross then this will be excuted
        {
            await ScreenExplanationGrid.CloseEditAsync();
        }
        /// <summary>
        /// Ends the edit, which runs the column validation rules and then raises the Save action
        /// handled in ActionBeginHandler.
        /// </summary>
        public async Task Save()//when we use edit or insert mode and we click in save then this will be excuted
        {
            await ScreenExplanationGrid.EndEditAsync();
        }

        /// <summary>
        /// A null record or Id 0 counts as new: Id 0 gives the title "Add New Screen Explanation"
        /// and button text "Add", while Id 7 gives "Edit Details" and "Update". It is called from
        /// the header template, so it changes SaveButtonText during render.
        /// </summary>
        public string GetHeaderText(ScreenExplanationView ScreenExplanationView)// grid where we insert grid header (Add or edit)
        {
            if (ScreenExplanationView == null || ScreenExplanationView.Id == 0)//chcek Id it means that  Id ==0 then we write Add to full explanation promt
            {
                SaveButtonText = SEDictionary["Add"];
                return SEDictionary["Add New Screen Explanation"];
            }
            else
            {
                SaveButtonText = SEDictionary["Update"];
            }
            return SEDictionary["Edit Details"];
        }

        //delete grid record
        public async Task Confirmdelete(bool deletConfirmed)
        {
            try
            {
                // A false answer does nothing.
                if (deletConfirmed)
                {
                    // The server delete runs first, so if it throws, the grid row and the modal
                    // are left untouched and the error is reported.
                    await _ScreenExplanationView.Delete(DataToDelete.Id);
                    await ScreenExplanationGrid.DeleteRecordAsync();
                    DeleteConfirmation.close();

                }
            }
            catch (Exception e)
            {
                await Error.ProcessError(e, _languageHelper.IsRTL);
            }
        }
        //grid save/cancel and also if another page/tap click we save the data that syncfusion grid doesn't change any thing until save executed first 
        public async void ActionBeginHandler(ActionEventArgs<ScreenExplanationView> Args) //when user excute Actionbegin event
        {
            //Save/Cancel of grid
            try
            {
                

                //add grid
                if (Args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save)) //if  user click on save of grid 
                {

                    // Args.Action tells a new record apart from an edit; any value other than
                    // "Add" is treated as an update.
                    if (Args.Action == "Add")  // to check if he entered in the grid or edit 
                    {
                        // The default is filled in only for a new record whose foreign text is
                        // still null; an empty string is kept as it is.
                        if (Args.Data.ForeignExplanation == null && Args.Data.Id == 0) //if ForeignExplanation empty then we write a default text
                        {
                            // Fixed default Arabic text stored as the foreign explanation.
                            Args.Data.ForeignExplanation = "لا يتوفر شرح للشاشة";
                        }
                        // A non-null result from Add counts as success; a null result adds nothing
                        // to the grid and shows no toast.
                        if (await _ScreenExplanationView.Add(Args.Data) is not null) //if not empty and not null
                        {
                            //save the data on the table
                            await ScreenExplanationGrid.AddRecordAsync();
                            //Refrech to Show it in the grid
                            await ScreenExplanationGrid.Refresh();
                            //Like Success Toast
                            toastService.ShowSuccess(SEDictionary["Record was added successfully"]);

                        }

                    }
                    else

                    {
                        //Update Screen explanation

                        await _ScreenExplanationView.Update(Args.Data.Id, Args.Data);
                        // Puts the edited data into the row at Args.RowIndex after the server
                        // update has returned.
                        await ScreenExplanationGrid.UpdateRowAsync(Args.RowIndex, Args.Data);
                        toastService.ShowSuccess(SEDictionary["Record was updated successfully"]);
                    }
                }
                //delete grid
                if (Args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Delete))//check if  click on grid's Deletr btn then
                {
                    // Cancelling stops the grid from removing the row at once; the removal waits
                    // until Confirmdelete receives a confirmed answer.
                    Args.Cancel = true;
                    DataToDelete = Args.Data;
                    DeleteConfirmation.Show();
                }
            }
            catch (Exception e)
            {
                // The handler returns void, so nothing awaits it, and this catch is where its
                // failures get reported.
                await Error.ProcessError(e, _languageHelper.IsRTL);
            }
        }
    #endregion
    }
}
