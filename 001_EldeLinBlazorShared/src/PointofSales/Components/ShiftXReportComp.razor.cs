/*
 * Shows a modal dialog that lists the users of one shift with their opening balances, plus either
 * a print action or a status label for each user. On each parameter change it loads the currency
 * format and then the shift for Id, and it builds the dialog only after both loads succeed. The
 * Perm wrapper supplies a permission dictionary, and the presence of its PRINT key decides whether
 * the print column exists. ShowDialogBox is two-way bound: the dialog's VisibleChanged and the
 * Close button both write it, and its setter passes each new value on to the parent.
 */
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.PointofSales.Components
{
    [Authorize]
    public class ShiftXReportComp : ComponentBase
    {
        /// <summary>
        /// The same attribute is written onto the style tag and onto the elements built below.
        /// Changing it means changing every use together.
        /// </summary>
        private const string ScopeAttribute = "b-wk1vqcntx6";

        [Inject]
        public IDictionaryService dictionaryService { get; set; }

        [Inject]
        public PosPermissionService posPermissionService { get; set; }
        [Inject] public LanguageHelper _languageHelper { get; set; }

        [Inject]
        public PosShiftService shiftService { get; set; }

        [Inject]
        public HttpClientHelper httpClient { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }


        [Parameter]
        public int Id { get; set; }

        [Parameter]
        public string Module { get; set; } = "POS";
        private bool _ShowDialogBox = false;

        [Parameter]
        public bool ShowDialogBox
        {
            get
            {
                return _ShowDialogBox;
            }
            set
            {
                // Returning early on an unchanged value keeps ShowDialogBoxChanged from firing
                // when the parent sets the same value again on a later parameter pass.
                if (this._ShowDialogBox == value)
                    return;

                this._ShowDialogBox = value;
                // When this component writes the property, from the dialog's VisibleChanged or the
                // Close button, the parent hears of it through this callback.
                this.ShowDialogBoxChanged.InvokeAsync(value);
            }
        }
        [Parameter]
        public EventCallback<bool> ShowDialogBoxChanged { get; set; }

        #region Variables
        /// <summary>
        /// This instance is replaced by the component reference captured in BuildGrid once the grid
        /// renders.
        /// </summary>
        public SfGrid<ShiftUserView> Grid { get; set; } = new();
        /// <summary>
        /// Starting page size; 10 is also the first entry in the PageSizes offered in BuildGrid.
        /// </summary>
        public int pageSize { get; set; } = 10;
        /// <summary>
        /// Gates the dialog. It is false while loading and becomes true only after both service
        /// calls finish without an exception.
        /// </summary>
        public bool IsRender { get; set; } = false;
        public Dictionary<string, string> langDictionary { get; set; } = new();
        public ShiftView shift { get; set; } = new();
        public CompanyCurrencyView CurrencyFormat { get; set; } = new();
        #endregion

        #region methods 
        protected override async Task OnInitializedAsync()
        {
            // The labels are loaded once. Column headers and status texts index this dictionary
            // directly, so every key used there must be present.
            langDictionary = await dictionaryService.GetDictionary(306);
        }


        protected override async Task OnParametersSetAsync()
        {
            try
            {
                // Reset first so the previous shift is not shown while the new Id loads. If either
                // call throws, only the message is written to the console and IsRender stays
                // false, so the dialog is not rendered.
                IsRender = false;
                CurrencyFormat = await shiftService.GetCurrencyFormat();
                shift = await shiftService.GetShift(Id);
                IsRender = true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<Perm>(0);
            __builder.AddAttribute(1, "Redirect", true);
            __builder.AddAttribute(2, "RedirectRoute", "/");
            __builder.AddAttribute(3, "ScreenCode", "SBZLF");
            // Perm hands its permission dictionary to this fragment. Only the presence of the
            // PRINT key is checked, never its value.
            __builder.AddAttribute(4, "ChildContent", (RenderFragment<Dictionary<string, string>>)(Perms => permsBuilder =>
            {
                bool PRINT = Perms.ContainsKey("PRINT");
                if (IsRender)
                {
                    BuildDialog(permsBuilder, PRINT);
                }
            }));
            __builder.CloseComponent();
            __builder.AddMarkupContent(105, "\n\n\n");
            __builder.AddMarkupContent(106, "<style " + ScopeAttribute + ">\n    div#XReportInfo_dialog-header {\n        background-color: #e63611; /* Fallback color */\n        background-image: linear-gradient(to bottom right, #e63611, #fa6e00);\n    }\n\n\n    div#XReportInfo_title {\n        font-size: 2rem;\n        color: white;\n    }\n\n    div#XReportInfo span.e-icon-dlg-close.e-icons.e-btn-icon {\n        font-size: 2rem !important;\n        color: white !important;\n    }\n</style>");
        }

        /// <summary>
        /// The helper methods below use sequence numbers 5 to 104, continuing the numbering in
        /// BuildRenderTree. Each source position keeps one fixed, distinct number so Blazor's
        /// diffing can match frames across renders; new frames need unused numbers.
        /// </summary>
        private void BuildDialog(RenderTreeBuilder builder, bool canPrint)
        {
            builder.OpenComponent<SfDialog>(5);
            builder.AddAttribute(6, "ID", "XReportInfo");
            builder.AddAttribute(7, "IsModal", true);
            builder.AddAttribute(8, "Width", "80%");
            builder.AddAttribute(9, "Height", "80%");
            builder.AddAttribute(10, "ShowCloseIcon", false);
            builder.AddAttribute(11, "AllowDragging", true);
            // Visible reads ShowDialogBox, and VisibleChanged writes it back through the setter,
            // so closing the dialog from its own UI also notifies the parent.
            builder.AddAttribute(12, "Visible", ShowDialogBox);
            builder.AddAttribute(13, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => ShowDialogBox = value));
            builder.AddAttribute(14, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogTemplates>(15);
                dialogBuilder.AddAttribute(16, "Header", (RenderFragment)(headerBuilder =>
                {
                    // The header reads as the shift's sequence name, then " -  ", then the
                    // translated "X Report" label.
                    headerBuilder.AddContent(17, shift.SequenceName);
                    headerBuilder.AddContent(18, " -  ");
                    headerBuilder.AddContent(19, DictionaryExtension.GetValueOrDefault(langDictionary, "X Report"));
                }));
                dialogBuilder.AddAttribute(20, "Content", (RenderFragment)(contentBuilder => BuildGrid(contentBuilder, canPrint)));
                // The footer uses sequence number 94 here, and BuildFooter continues with 95 to
                // 104.
                dialogBuilder.AddAttribute(94, "FooterTemplate", (RenderFragment)BuildFooter);
                dialogBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void BuildGrid(RenderTreeBuilder builder, bool canPrint)
        {
            builder.OpenComponent<SfGrid<ShiftUserView>>(21);
            builder.AddAttribute(22, "AllowPaging", true);
            builder.AddAttribute(23, "AllowTextWrap", true);
            builder.AddAttribute(24, "Height", "100%");
            builder.AddAttribute(25, "AllowResizing", true);
            // Rows come directly from the ShiftUsers of the shift loaded in OnParametersSetAsync.
            builder.AddAttribute(26, "DataSource", shift.ShiftUsers);
            builder.AddAttribute(27, "EnableRtl", _languageHelper.IsRTL);
            builder.AddAttribute(28, "EnableAdaptiveUI", true);
            // Adaptive UI in mobile mode, with each row laid out vertically.
            builder.AddAttribute(29, "AdaptiveUIMode", AdaptiveMode.Mobile);
            builder.AddAttribute(30, "RowRenderingMode", RowDirection.Vertical);
            builder.AddAttribute(31, "ChildContent", (RenderFragment)(gridBuilder =>
            {
                gridBuilder.OpenComponent<GridPageSettings>(32);
                gridBuilder.AddAttribute(33, "PageSizes", new string[] { "10", "20", "50", "70", "90", "All" });
                gridBuilder.AddAttribute(34, "PageSize", pageSize);
                gridBuilder.CloseComponent();
                gridBuilder.AddMarkupContent(35, "\n                         ");
                gridBuilder.OpenComponent<GridColumns>(36);
                gridBuilder.AddAttribute(37, "ChildContent", (RenderFragment)(columnsBuilder => BuildColumns(columnsBuilder, canPrint)));
                gridBuilder.CloseComponent();
            }));
            // After each render, Grid holds the rendered grid instance instead of the one created
            // at field initialisation.
            builder.AddComponentReferenceCapture(93, value => Grid = (SfGrid<ShiftUserView>)value);
            builder.CloseComponent();
        }

        private void BuildColumns(RenderTreeBuilder builder, bool canPrint)
        {
            builder.OpenComponent<GridColumn>(38);
            // Hidden column marked as the primary key, so the grid can identify rows by TempKey
            // without displaying it.
            builder.AddAttribute(39, "Field", "TempKey");
            builder.AddAttribute(40, "IsPrimaryKey", true);
            builder.AddAttribute(41, "Visible", false);
            builder.CloseComponent();
            builder.AddMarkupContent(42, "\n                             ");

            builder.OpenComponent<GridColumn>(43);
            builder.AddAttribute(44, "Field", "UserId");
            // Direct indexing throws KeyNotFoundException if the loaded dictionary lacks the key.
            // The header and Close label use GetValueOrDefault instead.
            builder.AddAttribute(45, "HeaderText", langDictionary["Id"]);
            builder.AddAttribute(46, "TextAlign", TextAlign.Center);
            builder.AddAttribute(47, "Width", "100");
            builder.CloseComponent();
            builder.AddMarkupContent(48, "\n                             ");

            builder.OpenComponent<GridColumn>(49);
            builder.AddAttribute(50, "ValidationRules", new ValidationRules { Required = true });
            builder.AddAttribute(51, "Field", "UserName");
            builder.AddAttribute(52, "HeaderText", langDictionary["Name"]);
            builder.AddAttribute(53, "TextAlign", TextAlign.Center);
            builder.CloseComponent();
            builder.AddMarkupContent(54, "\n                             ");

            builder.OpenComponent<GridColumn>(55);
            builder.AddAttribute(56, "Field", "MachineName");
            builder.AddAttribute(57, "HeaderText", langDictionary["Device"]);
            builder.AddAttribute(58, "TextAlign", TextAlign.Center);
            builder.CloseComponent();
            builder.AddMarkupContent(59, "\n                             ");

            builder.OpenComponent<GridColumn>(60);
            builder.AddAttribute(61, "Field", "OpeningBalance");
            builder.AddAttribute(62, "HeaderText", langDictionary["Opening Balance"]);
            builder.AddAttribute(63, "TextAlign", TextAlign.Center);
            builder.AddAttribute(64, "Template", (RenderFragment<object>)(context => balanceBuilder =>
            {
                var user = context as ShiftUserView;
                balanceBuilder.OpenElement(65, "h4");
                balanceBuilder.AddAttribute(66, "style", "font-weight: normal;font-weight: normal; font-size: 1.4rem; margin: 0;");
                balanceBuilder.AddAttribute(67, ScopeAttribute);
                // DecimalPlacesString is used as a .NET numeric format string; for example, "N2"
                // turns 1234.5 into "1,234.50". A context that is not a ShiftUserView renders no
                // text.
                balanceBuilder.AddContent(68, user != null ? user.OpeningBalance.ToString(CurrencyFormat.DecimalPlacesString) : null);
                balanceBuilder.CloseElement();
            }));
            builder.CloseComponent();

            // The print column exists only when the Perm dictionary contains PRINT.
            if (canPrint)
            {
                builder.OpenComponent<GridColumn>(69);
                builder.AddAttribute(70, "TextAlign", TextAlign.Right);
                builder.AddAttribute(71, "HeaderText", "");
                builder.AddAttribute(72, "Template", (RenderFragment<object>)(context => printBuilder => BuildPrintCell(printBuilder, context as ShiftUserView)));
                builder.CloseComponent();
            }
        }

        private void BuildPrintCell(RenderTreeBuilder builder, ShiftUserView user)
        {
            builder.OpenElement(73, "div");
            builder.AddAttribute(74, "class", "d-flex align-items-center justify-content-end gap-3");
            builder.AddAttribute(75, ScopeAttribute);
            // Branches on StatusId. Status 3 shows the print component, status 4 shows the
            // pending-reconciliation label, and every other status shows the ongoing-shift label.
            if (user.StatusId == 3)
            {
                builder.OpenComponent<PosPrintReport>(76);
                builder.AddAttribute(77, "ShiftId", user.ShiftId);
                // IsEnglish is simply the inverse of the right-to-left flag.
                builder.AddAttribute(78, "IsEnglish", !_languageHelper.IsRTL);
                builder.AddAttribute(79, "PlaceHolder", langDictionary["Print X Report"]);
                builder.AddAttribute(80, "PdfDialogBosHeader", langDictionary["Print X Report"]);
                builder.AddAttribute(81, "ReportType", 1);
                // The query carries the shift, the user and this user-shift row's Id. For ShiftId
                // 7, UserId 12 and Id 30 it becomes
                // api/PosReports/UserXReport?ShiftID=7&UserID=12&UserShiftId=30.
                builder.AddAttribute(82, "Url", $"api/PosReports/UserXReport?ShiftID={user.ShiftId}&UserID={user.UserId}&UserShiftId={user.Id}");
                builder.AddAttribute(83, "UserId_XReport", user.UserId.Value);
                builder.AddAttribute(84, "UrlName", "Print X Report");
                builder.CloseComponent();
            }
            else if (user.StatusId == 4)
            {
                builder.OpenElement(85, "span");
                builder.AddAttribute(86, "class", "status4-span");
                builder.AddAttribute(87, ScopeAttribute);
                builder.AddContent(88, langDictionary["User Funds Reconciliation Pending"]);
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(89, "span");
                builder.AddAttribute(90, "class", "closed");
                builder.AddAttribute(91, ScopeAttribute);
                builder.AddContent(92, langDictionary["Unavailable Due to Ongoing User Shift"]);
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        private void BuildFooter(RenderTreeBuilder builder)
        {
            builder.OpenElement(95, "div");
            // The buttons align to the start in right-to-left languages and to the end otherwise.
            builder.AddAttribute(96, "class", "d-flex gap-3 " + (_languageHelper.IsRTL ? "justify-content-start" : "justify-content-end"));
            builder.AddAttribute(97, ScopeAttribute);
            builder.OpenComponent<MdButton>(98);
            builder.AddAttribute(99, "IconClass", "fa-solid fa-window-close");
            builder.AddAttribute(100, "Color", MdButton.Colors.Red);
            builder.AddAttribute(101, "FontSize", 1.7);
            // Clicking Close sets ShowDialogBox to false. That hides the dialog and, through the
            // setter, notifies the parent.
            builder.AddAttribute(102, "OnClick", EventCallback.Factory.Create(this, () => ShowDialogBox = false));
            builder.AddAttribute(103, "ChildContent", (RenderFragment)(buttonBuilder =>
            {
                buttonBuilder.AddContent(104, DictionaryExtension.GetValueOrDefault(langDictionary, "Close"));
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }

        #endregion
    }
}
