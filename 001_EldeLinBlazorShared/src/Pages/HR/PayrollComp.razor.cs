/*
 * Renders an employee salary grid whose rows, job list and attendance-type list are loaded in
 * OnParametersSetAsync through the injected view objects' Get calls. Editing happens in a dialog
 * with job and attendance-type dropdowns. The dialog's Save button ends the edit, and the grid
 * then raises OnActionBegin, which ActionBeginHandler handles by adding or updating a salary
 * setup, reloading the list and refreshing the row. The grid reference captured during rendering
 * is shared by Save, Cancel, the search box handler and the action handler, so none of them can
 * work before the grid has rendered once.
 */
using Blazored.Toast.Services;
using EldeLin.Application.Shared;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Grids;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Pages.HR
{
    public class PayrollComp : ComponentBase
    {
        /// <summary>
        /// The default instance is replaced when an ancestor cascades an Error; the catch block in
        /// ActionBeginHandler passes exceptions to whichever instance is present.
        /// </summary>
        [CascadingParameter]
        public EldeLin.Blazor.Shared.Shared.Error Error { get; set; } = new EldeLin.Blazor.Shared.Shared.Error();
        [Inject]
        private NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// Data source for the Job Type edit dropdown; it is null until OnParametersSetAsync has
        /// finished its second Get.
        /// </summary>
        public IEnumerable<AttendanceTypeView> AttendanceTypeList { get; set; }

        /// <summary>
        /// Data source for the Job Title edit dropdown, filled by the third Get in
        /// OnParametersSetAsync.
        /// </summary>
        public IEnumerable<JobView> jobViews { get; set; }
        /// <summary>
        /// Set by the reference capture in BuildRenderTree and null before the grid's first render;
        /// Save, Cancel, OnInput and ActionBeginHandler all call through it.
        /// </summary>
        public SfGrid<EmployeeSalariesView> EmployeesSalaryGrid { get; set; }

        /// <summary>
        /// Of the injected views, this one and the job and attendance-type views are used only for
        /// their Get calls, and the setup view only for Add and Update.
        /// </summary>
        [Inject]
        public EmployeeSalariesView _employeeSalariesView { get; set; }
        [Inject]
        public AttendanceTypeView _attendanceTypeView { get; set; }
        [Inject]
        public JobView _jobView { get; set; }
        [Inject]
        public EmployeeSalarySetupView _employeeSalarySetupView { get; set; }
        [Inject]
        public IToastService toastService { get; set; }
        [Inject]
        public LanguageHelper _languageHelper { get; set; }
        /// <summary>
        /// Starts as an empty list so the null check in BuildRenderTree passes before loading
        /// finishes, which shows an empty grid rather than nothing.
        /// </summary>
        public List<EmployeeSalariesView> EmployeesSalaryList { get; set; }=new List<EmployeeSalariesView> ();


        /// <summary>
        /// BuildRenderTree emits no markup at all while this is false.
        /// </summary>
        [Parameter]
        public bool Checkrender { get; set; }
        /// <summary>
        /// Only the presence of the "EDIT" key is checked; its value is never read.
        /// </summary>
        [Parameter]
        public Dictionary<string, string> Perms { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Every label, header and toast text is read with the indexer, so a missing key such as
        /// "Search" or "Job Type" throws KeyNotFoundException during rendering or saving.
        /// </summary>
        [Parameter]
        public Dictionary<string, string> CDictionary { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Set to true in OnParametersSetAsync and never set back to false, so it stays true on
        /// later parameter sets even if "EDIT" disappears.
        /// </summary>
        public bool AllowEdit { get; set; }

        /// <summary>
        /// Builds the render tree by hand; each sequence number is a fixed constant tied to its
        /// position, which is what lets Blazor's diffing match nodes between renders, so edits must
        /// keep them literal and unique.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (EmployeesSalaryList != null && Checkrender)
            {
                builder.AddMarkupContent(0, "<br>\n    <br>\n    ");
                builder.OpenElement(1, "div");
                builder.OpenElement(2, "legend");
                builder.OpenElement(3, "h1");
                builder.AddContent(4, CDictionary["Employee HR Setup"]);
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(5, "\n\n        <br>\n        <br>\n        ");
                // The grid's DataSource is the current EmployeesSalaryList, so reassigning the
                // list in ActionBeginHandler takes effect on the next render.
                builder.OpenComponent<SfGrid<EmployeeSalariesView>>(6);
                builder.AddAttribute(7, "DataSource", EmployeesSalaryList);
                builder.AddAttribute(8, "AllowPaging", true);
                builder.AddAttribute(9, "EnableRtl", _languageHelper.IsRTL);
                // The grid's child content holds, in order, the edit settings, page settings,
                // events, toolbar and column definitions.
                builder.AddAttribute(10, "ChildContent", (RenderFragment)(gridBuilder =>
                {
                    gridBuilder.OpenComponent<GridEditSettings>(11);
                    // Dialog mode, with custom header and footer templates that replace the grid's
                    // own dialog buttons with Save and Cancel buttons wired to this component.
                    gridBuilder.AddAttribute(12, "Mode", EditMode.Dialog);
                    // Editing is allowed only when Perms held "EDIT" at the last parameter set.
                    gridBuilder.AddAttribute(13, "AllowEditing", AllowEdit);
                    gridBuilder.AddAttribute(14, "HeaderTemplate", (RenderFragment<object>)(context => headerBuilder =>
                    {
                        headerBuilder.OpenElement(15, "span");
                        headerBuilder.AddContent(16, CDictionary["Edit employee details"]);
                        headerBuilder.CloseElement();
                    }));
                    gridBuilder.AddAttribute(17, "FooterTemplate", (RenderFragment<object>)(context => footerBuilder =>
                    {
                        footerBuilder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(18);
                        // Save ends the edit through the grid, which in turn raises OnActionBegin
                        // with a Save request.
                        footerBuilder.AddAttribute(19, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
                        footerBuilder.AddAttribute(20, "IsPrimary", true);
                        footerBuilder.AddAttribute(21, "ChildContent", (RenderFragment)(buttonBuilder =>
                        {
                            buttonBuilder.AddContent(22, CDictionary["Save"]);
                        }));
                        footerBuilder.CloseComponent();
                        footerBuilder.AddMarkupContent(23, "\n                    ");
                        footerBuilder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(24);
                        // Cancel closes the dialog through the grid without raising a save.
                        footerBuilder.AddAttribute(25, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
                        footerBuilder.AddAttribute(26, "ChildContent", (RenderFragment)(buttonBuilder =>
                        {
                            buttonBuilder.AddContent(27, CDictionary["Cancel"]);
                        }));
                        footerBuilder.CloseComponent();
                    }));
                    gridBuilder.CloseComponent();
                    gridBuilder.AddMarkupContent(28, "\n            ");
                    gridBuilder.OpenComponent<GridPageSettings>(29);
                    // Twenty rows per page; for example, 45 employees give three pages, the last
                    // holding five rows.
                    gridBuilder.AddAttribute(30, "PageSize", 20);
                    gridBuilder.CloseComponent();
                    gridBuilder.AddMarkupContent(31, "\n            ");
                    gridBuilder.OpenComponent<GridEvents<EmployeeSalariesView>>(32);
                    // ActionBeginHandler returns void, so this callback counts as finished at the
                    // handler's first await and the grid continues without waiting for the add or
                    // update to complete.
                    gridBuilder.AddAttribute(33, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<EmployeeSalariesView>>(this, ActionBeginHandler));
                    gridBuilder.CloseComponent();
                    gridBuilder.AddMarkupContent(34, "\n\n            ");
                    gridBuilder.OpenComponent<Syncfusion.Blazor.Navigations.SfToolbar>(35);
                    gridBuilder.AddAttribute(36, "ChildContent", (RenderFragment)(toolbarBuilder =>
                    {
                        toolbarBuilder.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItems>(37);
                        toolbarBuilder.AddAttribute(38, "ChildContent", (RenderFragment)(itemsBuilder =>
                        {
                            itemsBuilder.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(39);
                            // An Input-type toolbar item whose template holds a text box, placed
                            // in the middle of the toolbar.
                            itemsBuilder.AddAttribute(40, "Type", Syncfusion.Blazor.Navigations.ItemType.Input);
                            itemsBuilder.AddAttribute(41, "Align", Syncfusion.Blazor.Navigations.ItemAlign.Center);
                            itemsBuilder.AddAttribute(42, "Template", (RenderFragment)(itemBuilder =>
                            {
                                itemBuilder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(43);
                                itemBuilder.AddAttribute(44, "Placeholder", CDictionary["Search"]);
                                // Every Input event from the text box passes its current value to
                                // OnInput, which runs a grid search.
                                itemBuilder.AddAttribute(45, "Input", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.InputEventArgs>(this, OnInput));
                                itemBuilder.CloseComponent();
                            }));
                            itemsBuilder.CloseComponent();
                        }));
                        toolbarBuilder.CloseComponent();
                    }));
                    gridBuilder.CloseComponent();
                    gridBuilder.AddMarkupContent(46, "\n            ");
                    gridBuilder.OpenComponent<GridColumns>(47);
                    gridBuilder.AddAttribute(48, "ChildContent", (RenderFragment)(columnsBuilder =>
                    {
                        columnsBuilder.OpenComponent<GridColumn>(49);
                        // Code and Employee are shown but locked in the edit dialog; the remaining
                        // columns can be changed.
                        columnsBuilder.AddAttribute(50, "AllowEditing", false);
                        columnsBuilder.AddAttribute(51, "Field", "PartnerCode");
                        columnsBuilder.AddAttribute(52, "HeaderText", CDictionary["Code"]);
                        columnsBuilder.CloseComponent();
                        columnsBuilder.AddMarkupContent(53, "\n                ");
                        columnsBuilder.OpenComponent<GridColumn>(54);
                        columnsBuilder.AddAttribute(55, "AllowEditing", false);
                        columnsBuilder.AddAttribute(56, "Field", "EmployeeName");
                        columnsBuilder.AddAttribute(57, "HeaderText", CDictionary["Employee"]);
                        columnsBuilder.CloseComponent();
                        columnsBuilder.AddMarkupContent(58, "\n                ");
                        columnsBuilder.OpenComponent<GridColumn>(59);
                        columnsBuilder.AddAttribute(60, "Field", "JobName");
                        columnsBuilder.AddAttribute(61, "HeaderText", CDictionary["Job Title"]);
                        // The edit template replaces the default editor; the context is cast with
                        // 'as', so a context that is not an EmployeeSalariesView becomes null and
                        // the next access to salary throws.
                        columnsBuilder.AddAttribute(62, "EditTemplate", (RenderFragment<object>)(context => templateBuilder =>
                        {
                            var salary = context as EmployeeSalariesView;
                            templateBuilder.OpenElement(63, "h5");
                            templateBuilder.AddContent(64, CDictionary["Job Title"]);
                            templateBuilder.CloseElement();
                            templateBuilder.AddMarkupContent(65, "\n                        ");
                            templateBuilder.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<byte?, JobView>>(66);
                            templateBuilder.AddAttribute(67, "DataSource", jobViews);
                            // Value, ValueChanged and ValueExpression together are the expanded
                            // form of @bind-Value, writing the selection straight into JobId on
                            // the row being edited, so Args.Data carries it when the save arrives.
                            templateBuilder.AddAttribute(68, "Value", salary.JobId);
                            templateBuilder.AddAttribute(69, "ValueChanged", EventCallback.Factory.Create<byte?>(this, value => salary.JobId = value));
                            templateBuilder.AddAttribute(70, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<byte?>>)(() => salary.JobId));
                            templateBuilder.AddAttribute(71, "ChildContent", (RenderFragment)(fieldsBuilder =>
                            {
                                fieldsBuilder.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(72);
                                // The dropdown lists JobName text but stores the job's Id, which
                                // is why the bound value is the byte? JobId and not the displayed
                                // name.
                                fieldsBuilder.AddAttribute(73, "Text", "JobName");
                                fieldsBuilder.AddAttribute(74, "Value", "Id");
                                fieldsBuilder.CloseComponent();
                            }));
                            templateBuilder.CloseComponent();
                        }));
                        columnsBuilder.CloseComponent();
                        columnsBuilder.AddMarkupContent(75, "\n\n                ");
                        columnsBuilder.OpenComponent<GridColumn>(76);
                        columnsBuilder.AddAttribute(77, "Field", "TypeName");
                        columnsBuilder.AddAttribute(78, "HeaderText", CDictionary["Job Type"]);
                        columnsBuilder.AddAttribute(79, "EditTemplate", (RenderFragment<object>)(context => templateBuilder =>
                        {
                            var salary = context as EmployeeSalariesView;
                            templateBuilder.OpenElement(80, "h5");
                            templateBuilder.AddContent(81, CDictionary["Job Type"]);
                            templateBuilder.CloseElement();
                            templateBuilder.AddMarkupContent(82, "\n                        ");
                            templateBuilder.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<byte?, AttendanceTypeView>>(83);
                            // Same binding pattern as the job dropdown, storing the chosen
                            // attendance type's Id in AttendanceTypeId while showing TypeName.
                            templateBuilder.AddAttribute(84, "DataSource", AttendanceTypeList);
                            templateBuilder.AddAttribute(85, "Value", salary.AttendanceTypeId);
                            templateBuilder.AddAttribute(86, "ValueChanged", EventCallback.Factory.Create<byte?>(this, value => salary.AttendanceTypeId = value));
                            templateBuilder.AddAttribute(87, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<byte?>>)(() => salary.AttendanceTypeId));
                            templateBuilder.AddAttribute(88, "ChildContent", (RenderFragment)(fieldsBuilder =>
                            {
                                fieldsBuilder.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(89);
                                fieldsBuilder.AddAttribute(90, "Text", "TypeName");
                                fieldsBuilder.AddAttribute(91, "Value", "Id");
                                fieldsBuilder.CloseComponent();
                            }));
                            templateBuilder.CloseComponent();
                        }));
                        columnsBuilder.CloseComponent();
                        columnsBuilder.AddMarkupContent(92, "\n                ");
                        columnsBuilder.OpenComponent<GridColumn>(93);
                        // Salary has no edit template, so the grid's default editor is used for
                        // it.
                        columnsBuilder.AddAttribute(94, "Field", "Salary");
                        columnsBuilder.AddAttribute(95, "HeaderText", CDictionary["Salary"]);
                        columnsBuilder.CloseComponent();
                    }));
                    gridBuilder.CloseComponent();
                }));
                // Captures the rendered grid instance so the component methods can call grid
                // operations on it.
                builder.AddComponentReferenceCapture(96, grid => EmployeesSalaryGrid = (SfGrid<EmployeeSalariesView>)grid);
                builder.CloseComponent();
                builder.AddMarkupContent(97, "\n\n        <br>\n        <br>");
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Runs on every parameter set, reloading all three lists one after another; Blazor renders
        /// once when the first Get yields and again after the method completes.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {

            // ToList materialises each result, so the grid and dropdowns work on fixed snapshots
            // until the next reload.
            EmployeesSalaryList = (await _employeeSalariesView.Get()).ToList();
            AttendanceTypeList = (await _attendanceTypeView.Get()).ToList();

            jobViews = (await _jobView.Get()).ToList();
            // Read after loading finishes, so the grid's AllowEditing only becomes true on the
            // render that follows the loads.
            if (Perms.ContainsKey("EDIT"))
            {
                AllowEdit = true;
            }

        }

        public async Task Cancel()
        {
            // Closes the edit dialog and discards its changes; no OnActionBegin save is raised, so
            // ActionBeginHandler sends nothing.
            await EmployeesSalaryGrid.CloseEditAsync();
        }
        public async Task Save()
        {
            // Commits the dialog; the grid then raises OnActionBegin with RequestType Save, which
            // is where persistence happens.
            await EmployeesSalaryGrid.EndEditAsync();
        }

        /// <summary>
        /// Reacts only to Save requests; other grid actions pass through untouched. Every exception
        /// raised inside, from the service calls or grid updates, ends in Error.ProcessError.
        /// </summary>
        public async void ActionBeginHandler(ActionEventArgs<EmployeeSalariesView> Args)
        {
            try
            {
                if (Args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save))
                {
                    // An EmployeeId of 0 marks a row without a salary setup, so a new one is
                    // added, keyed by the row's Id; for example, a row with Id 17 and EmployeeId 0
                    // produces an Add with EmployeeId 17.
                    if (Args.Data.EmployeeId == 0)
                    {
                        var espview = new EmployeeSalarySetupView
                        {
                            EmployeeId = Args.Data.Id,
                            Salary = Args.Data.Salary,
                            JobTitle = Args.Data.JobTitle,
                            AttendanceTypeId = Args.Data.AttendanceTypeId,
                            JobId = Args.Data.JobId
                        };
                        await _employeeSalarySetupView.Add(espview);

                        // The list is reloaded after the Add so the next render's DataSource
                        // includes the stored setup, and UpdateRowAsync then writes the edited
                        // data into the grid row at RowIndex.
                        EmployeesSalaryList = (await _employeeSalariesView.Get()).ToList();
                        await EmployeesSalaryGrid.UpdateRowAsync(Args.RowIndex, Args.Data);
                        // The add path and the update path use different dictionary keys for their
                        // success messages, and both keys must exist.
                        toastService.ShowSuccess(CDictionary["Employee Salary Details Saved Successfully"]);
                    }
                    else
                    {
                        // Rows that already have a setup are updated using the row's EmployeeId
                        // rather than its Id.
                        var esview =  new EmployeeSalarySetupView
                        {
                            EmployeeId = Args.Data.EmployeeId.Value,
                            Salary = Args.Data.Salary,
                            JobTitle = Args.Data.JobTitle,
                            AttendanceTypeId = Args.Data.AttendanceTypeId,
                            JobId = Args.Data.JobId
                        };
                        await _employeeSalarySetupView.Update(esview);

                        // Same reload-and-refresh sequence as the add path, so the grid reflects
                        // the stored values after an update.
                        EmployeesSalaryList = (await _employeeSalariesView.Get()).ToList();
                        await EmployeesSalaryGrid.UpdateRowAsync(Args.RowIndex, Args.Data);
                        toastService.ShowSuccess(CDictionary["Employee Details Saved Successfully"]);

                    }
                }


            }
            catch (System.Exception ex)
            {

                // Error display is handed to the cascaded Error component, which is told whether
                // the current language is right-to-left.
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }
        /// <summary>
        /// Runs a grid-wide search with the text box's value each time the Input event fires.
        /// </summary>
        public async void OnInput(Syncfusion.Blazor.Inputs.InputEventArgs args)
        {
            await this.EmployeesSalaryGrid.SearchAsync(args.Value);
        }


    }
}
