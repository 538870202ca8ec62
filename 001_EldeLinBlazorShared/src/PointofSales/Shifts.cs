/*
 * Shows a searchable, paginated grid of user shift sessions for the point-of-sale area, loaded
 * through PosShiftService and extended by infinite scroll. OnInitializedAsync loads the label
 * dictionary, payment types, the first page of shifts and the currency format, then sets IsRender,
 * which gates the page body. GetUserShifts appends each fetched page to UserShifts and uses
 * fetchVersion to discard results that a newer search has overtaken. HandleSearch restarts at page
 * 1, and GetNextSet moves to the next page while the metadata reports more. The render tree is
 * built by hand: a permission wrapper around a page template whose slots are filled by the Render*
 * methods, and each grid row expands into a per-payment-type totals table.
 */
using Ljbc1994.Blazor.IntersectionObserver;
using Ljbc1994.Blazor.IntersectionObserver.Components;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;

namespace EldeLin.Blazor.Shared.PointofSales
{
    /// <summary>
    /// Only authenticated users reach this route, and it renders inside the point-of-sale layout.
    /// </summary>
    [Authorize]

    [Layout(typeof(PointofSalesLayout))]
    [Route("/Pos/Shifts")]

    public class Shifts : ComponentBase
    {

        [Inject]
        public PosShiftService posShiftService{ get; set; }
        [Inject]
        public PosProfileService posProfileService { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        [Inject]
        public IDictionaryService dictionaryService { get; set; }
        [Inject]
        public LanguageHelper _languageHelper { get; set; }


        /// <summary>
        /// Labels for screen 243. Most render methods read it through the indexer, which throws
        /// KeyNotFoundException for a missing key, so it must be loaded before IsRender lets the
        /// body render.
        /// </summary>
        public Dictionary<string, string> langDictionary { get; set; } = new();

        /// <summary>
        /// Accumulates every page fetched so far. HandleSearch sets it to null until the next fetch
        /// recreates it, and while it is null the scroll sentinel below the grid is not rendered.
        /// </summary>
        public List<DetailedUserShiftView> UserShifts { get; set; } = new();
        /// <summary>
        /// Filled by the reference capture in RenderBody, so it is null until the grid has rendered
        /// once; GetUserShifts checks for that before refreshing.
        /// </summary>
        public SfGrid<DetailedUserShiftView> Grid { get; set; }

        /// <summary>
        /// Never assigned, so it stays 0; it is formatted with the currency format for payment
        /// types a shift has no payment for.
        /// </summary>
        public int zero { get; set; }

        /// <summary>
        /// Stays false until OnInitializedAsync has loaded everything the page reads, and
        /// RenderPage renders nothing before then.
        /// </summary>
        public bool IsRender { get; set; }

        /// <summary>
        /// Paging metadata from the most recent accepted fetch; GetNextSet reads its HasNext flag.
        /// </summary>
        public MetaData metaData { get; set; } = new();

        /// <summary>
        /// Shared request state: it holds the page number advanced by GetNextSet and reset by
        /// HandleSearch, and the search text bound through the EditForm in RenderTopRight.
        /// </summary>
        public PaginationParams pagination { get; set; } = new() { PageNumber = 1 };

        public List<PaymentType> paymentTypes { get; set; } = new();

        public CompanyCurrencyView CurrencyFormat { get; set; } = new();
        /// <summary>
        /// The dictionary is awaited alone first; payment types and the first page of shifts are
        /// then fetched concurrently, and the currency format is fetched last, before IsRender is
        /// set.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            langDictionary = await dictionaryService.GetDictionary(243);
            // Both tasks start before either is awaited, so the two requests overlap.
            var PaymentTypesTask = posProfileService.GetPaymentType();
            var GetUserShiftsTask = GetUserShifts();
            var temppaymenttypes = await PaymentTypesTask;
            paymentTypes = temppaymenttypes.ToList();
            await GetUserShiftsTask;

            CurrencyFormat = await posShiftService.GetCurrencyFormat();

            // Setting this last means the first full render already has labels, payment types,
            // shifts and the currency format.
            IsRender = true;

        }

        /// <summary>
        /// Incremented only by HandleSearch; GetNextSet leaves it unchanged, so page fetches within
        /// the same search are all kept.
        /// </summary>
        private int fetchVersion;

        /// <summary>
        /// Fetches the page described by pagination and appends it to UserShifts, unless a search
        /// started while the request was in flight.
        /// </summary>
        public async Task GetUserShifts()
        {
            // Example: page 2 is loading with version 0 captured, and the user searches, raising
            // fetchVersion to 1. When page 2 returns, 0 does not equal 1, so those old rows are
            // dropped instead of being mixed into the new results.
            var version = fetchVersion;
            var returnedobject = await posShiftService.GetAllShifts(pagination);
            if (version != fetchVersion)
                return;
            metaData = returnedobject.MetaData;
            // UserShifts is null right after HandleSearch, so the first page of a new search
            // starts a fresh list here.
            if (UserShifts == null)
            {
                UserShifts = new List<DetailedUserShiftView>();
            }
            // Pages are appended in the order they arrive. The list is changed in place rather
            // than replaced, so the grid is asked to refresh explicitly below.
            UserShifts.AddRange(returnedobject.List);

            try
            {

                if (Grid != null)
                {
                    await Grid.Refresh();
                }

            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Starts a new search from page 1 using whatever text ValueChanged last stored in
        /// pagination.SearchString.
        /// </summary>
        public async Task HandleSearch()
        {
            pagination.PageNumber = 1;
            // Clearing the list also removes the scroll sentinel from RenderBody, so GetNextSet is
            // not triggered against the old results while the new first page loads.
            UserShifts = default;
            fetchVersion++;
            await GetUserShifts();
        }

        /// <summary>
        /// Called when the scroll sentinel becomes visible. Once metadata reports no next page it
        /// returns without fetching, which ends the infinite scroll.
        /// </summary>
        public async Task GetNextSet()
        {
            if (!metaData.HasNext)
                return;

            pagination.PageNumber++;
            await GetUserShifts();
        }
        /// <summary>
        /// Opens the shift detail route, built from the double-clicked row's ShiftId, UserId and
        /// ShiftUserId in that order.
        /// </summary>
        public void GoToPayment(RecordDoubleClickEventArgs<DetailedUserShiftView> recordClickEventArgs)
        {
            NavigationManager.NavigateTo($"Pos/Shifts/{recordClickEventArgs.RowData.ShiftId}/{recordClickEventArgs.RowData.UserId}/{recordClickEventArgs.RowData.ShiftUserId}");
        }

        /// <summary>
        /// The integer passed with each builder call is a fixed sequence number that Blazor uses to
        /// match frames between renders, so each call site keeps its own constant value.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ScreenExplantionComp>(0);
            builder.AddAttribute(1, "Screenid", 243);
            builder.AddAttribute(2, "Customid", new int?(329));
            builder.AddAttribute(3, "CallerId", 5);
            builder.CloseComponent();

            // The permissions dictionary passed to the fragment is ignored; the wrapper only
            // decides whether RenderPage appears or a redirect to the root happens.
            RenderFragment<Dictionary<string, string>> permContent = perms => RenderPage;
            builder.OpenComponent<Perm>(5);
            builder.AddAttribute(6, "Redirect", true);
            builder.AddAttribute(7, "RedirectRoute", "/");
            builder.AddAttribute(8, "ScreenCode", "UNZIR");
            builder.AddAttribute(9, "ChildContent", permContent);
            builder.CloseComponent();

            // The style block is added after the permission wrapper, so it is present even when
            // the page body is not rendered.
            builder.AddMarkupContent(151, PageStyle);
        }

        /// <summary>
        /// Fills the page template's slots; each slot is a separate method below.
        /// </summary>
        private void RenderPage(RenderTreeBuilder builder)
        {
            // Until initialization finishes, nothing is rendered inside the permission wrapper, so
            // the dictionary indexers below are not reached while the dictionary is still empty.
            if (!IsRender)
                return;

            builder.OpenComponent<PageTemplate>(10);
            builder.AddAttribute(11, "BodyPadding", "1rem");
            builder.AddAttribute(12, "TopLeft", new RenderFragment(RenderTopLeft));
            builder.AddAttribute(33, "TopRight", new RenderFragment(RenderTopRight));
            builder.AddAttribute(42, "BottomLeft", new RenderFragment(RenderBottomLeft));
            builder.AddAttribute(47, "ChildContent", new RenderFragment(RenderBody));
            builder.CloseComponent();
        }

        private void RenderTopLeft(RenderTreeBuilder builder)
        {
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "d-flex flex-column gap-1");

            builder.OpenComponent<SfBreadcrumb>(15);
            builder.AddAttribute(16, "ChildContent", (RenderFragment)(breadcrumb =>
            {
                breadcrumb.OpenComponent<BreadcrumbItems>(17);
                breadcrumb.AddAttribute(18, "ChildContent", (RenderFragment)(items =>
                {
                    items.OpenComponent<BreadcrumbItem>(19);
                    // Right-to-left mode uses a fixed Arabic label instead of a dictionary lookup.
                    items.AddAttribute(20, "Text", _languageHelper.IsRTL ? "الصفحة الرئسية" : "Home");
                    items.AddAttribute(21, "IconCss", "e-icons e-home");
                    items.AddAttribute(22, "Url", "/");
                    items.CloseComponent();

                    items.OpenComponent<BreadcrumbItem>(24);
                    items.AddAttribute(25, "Text", langDictionary["All Shifts"]);
                    items.AddAttribute(26, "Url", "./Pos/Shifts");
                    items.CloseComponent();
                }));
                breadcrumb.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<Title>(28);
            builder.AddAttribute(29, "ChildContent", (RenderFragment)(title =>
            {
                title.OpenElement(30, "h1");
                title.AddAttribute(31, "class", "fw-bold title");
                title.AddContent(32, langDictionary["All Shifts"]);
                title.CloseElement();
            }));
            builder.CloseComponent();

            builder.CloseElement();
        }

        private void RenderTopRight(RenderTreeBuilder builder)
        {
            // The EditContext passed in is not used; the fragment always renders the search bar.
            RenderFragment<EditContext> formContent = context => RenderSearchBar;

            builder.OpenComponent<EditForm>(34);
            // Binding pagination as the form model lets the search bar write straight into the
            // same object GetUserShifts sends to the service.
            builder.AddAttribute(35, "Model", pagination);
            builder.AddAttribute(36, "ChildContent", formContent);
            builder.CloseComponent();
        }

        private void RenderSearchBar(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SearchBar2>(37);
            builder.AddAttribute(38, "PlaceHolder", langDictionary["Search Users"]);
            // HandleSearch takes no argument, so the string the search bar raises is discarded;
            // the search text arrives separately through ValueChanged.
            builder.AddAttribute(39, "HandleSearch", EventCallback.Factory.Create<string>(this, HandleSearch));
            builder.AddAttribute(40, "Value", pagination.SearchString);
            builder.AddAttribute(41, "ValueChanged", EventCallback.Factory.Create<string>(this, value => pagination.SearchString = value));
            builder.CloseComponent();
        }

        private void RenderBottomLeft(RenderTreeBuilder builder)
        {
            builder.OpenElement(43, "h3");
            builder.AddAttribute(44, "class", "title");
            builder.AddAttribute(45, "style", "font-weight: normal;");
            builder.AddContent(46, langDictionary["This page displays the session breakdown of users across all shifts."]);
            builder.CloseElement();
        }

        private void RenderBody(RenderTreeBuilder builder)
        {
            builder.OpenElement(48, "div");
            builder.AddAttribute(49, "class", "row-3");

            builder.OpenComponent<SfGrid<DetailedUserShiftView>>(50);
            // The grid shows the same list instance that GetUserShifts appends to.
            builder.AddAttribute(51, "DataSource", UserShifts);
            builder.AddAttribute(52, "AllowFiltering", true);
            builder.AddAttribute(53, "Height", "100%");
            builder.AddAttribute(54, "AllowResizing", true);
            builder.AddAttribute(55, "EnableRtl", _languageHelper.IsRTL);
            builder.AddAttribute(56, "ChildContent", new RenderFragment(RenderGridContent));
            // Stores the grid instance so GetUserShifts can call Refresh after appending rows.
            builder.AddComponentReferenceCapture(142, value => Grid = (SfGrid<DetailedUserShiftView>)value);
            builder.CloseComponent();

            // The sentinel exists only while a list is loaded, which keeps it absent during the
            // gap after HandleSearch.
            if (UserShifts != null)
            {
                // Renders a padded div after the grid whose element reference is handed to the
                // intersection observer, so the observer can report when the div scrolls into
                // view.
                RenderFragment<IntersectionObserverContext> observerContent = context => observer =>
                {
                    observer.OpenElement(145, "div");
                    observer.AddAttribute(146, "style", "padding:1rem;");
                    observer.AddElementReferenceCapture(147, value => context.Ref.Current = value);
                    // While the div is visible, an AsyncOperation component is rendered with
                    // GetNextSet as its callback; when the div leaves the view, the component is
                    // removed.
                    if (context.IsIntersecting)
                    {
                        observer.OpenComponent<AsyncOperation>(148);
                        observer.AddAttribute(149, "AsyncOpertaion", EventCallback.Factory.Create(this, GetNextSet));
                        observer.CloseComponent();
                    }
                    observer.CloseElement();
                };

                builder.OpenComponent<IntersectionObserve>(143);
                builder.AddAttribute(144, "ChildContent", observerContent);
                builder.CloseComponent();
            }

            builder.CloseElement();
        }

        private void RenderGridContent(RenderTreeBuilder builder)
        {
            // Double-clicking a row routes through GoToPayment.
            builder.OpenComponent<GridEvents<DetailedUserShiftView>>(57);
            builder.AddAttribute(58, "OnRecordDoubleClick", EventCallback.Factory.Create<RecordDoubleClickEventArgs<DetailedUserShiftView>>(this, GoToPayment));
            builder.CloseComponent();

            builder.OpenComponent<GridEditSettings>(60);
            builder.AddAttribute(61, "ChildContent", (RenderFragment)(editSettings =>
            {
                // Filtering uses the menu filter style, with the filter settings nested inside the
                // edit settings component.
                editSettings.OpenComponent<GridFilterSettings>(62);
                editSettings.AddAttribute(63, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                editSettings.CloseComponent();
            }));
            builder.CloseComponent();

            // The grid passes each row as object; it is cast to DetailedUserShiftView for the
            // detail table.
            RenderFragment<object> detailTemplate = context => detail => RenderDetailTemplate(detail, context as DetailedUserShiftView);
            builder.OpenComponent<GridTemplates>(65);
            builder.AddAttribute(66, "DetailTemplate", detailTemplate);
            builder.CloseComponent();

            builder.OpenComponent<GridColumns>(85);
            builder.AddAttribute(86, "ChildContent", new RenderFragment(RenderColumns));
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds a two-row table: payment type names, then the shift's amount for each. Both rows
        /// iterate paymentTypes in the same order, so each amount sits under its own header.
        /// </summary>
        private void RenderDetailTemplate(RenderTreeBuilder builder, DetailedUserShiftView shift)
        {
            builder.OpenElement(67, "table");
            builder.AddAttribute(68, "class", "detailtable");
            builder.AddAttribute(69, "width", "100%");
            builder.OpenElement(70, "tbody");

            builder.OpenElement(71, "tr");
            foreach (var paymentType in paymentTypes)
            {
                builder.OpenElement(72, "th");
                // Header text follows the language direction: the foreign name in right-to-left
                // mode, otherwise PaymentTypeName.
                builder.AddContent(73, _languageHelper.IsRTL ? paymentType.ForeignName : paymentType.PaymentTypeName);
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.OpenElement(75, "tr");
            foreach (var paymentType in paymentTypes)
            {
                // Matches on type id; if several payments share a type, only the first is shown.
                var payment = shift.InvoicePayments.FirstOrDefault(v => v.TypeId == paymentType.Id);
                // Example: with two payment types where the shift has a payment for only the
                // first, the first cell shows that amount and the second shows zero, both
                // formatted with the same DecimalPlacesString.
                if (payment == null)
                {
                    builder.OpenElement(76, "td");
                    builder.OpenElement(77, "span");
                    builder.AddAttribute(78, "style", "font-weight: 500;");
                    builder.AddContent(79, zero.ToString(CurrencyFormat.DecimalPlacesString));
                    builder.CloseElement();
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenElement(80, "td");
                    builder.OpenElement(81, "span");
                    builder.AddAttribute(82, "style", "font-weight: 500;");
                    builder.AddContent(83, payment.amount.ToString(CurrencyFormat.DecimalPlacesString));
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Defines seven columns. Several use templates that render nothing when the row is not a
        /// DetailedUserShiftView or when the date they need is missing.
        /// </summary>
        private void RenderColumns(RenderTreeBuilder builder)
        {
            RenderFragment<object> sequenceTemplate = context => column =>
            {
                if (context is DetailedUserShiftView shift)
                {
                    column.OpenElement(92, "span");
                    column.AddContent(93, shift.SequenceName);
                    column.CloseElement();
                }
            };

            RenderFragment<object> startTimeTemplate = context => column =>
            {
                if (context is DetailedUserShiftView shift && shift.StartingDate.HasValue)
                {
                    column.OpenElement(111, "span");
                    // A 12-hour clock time with an AM/PM designator; the date part is shown in the
                    // separate Date column.
                    column.AddContent(112, shift.StartingDate.Value.ToString("hh:mm tt"));
                    column.CloseElement();
                }
            };

            // A shift without an ending date is shown as ongoing, styled by the ongoing-text rule
            // in PageStyle.
            RenderFragment<object> endTimeTemplate = context => column =>
            {
                if (context is DetailedUserShiftView shift && shift.EndingDate.HasValue)
                {
                    column.OpenElement(119, "span");
                    column.AddContent(120, shift.EndingDate.Value.ToString("hh:mm tt"));
                    column.CloseElement();
                    return;
                }
                column.OpenElement(121, "span");
                column.AddAttribute(122, "class", "ongoing-text");
                column.AddContent(123, langDictionary["Ongoing"]);
                column.CloseElement();
            };

            RenderFragment<object> dateTemplate = context => column =>
            {
                if (context is DetailedUserShiftView shift && shift.StartingDate.HasValue)
                {
                    column.OpenElement(130, "span");
                    // Abbreviated weekday followed by month/day/year.
                    column.AddContent(131, shift.StartingDate.Value.ToString("ddd, MM/dd/yyyy"));
                    column.CloseElement();
                }
            };

            RenderFragment<object> billsTemplate = context => column =>
            {
                if (context is DetailedUserShiftView shift)
                {
                    column.OpenElement(138, "span");
                    // Shows the count followed by a space and the localized word from the
                    // dictionary.
                    column.AddContent(139, shift.NumberOfBills);
                    column.AddContent(140, " ");
                    column.AddContent(141, DictionaryExtension.GetValueOrDefault(langDictionary, "bill(s)"));
                    column.CloseElement();
                }
            };

            // Each Field names a DetailedUserShiftView property that the grid filters on; every
            // column uses a Contains filter operator.
            builder.OpenComponent<GridColumn>(87);
            builder.AddAttribute(88, "Field", "SequenceName");
            builder.AddAttribute(89, "HeaderText", langDictionary["Shift Id"]);
            builder.AddAttribute(90, "FilterSettings", new FilterSettings { Operator = Operator.Contains });
            builder.AddAttribute(91, "Template", sequenceTemplate);
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(95);
            builder.AddAttribute(96, "Field", "UserId");
            builder.AddAttribute(97, "Width", "120px");
            builder.AddAttribute(98, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "User ID"));
            builder.AddAttribute(99, "FilterSettings", new FilterSettings { Operator = Operator.Contains });
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(101);
            builder.AddAttribute(102, "Field", "UserName");
            builder.AddAttribute(103, "HeaderText", langDictionary["User"]);
            builder.AddAttribute(104, "FilterSettings", new FilterSettings { Operator = Operator.Contains });
            builder.CloseComponent();

            // This column and the Date column below are both bound to StartingDate; they differ
            // only in the template that formats the value.
            builder.OpenComponent<GridColumn>(106);
            builder.AddAttribute(107, "Field", "StartingDate");
            builder.AddAttribute(108, "HeaderText", langDictionary["Shift started"]);
            builder.AddAttribute(109, "FilterSettings", new FilterSettings { Operator = Operator.Contains });
            builder.AddAttribute(110, "Template", startTimeTemplate);
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(114);
            builder.AddAttribute(115, "Field", "EndingDate");
            builder.AddAttribute(116, "HeaderText", langDictionary["Shift ended"]);
            builder.AddAttribute(117, "FilterSettings", new FilterSettings { Operator = Operator.Contains });
            builder.AddAttribute(118, "Template", endTimeTemplate);
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(125);
            builder.AddAttribute(126, "Field", "StartingDate");
            builder.AddAttribute(127, "HeaderText", langDictionary["Date"]);
            builder.AddAttribute(128, "FilterSettings", new FilterSettings { Operator = Operator.Contains });
            builder.AddAttribute(129, "Template", dateTemplate);
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(133);
            builder.AddAttribute(134, "Field", "NumberOfBills");
            builder.AddAttribute(135, "HeaderText", langDictionary["Number of bills"]);
            builder.AddAttribute(136, "FilterSettings", new FilterSettings { Operator = Operator.Contains });
            builder.AddAttribute(137, "Template", billsTemplate);
            builder.CloseComponent();
        }

        /// <summary>
        /// CSS for the classes used above, including ongoing-text, title and detailtable; it is
        /// injected as raw markup at the end of the render tree.
        /// </summary>
        private const string PageStyle = "<style>\n\n    .ongoing-text {\n        color: green;\n        font-weight: bold;\n    }\n\n    .blue-button {\n        background-color: #2699FB;\n        color: white;\n        border: none;\n        font-size: 1.2rem;\n        padding: 0.8rem 0.8rem;\n        box-shadow: 0px 3px 6px #00000029;\n        border-radius: 0.6rem;\n        font-weight: bold;\n        text-decoration: none;\n    }\n\n        .blue-button:hover {\n            background-color: #0062b5;\n            color: white !important\n        }\n\n    .title {\n        font-weight: bold;\n        color: #606060;\n    }\n\n    .detailtable {\n        table-layout: fixed;\n        text-align: center;\n    }\n\n    .header {\n        border-bottom: 1px solid #f96b0152 !important;\n        background-color: #f5f6fa !important;\n    }\n</style>";
    }
}
