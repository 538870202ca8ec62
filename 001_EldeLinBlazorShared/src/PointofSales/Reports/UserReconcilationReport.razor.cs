/*
 * Renders the point-of-sale user reconciliation report as a pivot grid with a side panel of
 * filters, all inside a Perm component given a screen code. Initialization loads the localized
 * labels, sets the date range to the active company's start and end dates, fetches the rows once
 * and builds the two Filter By options before setting Render, which gates all visible content.
 * Every filter control writes straight into ReportParameters, and nothing is fetched again until
 * the Filter button runs GetData. GetData turns all of ReportParameters into a query string and
 * replaces Data with the API response.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.PointofSales.Components;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using System.Globalization;
using System.Linq.Expressions;
using PivotView = Syncfusion.Blazor.PivotView;

namespace EldeLin.Blazor.Shared.PointofSales.Reports
{
    [Authorize]
    [Layout(typeof(PointofSalesLayout))]
    [Route("/Pos/UserReconcilationReport")]

    public class UserReconcilationReport : ComponentBase
    {
        /// <summary>
        /// Stays false until OnInitializedAsync finishes, so the render Blazor performs while
        /// initialization is awaiting shows Perm with empty child content.
        /// </summary>
        public bool Render { get; set; }

        [Inject] public IDictionaryService Dictionary { get; set; }

        [Inject] public HttpClientHelper httpClientHelper { get; set; }
        [Inject]

        LanguageHelper _LanguageHelper { get; set; }
        [Inject] private SharedAuthService SharedAuthService { get; set; }

        /// <summary>
        /// Labels keyed by English text; GetValueOrDefault gives null for a missing key, so a
        /// missing entry leaves its label blank instead of throwing.
        /// </summary>
        public Dictionary<string, string> Lang { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// All public properties of this object go into the request, including values whose inputs
        /// are disabled, so a shift picked before switching to Date is still sent.
        /// </summary>
        public PosReportParametersView ReportParameters { get; set; } = new PosReportParametersView();

        public List<PosUserRecocilationsView> Data { get; set; } = new List<PosUserRecocilationsView>();
        public List<ViewModels.InventoryQuavoto.Reports.Operator> FilterBy { get; set; } = new List<ViewModels.InventoryQuavoto.Reports.Operator>();
        /// <summary>
        /// With d-M-yyyy, day and month show without leading zeros, e.g. day 5 of month 3 appears
        /// as 5-3 followed by the four-digit year.
        /// </summary>
        public string DateFormat { get; set; }

        public async Task Filter()
        {

            await GetData();
        }
        /// <summary>
        /// Data is assigned only after the request succeeds; on any exception it keeps the list it
        /// held before.
        /// </summary>
        public async Task GetData()
        {
            try
            {
                string parameters = getParameters(ReportParameters);

                Data = await httpClientHelper.Get<List<PosUserRecocilationsView>>("api/PosReports/UserReconcilationsReport" + parameters, true);



            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Labels must load before FilterBy is built from them, and Render is set last so content
        /// never renders against an empty dictionary or before the first fetch ends.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            Lang = await Dictionary.GetDictionary(3389);
            DateFormat = "d-M-yyyy";

            // The default range spans the active company's start and end dates, so the first fetch
            // covers that whole span.
            ReportParameters.DateFrom = SharedAuthService.ActiveCompany.StartDate;
            ReportParameters.DateTo = SharedAuthService.ActiveCompany.EndDate;

            await GetData();
            // Ids 1 and 2 are the values RenderFilters tests to enable the Shift field or the Date
            // field.
            FilterBy = new List<ViewModels.InventoryQuavoto.Reports.Operator>() { new ViewModels.InventoryQuavoto.Reports.Operator { Id = 1, Type = (Lang).GetValueOrDefault("Shift") },
                                       new ViewModels.InventoryQuavoto.Reports.Operator { Id = 2, Type = (Lang).GetValueOrDefault("Date")} };
            Render = true;

        }
        /// <summary>
        /// Builds a query string from every public property of the object, in reflection order. The
        /// first property gets "?" and the rest get "&amp;". With UserId 5 and FilterBy 2 this
        /// gives something like "?UserId=5&amp;FilterBy=2&amp;...". Values are formatted with the
        /// invariant culture and URL-encoded, so a null shows up as "Name=".
        /// </summary>
        private string getParameters(Object ObjectParameter)
        {
            string parameters = string.Empty;
            var Properties = ObjectParameter.GetType().GetProperties();
            foreach (var p in Properties)
            {
                if (parameters == string.Empty)
                    parameters += "?";
                else
                    parameters += "&";
                // A DateTime comes out in the invariant pattern of month/day/year plus time, and
                // EscapeDataString turns its slashes, spaces and colons into %2F, %20 and %3A.
                parameters += $"{p.Name}={Uri.EscapeDataString(Convert.ToString(p.GetValue(ObjectParameter,null), CultureInfo.InvariantCulture) ?? string.Empty)}";
            }
            return parameters;

        }

        /// <summary>
        /// Called when a user is picked in the search box; only the name is set here, while the id
        /// arrives through EmployeeIdValueChanged.
        /// </summary>
        private void SetName(UserDto employeeViewModel)
        {
            ReportParameters.UserName = employeeViewModel.UserName;
        }

        /// <summary>
        /// Sequence numbers are unique and increasing across the whole tree so the diff can match
        /// nodes between renders; new nodes need fresh numbers rather than reuse of existing ones.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Perm>(0);
            builder.AddAttribute(1, "ScreenCode", "GOCOH");
            builder.AddAttribute(2, "ChildContent", (RenderFragment<Dictionary<string, string>>)(perms => content =>
            {
                if (!Render)
                    return;

                content.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.ReportHeader>(3);
                content.AddAttribute(4, "Title", Lang.GetValueOrDefault("User Reconciliation Report"));
                content.CloseComponent();

                content.OpenElement(5, "div");
                content.AddAttribute(6, "class", "row");

                content.OpenElement(7, "div");
                // Bootstrap classes give the grid 10 of 12 columns from the md breakpoint and
                // place it second on small screens, first from md upward.
                content.AddAttribute(8, "class", "col-12 col-md-10 order-2 order-md-1");
                content.OpenComponent<PivotView.SfPivotView<PosUserRecocilationsView>>(9);
                content.AddAttribute(10, "EnableRtl", _LanguageHelper.IsRTL);
                content.AddAttribute(11, "Height", "800");
                // Passing the method as a RenderFragment runs it on each render, so it always
                // reads the current Data and Lang.
                content.AddAttribute(12, "ChildContent", new RenderFragment(RenderPivotSettings));
                content.CloseComponent();
                content.CloseElement();

                content.OpenComponent<SidePanel>(48);
                content.AddAttribute(49, "ChildContent", new RenderFragment(RenderFilters));
                content.CloseComponent();

                content.CloseElement();
            }));
            builder.CloseComponent();
        }

        private void RenderPivotSettings(RenderTreeBuilder pivot)
        {
            pivot.OpenComponent<PivotView.PivotViewDataSourceSettings<PosUserRecocilationsView>>(13);
            // ExpandAll shows each user's dates without clicking, and grand totals are hidden for
            // both rows and columns.
            pivot.AddAttribute(14, "ExpandAll", true);
            pivot.AddAttribute(15, "EnableSorting", true);
            pivot.AddAttribute(16, "DataSource", Data);
            pivot.AddAttribute(17, "ShowColumnGrandTotals", false);
            pivot.AddAttribute(18, "ShowRowGrandTotals", false);
            pivot.AddAttribute(19, "ChildContent", (RenderFragment)(settings =>
            {
                settings.OpenComponent<PivotView.PivotViewColumns>(20);
                settings.AddAttribute(21, "ChildContent", (RenderFragment)(columns =>
                {
                    columns.OpenComponent<PivotView.PivotViewColumn>(22);
                    columns.AddAttribute(23, "Name", "PaymentTypeName");
                    columns.AddAttribute(24, "Caption", "PaymentType Name");
                    columns.CloseComponent();
                }));
                settings.CloseComponent();

                // Row order sets nesting: each user becomes a group with its dates listed beneath
                // it.
                settings.OpenComponent<PivotView.PivotViewRows>(26);
                settings.AddAttribute(27, "ChildContent", (RenderFragment)(rows =>
                {
                    rows.OpenComponent<PivotView.PivotViewRow>(28);
                    rows.AddAttribute(29, "Name", "UserName");
                    rows.AddAttribute(30, "Caption", "User Name");
                    rows.CloseComponent();

                    rows.OpenComponent<PivotView.PivotViewRow>(32);
                    rows.AddAttribute(33, "Name", "Date");
                    rows.AddAttribute(34, "Caption", "Date");
                    rows.CloseComponent();
                }));
                settings.CloseComponent();

                settings.OpenComponent<PivotView.PivotViewValues>(36);
                settings.AddAttribute(37, "ChildContent", (RenderFragment)(values =>
                {
                    values.OpenComponent<PivotView.PivotViewValue>(38);
                    values.AddAttribute(39, "Name", "Amount");
                    values.AddAttribute(40, "Caption", Lang.GetValueOrDefault("Amount"));
                    values.CloseComponent();
                }));
                settings.CloseComponent();

                settings.OpenComponent<PivotView.PivotViewFormatSettings>(42);
                settings.AddAttribute(43, "ChildContent", (RenderFragment)(formats =>
                {
                    formats.OpenComponent<PivotView.PivotViewFormatSetting>(44);
                    formats.AddAttribute(45, "Name", "Amount");
                    // Uses the .NET N format with the company's decimal places; DecimalPlaces 2
                    // gives N2, so 1234.5 shows as 1,234.50 with group separators.
                    formats.AddAttribute(46, "Format", $"N{SharedAuthService.ActiveCompany.DecimalPlaces}");
                    formats.CloseComponent();
                }));
                settings.CloseComponent();
            }));
            pivot.CloseComponent();
        }

        private void RenderFilters(RenderTreeBuilder panel)
        {
            panel.OpenComponent<InputField>(50);
            panel.AddAttribute(51, "Title", Lang.GetValueOrDefault("Filter By"));
            panel.AddAttribute(52, "ChildContent", (RenderFragment)(field =>
            {
                field.OpenComponent<SfDropDownList<byte, ViewModels.InventoryQuavoto.Reports.Operator>>(53);
                field.AddAttribute(54, "DataSource", FilterBy);
                field.AddAttribute(55, "Value", ReportParameters.FilterBy);
                // The callback has this component as receiver, so it re-renders after a choice and
                // re-evaluates the Disabled flags of the Shift and Date fields.
                field.AddAttribute(56, "ValueChanged", EventCallback.Factory.Create<byte>(this, value => { ReportParameters.FilterBy = value; }));
                // Names the bound property, completing the Value, ValueChanged and ValueExpression
                // set that bound components expect.
                field.AddAttribute(57, "ValueExpression", (Expression<Func<byte>>)(() => ReportParameters.FilterBy));
                field.AddAttribute(58, "ChildContent", (RenderFragment)(fields =>
                {
                    fields.OpenComponent<DropDownListFieldSettings>(59);
                    fields.AddAttribute(60, "Value", "Id");
                    fields.AddAttribute(61, "Text", "Type");
                    fields.CloseComponent();
                }));
                field.CloseComponent();
            }));
            panel.CloseComponent();

            panel.OpenComponent<InputField>(63);
            panel.AddAttribute(64, "Title", Lang.GetValueOrDefault("Shift"));
            // Shift is enabled only when Filter By is 1 and Date only when it is 2; any other
            // value, including 0, disables both.
            panel.AddAttribute(65, "Disabled", !(ReportParameters.FilterBy == 1));
            panel.AddAttribute(66, "ChildContent", (RenderFragment)(field =>
            {
                field.OpenComponent<ShiftSelect>(67);
                field.AddAttribute(68, "Value", ReportParameters.ShiftId);
                field.AddAttribute(69, "ValueChanged", EventCallback.Factory.Create<int>(this, value => { ReportParameters.ShiftId = value; }));
                field.CloseComponent();
            }));
            panel.CloseComponent();

            panel.OpenComponent<InputField>(71);
            panel.AddAttribute(72, "Title", Lang.GetValueOrDefault("Date"));
            panel.AddAttribute(73, "Disabled", !(ReportParameters.FilterBy == 2));
            panel.AddAttribute(74, "ChildContent", (RenderFragment)(field =>
            {
                field.OpenComponent<SfDateRangePicker<DateTime>>(75);
                field.AddAttribute(76, "Format", DateFormat);
                // Start and end are bound separately, each writing back into ReportParameters
                // through its own callback.
                field.AddAttribute(77, "StartDate", ReportParameters.DateFrom);
                field.AddAttribute(78, "StartDateChanged", EventCallback.Factory.Create<DateTime>(this, value => { ReportParameters.DateFrom = value; }));
                field.AddAttribute(79, "StartDateExpression", (Expression<Func<DateTime>>)(() => ReportParameters.DateFrom));
                field.AddAttribute(80, "EndDate", ReportParameters.DateTo);
                field.AddAttribute(81, "EndDateChanged", EventCallback.Factory.Create<DateTime>(this, value => { ReportParameters.DateTo = value; }));
                field.AddAttribute(82, "EndDateExpression", (Expression<Func<DateTime>>)(() => ReportParameters.DateTo));
                field.CloseComponent();
            }));
            panel.CloseComponent();

            panel.OpenComponent<InputField>(84);
            panel.AddAttribute(85, "Title", Lang.GetValueOrDefault("User"));
            panel.AddAttribute(86, "ChildContent", (RenderFragment)(field =>
            {
                field.OpenComponent<SearchPosUsers>(87);
                field.AddAttribute(88, "ShowUsersId", true);
                // The user comes through two callbacks: EmployeeChosen sets UserName via SetName,
                // while EmployeeIdValueChanged sets the nullable UserId, which is sent as an empty
                // value when null.
                field.AddAttribute(89, "EmployeeChosen", EventCallback.Factory.Create<UserDto>(this, SetName));
                field.AddAttribute(90, "Placeholder", Lang.GetValueOrDefault("Search Employees By Name/Code"));
                field.AddAttribute(91, "EmployeeIdValue", ReportParameters.UserId);
                field.AddAttribute(92, "EmployeeIdValueChanged", EventCallback.Factory.Create<int?>(this, value => { ReportParameters.UserId = value; }));
                field.CloseComponent();
            }));
            panel.CloseComponent();

            panel.OpenComponent<SfButton>(94);
            panel.AddAttribute(95, "IsPrimary", true);
            panel.AddAttribute(96, "class", "w-100 mt-3");
            // Only this click fetches again; changing filters alone leaves Data unchanged.
            panel.AddAttribute(97, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Filter));
            panel.AddAttribute(98, "ChildContent", (RenderFragment)(button =>
            {
                button.AddContent(99, Lang.GetValueOrDefault("Filter"));
            }));
            panel.CloseComponent();
        }
    }



}
