/*
 * Renders the Companies page as a hand-built Blazor render tree with five parts: a screen-access
 * component, a modal company setup wizard, a three-level grid of companies, locations and
 * departments, and a loading spinner. The data, labels and handlers are inherited members:
 * CompaniesViewModel, LocationsViewModel and DepartmentsViewModel feed the grids, CDictionary
 * supplies the visible text, and Perms decides whether the add button appears. Expanding a company
 * row renders a locations grid filtered to that company's Id, and expanding a location renders a
 * departments grid filtered to that location's Id. Wizard visibility, spinner visibility and the
 * company grid's data source are two-way bound, so child components write their changes back into
 * the inherited fields. The page body waits until CompaniesViewModel is non-null and startrend is
 * true, while the wizard and spinner are emitted on every pass.
 */
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using System.Data;
using System.Drawing;
using EldeLin.Blazor.Shared;
using EldeLin.Blazor.Shared.Pages.wizard;
using EldeLin.Blazor.Shared.ViewModels.RequestDtos;
using Microsoft.AspNetCore.Components.Web;
using EldeLin.Blazor.Shared.PointofSales.Components;
using EldeLin.Blazor.Shared.PointofSales;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.helper;
using System.Text.Json;
using System.Net.Http.Json;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Inputs;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.inputs;

namespace EldeLin.Blazor.Shared.Pages
{
    /// <summary>
    /// The Companies.razor page provides the following functionalities:
    /// 1.) Adding new companies through the setup wizard
    /// 2.) Displaying all companies with their locations and departments hierarchical
    ///  /// </summary>
    [Authorize]
    [Layout(typeof(EldeLin.Blazor.Shared.Shared.UserMLayout))]
    [Route("/Companies")]
    public class Companies : CompanyBase
    {
        /// <summary>
        /// Read inside each grid fragment for IsRTL, so all three grid levels take their
        /// right-to-left setting from the same helper at the time they render.
        /// </summary>
        [Inject] LanguageHelper _languageHelper { get; set; }
        [Inject] private NavigationManager NavManager { get; set; }

        /// <summary>
        /// Runs on every render of the page and always emits frames in the same order: access
        /// check, wizard, the optional page body, spinner, then a style block. Each Open/Add call
        /// carries a literal sequence number that Blazor's diffing uses to match frames between
        /// renders. Numbers must stay fixed per source position rather than computed, and a new
        /// frame needs a number of its own; reusing one at a different position makes the diff pair
        /// the wrong frames.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // HasScreen is emitted before anything else and unconditionally, with the route and
            // the required screen code passed as plain string parameters.
            builder.OpenComponent<HasScreen>(0);
            builder.AddAttribute(1, "RedirectRoute", "/USRM");
            builder.AddAttribute(2, "ReqScreenCode", "ACOMP");
            builder.CloseComponent();
            // Raw markup content is inserted as-is between components; here it only adds a line
            // break to the output.
            builder.AddMarkupContent(3, "\n");

            // The wizard is emitted outside the data check at 58, so it can open even before the
            // company list has loaded.
            builder.OpenComponent<WizardForm>(4);
            builder.AddAttribute(5, "IsUserRequired", false);
            builder.AddAttribute(6, "IsModal", true);
            // EventCallback.Factory.Create with this as receiver makes Blazor re-render this page
            // after WizardSubmitted completes, so the page refreshes without an explicit
            // StateHasChanged call.
            builder.AddAttribute(7, "OnSubmit", EventCallback.Factory.Create<WizardData>(this, WizardSubmitted));
            builder.AddAttribute(8, "Visible", AddNewCompany);
            // Together with the Visible attribute above this forms a two-way binding: when the
            // wizard closes itself it passes false, which is written back to AddNewCompany so the
            // next render does not reopen it.
            builder.AddAttribute(9, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => AddNewCompany = value));
            builder.CloseComponent();

            // Both conditions must hold before the page body renders. For example, while
            // CompaniesViewModel is still null only the access check, the wizard, the spinner and
            // the style block are emitted, so the spinner can show during loading without the grid
            // touching a null source.
            if (CompaniesViewModel != null && startrend)
            {
                builder.OpenComponent<PageTemplate>(10);
                builder.AddAttribute(11, "BodyPadding", "1rem");
                // Each slot is passed as a RenderFragment delegate; its inner builder calls run
                // when PageTemplate renders that slot, not during this method, so fields captured
                // inside are read at that later time.
                builder.AddAttribute(12, "TopLeft", (RenderFragment)(topLeft =>
                {
                    topLeft.OpenElement(13, "div");
                    topLeft.AddAttribute(14, "class", "d-flex flex-column gap-1");
                    topLeft.OpenComponent<SfBreadcrumb>(15);
                    topLeft.AddAttribute(16, "ChildContent", (RenderFragment)(breadcrumb =>
                    {
                        breadcrumb.OpenComponent<BreadcrumbItems>(17);
                        breadcrumb.AddAttribute(18, "ChildContent", (RenderFragment)(items =>
                        {
                            items.OpenComponent<BreadcrumbItem>(19);
                            items.AddAttribute(20, "IconCss", "e-icons e-home");
                            items.AddAttribute(21, "Url", "/USRM");
                            items.CloseComponent();
                            items.OpenComponent<BreadcrumbItem>(22);
                            // The breadcrumb label and the heading below both use the same
                            // CDictionary key, so one translation change updates both places.
                            items.AddAttribute(23, "Text", CDictionary["Companies"]);
                            items.AddAttribute(24, "Url", "./breadcrumb/default-functionalities");
                            items.CloseComponent();
                        }));
                        breadcrumb.CloseComponent();
                    }));
                    topLeft.CloseComponent();
                    topLeft.OpenComponent<EldeLin.Blazor.Shared.Components.Layouts.Title>(25);
                    topLeft.AddAttribute(26, "ChildContent", (RenderFragment)(title =>
                    {
                        title.OpenElement(27, "h2");
                        title.AddAttribute(28, "class", "fw-bold title");
                        title.AddContent(29, CDictionary["Companies"]);
                        title.CloseElement();
                    }));
                    topLeft.CloseComponent();
                    topLeft.CloseElement();
                }));
                builder.AddAttribute(30, "TopRight", (RenderFragment)(topRight =>
                {
                    // Evaluated each time the TopRight fragment renders: the New Company button
                    // exists only when Perms holds an "ADD" key, and nothing at all is emitted in
                    // that slot otherwise.
                    if (Perms.ContainsKey("ADD"))
                    {
                        topRight.OpenComponent<MdButton>(31);
                        topRight.AddAttribute(32, "FontSize", 1.5);
                        // The button only invokes the inherited NewCompanySetup; whether the
                        // wizard opens depends on what that method does to AddNewCompany.
                        topRight.AddAttribute(33, "OnClick", EventCallback.Factory.Create(this, NewCompanySetup));
                        topRight.AddAttribute(34, "Color", MdButton.Colors.Blue);
                        topRight.AddAttribute(35, "IconClass", "fa-solid fa-plus");
                        topRight.AddAttribute(36, "ChildContent", (RenderFragment)(label =>
                        {
                            label.AddContent(37, CDictionary["New Company"]);
                        }));
                        topRight.CloseComponent();
                    }
                }));
                builder.AddAttribute(38, "ChildContent", (RenderFragment)(content =>
                {
                    // The grid sits inside an ErrorBoundary, so an exception thrown while
                    // rendering the grid is caught by the boundary instead of stopping the whole
                    // page.
                    content.OpenComponent<ErrorBoundary>(39);
                    content.AddAttribute(40, "ChildContent", (RenderFragment)(boundary =>
                    {
                        boundary.OpenComponent<SfGrid<CompaniesView>>(41);
                        boundary.AddAttribute(42, "ID", "Companies");
                        // The grid reads CompaniesViewModel directly; paging, sorting and the
                        // column chooser all work on this in-memory list.
                        boundary.AddAttribute(43, "DataSource", CompaniesViewModel);
                        boundary.AddAttribute(44, "AllowPaging", true);
                        boundary.AddAttribute(45, "FrozenColumns", 0);
                        boundary.AddAttribute(46, "AllowSorting", true);
                        boundary.AddAttribute(47, "EnableRtl", _languageHelper.IsRTL);
                        boundary.AddAttribute(48, "ShowColumnChooser", true);
                        // The "ColumnChooser" toolbar entry is what lets users reveal the columns
                        // declared below with Visible set to false.
                        boundary.AddAttribute(49, "Toolbar", new List<string>() { "ColumnChooser" });
                        boundary.AddAttribute(50, "AllowResizing", true);
                        boundary.AddAttribute(51, "ClipMode", Syncfusion.Blazor.Grids.ClipMode.EllipsisWithTooltip);
                        // Completes a two-way binding for the data source: whatever list the grid
                        // reports is copied into CompaniesViewModel. If the grid reports null, the
                        // field becomes null and the check at 58 hides the whole page body on the
                        // next render.
                        boundary.AddAttribute(52, "DataSourceChanged", EventCallback.Factory.Create<IEnumerable<CompaniesView>>(this, value => CompaniesViewModel = value?.ToList()));
                        boundary.AddAttribute(53, "ChildContent", (RenderFragment)(grid =>
                        {
                            // A custom toolbar with a single right-aligned input item replaces
                            // plain text items; its text box raises Input on each keystroke and
                            // forwards the event to the inherited OnInput handler.
                            grid.OpenComponent<SfToolbar>(54);
                            grid.AddAttribute(55, "ChildContent", (RenderFragment)(toolbar =>
                            {
                                toolbar.OpenComponent<ToolbarItems>(56);
                                toolbar.AddAttribute(57, "ChildContent", (RenderFragment)(toolbarItems =>
                                {
                                    toolbarItems.OpenComponent<ToolbarItem>(58);
                                    toolbarItems.AddAttribute(59, "Type", Syncfusion.Blazor.Navigations.ItemType.Input);
                                    toolbarItems.AddAttribute(60, "Align", ItemAlign.Right);
                                    toolbarItems.AddAttribute(61, "Template", (RenderFragment)(search =>
                                    {
                                        search.OpenComponent<SfTextBox>(62);
                                        search.AddAttribute(63, "Placeholder", CDictionary["Search"]);
                                        search.AddAttribute(64, "Input", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.InputEventArgs>(this, OnInput));
                                        search.CloseComponent();
                                    }));
                                    toolbarItems.CloseComponent();
                                }));
                                toolbar.CloseComponent();
                            }));
                            grid.CloseComponent();

                            // GridEvents wires three inherited handlers: RowDataBoundHandler for
                            // each bound row, ShowCompanySetup on a record double-click, and
                            // RowSelecthandler when a row is selected.
                            grid.OpenComponent<GridEvents<CompaniesView>>(65);
                            grid.AddAttribute(66, "RowDataBound", EventCallback.Factory.Create<RowDataBoundEventArgs<CompaniesView>>(this, RowDataBoundHandler));
                            grid.AddAttribute(67, "OnRecordDoubleClick", EventCallback.Factory.Create<RecordDoubleClickEventArgs<CompaniesView>>(this, ShowCompanySetup));
                            grid.AddAttribute(68, "RowSelected", EventCallback.Factory.Create<RowSelectEventArgs<CompaniesView>>(this, RowSelecthandler));
                            grid.CloseComponent();

                            grid.OpenComponent<GridColumns>(69);
                            grid.AddAttribute(70, "ChildContent", (RenderFragment)(columns =>
                            {
                                // Each column's Field string is resolved by name against
                                // CompaniesView, so it must match a property name exactly, for
                                // example EnableCostCenteres; a mismatch leaves that column
                                // without data.
                                columns.OpenComponent<GridColumn>(71);
                                columns.AddAttribute(72, "Field", "CompanyLogo");
                                columns.AddAttribute(73, "HeaderText", CDictionary["Logo"]);
                                // The template receives the row as object and casts it with as, so
                                // a non-CompaniesView context becomes null and the
                                // null-conditional check below falls back to the default image.
                                columns.AddAttribute(74, "Template", (RenderFragment<object>)(context => logo =>
                                {
                                    var company = context as CompaniesView;
                                    string imageSource = "NoImage.jpg";
                                    // The choice tests CompanyLogo but renders CompanyLogoBase64
                                    // as the src. For example, a row with CompanyLogo null or ""
                                    // renders src="NoImage.jpg", a relative path; a row with any
                                    // non-empty CompanyLogo renders its CompanyLogoBase64 value.
                                    if (!string.IsNullOrEmpty(company?.CompanyLogo))
                                    {
                                        imageSource = company.CompanyLogoBase64;
                                    }
                                    logo.OpenElement(75, "div");
                                    logo.OpenElement(76, "img");
                                    logo.AddAttribute(77, "src", imageSource);
                                    logo.AddAttribute(78, "width", "40");
                                    logo.AddAttribute(79, "height", "40");
                                    logo.CloseElement();
                                    logo.CloseElement();
                                }));
                                columns.CloseComponent();

                                columns.OpenComponent<GridColumn>(80);
                                columns.AddAttribute(81, "Field", "CompanyName");
                                columns.AddAttribute(82, "HeaderText", CDictionary["Company Name"]);
                                columns.AddAttribute(83, "ShowInColumnChooser", true);
                                columns.CloseComponent();

                                columns.OpenComponent<GridColumn>(84);
                                columns.AddAttribute(85, "Field", "CompanyAddress");
                                columns.AddAttribute(86, "HeaderText", CDictionary["Address"]);
                                // Columns with Visible false are hidden at first but stay
                                // available in the column chooser enabled at 123.
                                columns.AddAttribute(87, "Visible", false);
                                columns.CloseComponent();

                                columns.OpenComponent<GridColumn>(88);
                                columns.AddAttribute(89, "Field", "Email");
                                columns.AddAttribute(90, "HeaderText", CDictionary["Email"]);
                                columns.CloseComponent();

                                columns.OpenComponent<GridColumn>(91);
                                columns.AddAttribute(92, "Field", "Phone");
                                columns.AddAttribute(93, "HeaderText", CDictionary["Phone"]);
                                columns.CloseComponent();

                                columns.OpenComponent<GridColumn>(94);
                                columns.AddAttribute(95, "Field", "Mobile");
                                columns.AddAttribute(96, "HeaderText", CDictionary["Mobile"]);
                                columns.AddAttribute(97, "Visible", false);
                                columns.CloseComponent();

                                columns.OpenComponent<GridColumn>(98);
                                columns.AddAttribute(99, "Field", "Website");
                                columns.AddAttribute(100, "HeaderText", CDictionary["Web Site"]);
                                columns.AddAttribute(101, "Visible", false);
                                columns.CloseComponent();

                                columns.OpenComponent<GridColumn>(102);
                                columns.AddAttribute(103, "Field", "CurrencyName");
                                columns.AddAttribute(104, "HeaderText", CDictionary["Main Currency"]);
                                columns.CloseComponent();

                                columns.OpenComponent<GridColumn>(105);
                                columns.AddAttribute(106, "Field", "VATApplicable");
                                columns.AddAttribute(107, "HeaderText", CDictionary["VAT Applicable"]);
                                // Boolean fields use DisplayAsCheckBox with centered alignment, so
                                // true and false show as checked and unchecked boxes rather than
                                // text.
                                columns.AddAttribute(108, "DisplayAsCheckBox", true);
                                columns.AddAttribute(109, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
                                columns.CloseComponent();

                                columns.OpenComponent<GridColumn>(110);
                                columns.AddAttribute(111, "Field", "MultiStore");
                                columns.AddAttribute(112, "HeaderText", CDictionary["Multi Store"]);
                                columns.AddAttribute(113, "DisplayAsCheckBox", true);
                                columns.AddAttribute(114, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
                                columns.CloseComponent();

                                columns.OpenComponent<GridColumn>(115);
                                columns.AddAttribute(116, "Field", "DateFormat");
                                columns.AddAttribute(117, "HeaderText", CDictionary["Date Format"]);
                                columns.AddAttribute(118, "Visible", false);
                                columns.CloseComponent();

                                columns.OpenComponent<GridColumn>(119);
                                columns.AddAttribute(120, "Field", "RegistrationNumber");
                                columns.AddAttribute(121, "HeaderText", CDictionary["CR"]);
                                columns.AddAttribute(122, "Visible", false);
                                columns.CloseComponent();

                                columns.OpenComponent<GridColumn>(123);
                                columns.AddAttribute(124, "Field", "TRN");
                                columns.AddAttribute(125, "HeaderText", CDictionary["TRN"]);
                                columns.AddAttribute(126, "Visible", false);
                                columns.CloseComponent();

                                columns.OpenComponent<GridColumn>(127);
                                columns.AddAttribute(128, "Field", "EnableCostCenteres");
                                columns.AddAttribute(129, "HeaderText", CDictionary["Cost Center"]);
                                columns.AddAttribute(130, "DisplayAsCheckBox", true);
                                columns.AddAttribute(131, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
                                columns.CloseComponent();
                            }));
                            grid.CloseComponent();

                            grid.OpenComponent<GridTemplates>(132);
                            // The detail template renders once for each company row the user
                            // expands, producing a nested locations grid for that row only.
                            grid.AddAttribute(133, "DetailTemplate", (RenderFragment<object>)(context => locations =>
                            {
                                var company = context as CompaniesView;
                                locations.OpenComponent<SfGrid<LocationsView>>(134);
                                locations.AddAttribute(135, "ID", "Locations");
                                // Every expanded company gets the full LocationsViewModel list,
                                // and the Query narrows it to matching rows. For example,
                                // expanding company Id 5 shows only locations whose CompanyId is
                                // 5; a context that is not a CompaniesView falls back to Id 0.
                                locations.AddAttribute(136, "DataSource", LocationsViewModel);
                                locations.AddAttribute(137, "Query", new Syncfusion.Blazor.Data.Query().Where("CompanyId", "equal", company?.Id ?? 0, false, false));
                                locations.AddAttribute(138, "EnableRtl", _languageHelper.IsRTL);
                                locations.AddAttribute(139, "ChildContent", (RenderFragment)(locationGrid =>
                                {
                                    locationGrid.OpenComponent<GridPageSettings>(140);
                                    // Locations are paged eight at a time, so a company with 20
                                    // locations shows pages of 8, 8 and 4.
                                    locationGrid.AddAttribute(141, "PageSize", 8);
                                    locationGrid.CloseComponent();

                                    locationGrid.OpenComponent<GridTemplates>(142);
                                    // A second detail level: each expanded location row renders
                                    // its own departments grid built the same way.
                                    locationGrid.AddAttribute(143, "DetailTemplate", (RenderFragment<object>)(DepartmentsContext => departments =>
                                    {
                                        var location = DepartmentsContext as LocationsView;
                                        departments.OpenComponent<SfGrid<DepartmentsView>>(144);
                                        departments.AddAttribute(145, "ID", "Departments");
                                        departments.AddAttribute(146, "DataSource", DepartmentsViewModel);
                                        // Departments are filtered by LocationId from the shared
                                        // DepartmentsViewModel. For example, expanding location Id
                                        // 12 shows only departments whose LocationId is 12; a
                                        // missing context falls back to Id 0.
                                        departments.AddAttribute(147, "Query", new Syncfusion.Blazor.Data.Query().Where("LocationId", "equal", location?.Id ?? 0, false, false));
                                        departments.AddAttribute(148, "EnableRtl", _languageHelper.IsRTL);
                                        departments.AddAttribute(149, "ChildContent", (RenderFragment)(departmentGrid =>
                                        {
                                            departmentGrid.OpenComponent<GridColumns>(150);
                                            departmentGrid.AddAttribute(151, "ChildContent", (RenderFragment)(departmentColumns =>
                                            {
                                                departmentColumns.OpenComponent<GridColumn>(152);
                                                departmentColumns.AddAttribute(153, "AllowGrouping", false);
                                                departmentColumns.AddAttribute(154, "Field", "Id");
                                                // The hidden Id column is the primary key, which
                                                // gives the departments grid a key for each row
                                                // without showing the value to users.
                                                departmentColumns.AddAttribute(155, "IsPrimaryKey", true);
                                                departmentColumns.AddAttribute(156, "HeaderText", "Id");
                                                departmentColumns.AddAttribute(157, "Visible", false);
                                                departmentColumns.CloseComponent();

                                                departmentColumns.OpenComponent<GridColumn>(158);
                                                departmentColumns.AddAttribute(159, "AllowGrouping", false);
                                                departmentColumns.AddAttribute(160, "Field", "Name");
                                                departmentColumns.AddAttribute(161, "HeaderText", CDictionary["Department Name"]);
                                                departmentColumns.AddAttribute(162, "Visible", true);
                                                departmentColumns.CloseComponent();
                                            }));
                                            departmentGrid.CloseComponent();
                                        }));
                                        departments.CloseComponent();
                                    }));
                                    locationGrid.CloseComponent();

                                    locationGrid.OpenComponent<GridColumns>(163);
                                    locationGrid.AddAttribute(164, "ChildContent", (RenderFragment)(locationColumns =>
                                    {
                                        locationColumns.OpenComponent<GridColumn>(165);
                                        locationColumns.AddAttribute(166, "AllowGrouping", false);
                                        locationColumns.AddAttribute(167, "Field", "Id");
                                        // As in the departments grid, the hidden Id column acts as
                                        // the row key for the locations grid.
                                        locationColumns.AddAttribute(168, "IsPrimaryKey", true);
                                        locationColumns.AddAttribute(169, "HeaderText", "Id");
                                        locationColumns.AddAttribute(170, "Visible", false);
                                        locationColumns.CloseComponent();

                                        locationColumns.OpenComponent<GridColumn>(171);
                                        locationColumns.AddAttribute(172, "AllowGrouping", false);
                                        locationColumns.AddAttribute(173, "Field", "LocationName");
                                        locationColumns.AddAttribute(174, "HeaderText", CDictionary["Location Name"]);
                                        locationColumns.CloseComponent();

                                        locationColumns.OpenComponent<GridColumn>(175);
                                        locationColumns.AddAttribute(176, "AllowGrouping", false);
                                        locationColumns.AddAttribute(177, "Field", "TypeName");
                                        locationColumns.AddAttribute(178, "HeaderText", CDictionary["Location Type"]);
                                        locationColumns.CloseComponent();

                                        locationColumns.OpenComponent<GridColumn>(179);
                                        locationColumns.AddAttribute(180, "AllowGrouping", false);
                                        locationColumns.AddAttribute(181, "Field", "LocationAddress");
                                        locationColumns.AddAttribute(182, "HeaderText", CDictionary["Location Address"]);
                                        locationColumns.CloseComponent();

                                        locationColumns.OpenComponent<GridColumn>(183);
                                        locationColumns.AddAttribute(184, "AllowGrouping", false);
                                        locationColumns.AddAttribute(185, "Field", "PhoneNumber");
                                        locationColumns.AddAttribute(186, "HeaderText", CDictionary["Phone No"]);
                                        locationColumns.CloseComponent();

                                        locationColumns.OpenComponent<GridColumn>(187);
                                        locationColumns.AddAttribute(188, "AllowGrouping", false);
                                        locationColumns.AddAttribute(189, "Field", "EmailAddress");
                                        locationColumns.AddAttribute(190, "HeaderText", CDictionary["Email Address"]);
                                        locationColumns.AddAttribute(191, "Visible", false);
                                        locationColumns.CloseComponent();

                                        locationColumns.OpenComponent<GridColumn>(192);
                                        locationColumns.AddAttribute(193, "AllowGrouping", false);
                                        locationColumns.AddAttribute(194, "Field", "Website");
                                        locationColumns.AddAttribute(195, "HeaderText", CDictionary["Website"]);
                                        locationColumns.AddAttribute(196, "Visible", false);
                                        locationColumns.CloseComponent();

                                        locationColumns.OpenComponent<GridColumn>(197);
                                        locationColumns.AddAttribute(198, "AllowGrouping", false);
                                        // Field names refer to LocationsView properties, so
                                        // EmployeeName supplies the Shop Keeper column and must
                                        // match that property exactly.
                                        locationColumns.AddAttribute(199, "Field", "EmployeeName");
                                        locationColumns.AddAttribute(200, "HeaderText", CDictionary["Shop Keeper"]);
                                        locationColumns.CloseComponent();

                                        locationColumns.OpenComponent<GridColumn>(201);
                                        locationColumns.AddAttribute(202, "AllowGrouping", false);
                                        locationColumns.AddAttribute(203, "Field", "IncomingPolicy");
                                        locationColumns.AddAttribute(204, "HeaderText", CDictionary["Incoming Policy"]);
                                        locationColumns.AddAttribute(205, "Visible", false);
                                        locationColumns.CloseComponent();

                                        locationColumns.OpenComponent<GridColumn>(206);
                                        locationColumns.AddAttribute(207, "AllowGrouping", false);
                                        locationColumns.AddAttribute(208, "Field", "OutgoingPolicy");
                                        locationColumns.AddAttribute(209, "HeaderText", CDictionary["Outgoing Policy"]);
                                        locationColumns.AddAttribute(210, "Visible", false);
                                        locationColumns.CloseComponent();

                                        locationColumns.OpenComponent<GridColumn>(211);
                                        locationColumns.AddAttribute(212, "AllowGrouping", false);
                                        locationColumns.AddAttribute(213, "Field", "IsActive");
                                        locationColumns.AddAttribute(214, "HeaderText", CDictionary["Is Active"]);
                                        locationColumns.AddAttribute(215, "Template", (RenderFragment<object>)(active => status =>
                                        {
                                            var activeLocation = active as LocationsView;
                                            // Comparing with true treats a null row and an
                                            // IsActive of false the same way, so both show the
                                            // inactive label.
                                            if (activeLocation?.IsActive == true)
                                            {
                                                status.OpenElement(216, "span");
                                                status.AddAttribute(217, "class", "active");
                                                status.AddContent(218, CDictionary["Active"]);
                                                status.CloseElement();
                                                // The early return stops the active case here;
                                                // without it the row would also get the inactive
                                                // span below it.
                                                return;
                                            }
                                            status.OpenElement(219, "span");
                                            status.AddAttribute(220, "class", "inactive");
                                            status.AddContent(221, CDictionary["Not Active"]);
                                            status.CloseElement();
                                        }));
                                        locationColumns.CloseComponent();

                                        locationColumns.OpenComponent<GridColumn>(222);
                                        locationColumns.AddAttribute(223, "AllowGrouping", false);
                                        locationColumns.AddAttribute(224, "Field", "Notes");
                                        locationColumns.AddAttribute(225, "HeaderText", CDictionary["Notes"]);
                                        locationColumns.AddAttribute(226, "Visible", false);
                                        locationColumns.CloseComponent();
                                    }));
                                    locationGrid.CloseComponent();
                                }));
                                locations.CloseComponent();
                            }));
                            grid.CloseComponent();
                        }));
                        // Stores the rendered company grid in CompaniesGrid so inherited code can
                        // call into it. The capture must follow all of the grid's attributes,
                        // because the builder accepts attributes only directly after the open
                        // frame and other attributes.
                        boundary.AddComponentReferenceCapture(227, reference => CompaniesGrid = (SfGrid<CompaniesView>)reference);
                        boundary.CloseComponent();
                    }));
                    content.CloseComponent();
                }));
                builder.CloseComponent();

                // Shown only with the page body, below the template, and receives the inherited
                // screenid as its Screenid parameter.
                builder.OpenComponent<ScreenExplantionComp>(228);
                builder.AddAttribute(229, "Screenid", screenid);
                builder.CloseComponent();
            }

            builder.OpenComponent<PosSpinnerDialogBox>(230);
            // The spinner message is looked up through DictionaryExtension.GetValueOrDefault,
            // unlike the direct CDictionary indexing used for the other labels on this page.
            builder.AddAttribute(231, "Message", DictionaryExtension.GetValueOrDefault(CDictionary, "Loading.... Please Wait"));
            builder.AddAttribute(232, "IsVisible", ShowSpinnerDialogBox);
            // Two-way binding like the wizard's: when the dialog changes its own visibility, the
            // value is written back to ShowSpinnerDialogBox and the page re-renders.
            builder.AddAttribute(233, "IsVisibleChanged", EventCallback.Factory.Create<bool>(this, value => ShowSpinnerDialogBox = value));
            builder.CloseComponent();
            builder.AddMarkupContent(234, "\n\n");
            // The style block is inserted as raw markup on every render and is not escaped, so its
            // CSS rules apply to any element with the AddButton class on the page.
            builder.AddMarkupContent(235, "<style>\n    .AddButton button {\n        background: #c4aece;\n    }\n\n    .AddButton .e-tbar-btn-text {\n        color: white !important;\n    }\n\n</style>");
        }
    }
}
