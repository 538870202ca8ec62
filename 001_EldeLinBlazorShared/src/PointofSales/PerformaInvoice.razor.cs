/*
 * Shows one delivery note, loaded by the route's integer Id, and lets a permitted user change its
 * delivery status and edit the address cells of its delivery lines. OnInitializedAsync loads the
 * invoice, keeps a JSON deep copy of it as the saved state, and reads the current status from the
 * first delivery line. BuildRenderTree renders everything inside a permission wrapper: the status
 * dropdown is enabled only with UPDATE, and grid editing only with EDIT. Edits set ChangeOccured,
 * which shows Save and Discard. Save writes the status to the first delivery line through the
 * invoice service and refreshes the copy, while Discard, and a cell edit that changes nothing,
 * restore Invoice from the copy.
 */
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using System.Collections;
using System.Linq.Expressions;
namespace EldeLin.Blazor.Shared.PointofSales
{
    /// <summary>
    /// The route constraint matches only integer ids, and the value arrives through the Id
    /// parameter. Authorize requires an authenticated user, and the page renders inside
    /// PointofSalesLayout.
    /// </summary>
    [Route("/PerformaInvoice/{Id:int}")]
    [Authorize]
    [Layout(typeof(PointofSalesLayout))]
    public class PerformaInvoice : ComponentBase
    {
        /// <summary>
        /// The invoice being shown and edited. It starts as an empty view so an object exists
        /// before loading. It is later replaced by the loaded invoice, or by a copy of
        /// DuplicateInvoice in Discard and CellSavedHandler.
        /// </summary>
        public InvoiceHeaderView Invoice { get; set; } = new InvoiceHeaderView();
        /// <summary>
        /// This is a copy of the saved state that Discard and CellSavedHandler fall back to. Save
        /// copies the current Invoice into it again.
        /// </summary>
        public InvoiceHeaderView DuplicateInvoice { get; set; } = new InvoiceHeaderView();

        /// <summary>
        /// A JSON round trip builds a new object graph that shares no references with the source.
        /// Editing Invoice or its lists therefore never changes the saved copy, and each restore
        /// gets a fresh copy, which leaves DuplicateInvoice intact for later discards. Only state
        /// that the serializer writes and reads is carried over.
        /// </summary>
        private static InvoiceHeaderView Copy(InvoiceHeaderView invoice) => JsonSerializer.Deserialize<InvoiceHeaderView>(JsonSerializer.Serialize(invoice));

        [Inject]
        public IDictionaryService? dictionaryService { get; set; }
        [Inject]
        public PosPermissionService ? posPermissionService { get; set; }
        [Inject]
        public PosInvoiceService? posInvoiceService { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        /// <summary>
        /// Localized labels, keyed by their English text and read with the indexer, so a missing
        /// key throws KeyNotFoundException. It stays null until OnInitializedAsync has finished,
        /// and the render guard checks for that.
        /// </summary>
        public Dictionary<string, string> langDictionary { get; set; } = null!;
        /// <summary>
        /// The status picked in the dropdown, kept apart from Invoice until Save writes it into the
        /// first delivery line. Per DeliveryStatus, false means pending delivery and true means
        /// delivered.
        /// </summary>
        public bool CurrentStatus { get; set; }
        /// <summary>
        /// Set when the status dropdown changes, or when a grid cell edit differs or arrives while
        /// another change is pending. While it is true, the Save and Discard buttons render; Save
        /// and Discard clear it.
        /// </summary>
        public bool ChangeOccured { get; set; }
        /// <summary>
        /// Filled by AddComponentReferenceCapture during rendering, so it is null until a render
        /// that includes the grid has happened.
        /// </summary>
        public SfGrid<InvoiceDetailView> InvoiceDetailsGrid { get; set; }

        public SfGrid<InvoiceDeliveryDetailView> InvoiceDeliverysGrid { get; set; }

        public SfGrid<InvoiceDeliveryDetailView> CustomerDetailsGrid{ get; set; }


        /// <summary>
        /// Items for the status dropdown. The field settings use Text as the label and status as
        /// the value, so picking an item sets CurrentStatus to that bool.
        /// </summary>
        private List<Status> DeliveryStatus = new List<Status> {new Status { status = false,Text="Pending Delivery"},new Status { status = true ,Text="Delivered"} };

        /// <summary>
        /// A dropdown item that pairs a delivery flag with its display label.
        /// </summary>
        public class Status
        {
            public bool status { get; set; }
            public String Text { get; set; }
        }
        [Inject]
        LanguageHelper _languageHelper { get; set; }

        [Parameter]
        public int Id { get; set; }
        /// <summary>
        /// The order matters: langDictionary is assigned last, and the render guard waits for it,
        /// so by the time content renders, Invoice is already loaded. Blazor can render while these
        /// awaits are pending, and that is when the guard renders nothing. The invoice must have at
        /// least one delivery detail whose IsDelivered has a value, because .Value is read
        /// directly.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            Invoice = await posInvoiceService.GetInvoice(Id);
            DuplicateInvoice = Copy(Invoice);
            // Only the first delivery line's status is tracked; other lines are not read here.
            CurrentStatus = Invoice.InvoiceDeliveryDetail.FirstOrDefault().IsDelivered.Value;
            langDictionary = await dictionaryService.GetDictionary(294);

        }
        /// <summary>
        /// Wired to the back arrow button. Passing false means no forced page reload, so the client
        /// router handles the navigation.
        /// </summary>
        public void GoToPerformaInvoices()
        {
            NavigationManager.NavigateTo("/PerformaInvoices", false);
        }
        /// <summary>
        /// Hooked to the dropdown's ValueChange event, which is separate from the ValueChanged
        /// callback that stores the value. It only flags the change so that Save and Discard
        /// appear.
        /// </summary>
        public void Changehappend()
        {
            ChangeOccured = true;
        }
        /// <summary>
        /// Writes CurrentStatus into the first delivery line and sends that line through
        /// UpdatedeliveryLine. It then makes the current Invoice the new saved state, so a later
        /// Discard returns here rather than to the loaded data.
        /// </summary>
        public async Task Save()
        {
            Invoice.InvoiceDeliveryDetail.FirstOrDefault().IsDelivered = CurrentStatus;
            posInvoiceService.UpdatedeliveryLine(Invoice.InvoiceDeliveryDetail.FirstOrDefault());
            DuplicateInvoice = Copy(Invoice);
            ChangeOccured = false;
        }

        /// <summary>
        /// Restores a fresh copy of the saved state, so repeated discards keep working, then
        /// re-reads the status so the dropdown matches. Closing the grid edit drops pending batch
        /// edits. Because Discard returns void, the click callback re-renders once it reaches its
        /// first await, so StateHasChanged renders again after the edit has closed.
        /// </summary>
        public async void Discard()
        {
            Invoice = Copy(DuplicateInvoice);
            ChangeOccured = false;
            CurrentStatus = Invoice.InvoiceDeliveryDetail.FirstOrDefault().IsDelivered.Value;
            await InvoiceDeliverysGrid.CloseEditAsync();
            StateHasChanged();
        }

        /// <summary>
        /// Runs for each cell saved in the delivery grid's batch edit. Null values count as empty
        /// strings, so a null value compared with "" is unchanged. Example: re-entering the same
        /// road name with nothing pending restores Invoice, while typing a different name sets
        /// ChangeOccured.
        /// </summary>
        public async Task CellSavedHandler(CellSaveArgs<InvoiceDeliveryDetailView> args)
        {
            var previousValue = args.PreviousValue ?? string.Empty;
            var presentvalue = args.Value ?? string.Empty;
            if (previousValue.Equals(presentvalue) && !ChangeOccured)
            {
                // An unchanged cell puts Invoice back to the saved state and hides Save/Discard.
                // This happens only when no other change is pending.
                Invoice = Copy(DuplicateInvoice);
                ChangeOccured = false;
            }
            else
            {
                // Reached when the value differs, or when a change such as a status edit is
                // already pending, so the buttons stay visible.
                ChangeOccured = true;
            }

            // Writes the edited row back, located by its Id; this is why the delivery grid
            // declares a hidden Id primary key column. It then ends the batch edit so the change
            // is committed in the grid.
            await InvoiceDeliverysGrid.SetRowDataAsync(args.RowData.Id, args.RowData);
            await InvoiceDeliverysGrid.EndEditAsync();
        }

        /// <summary>
        /// The render tree is written by hand. The integer in each call is a sequence number that
        /// Blazor uses to match nodes between renders, so each must stay a fixed literal tied to
        /// its position; gaps are allowed. Everything except the style block renders inside Perm.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Perm receives a screen code and redirect settings, and passes a dictionary of
            // permission names to ChildContent.
            builder.OpenComponent<Perm>(0);
            builder.AddAttribute(1, "Redirect", true);
            builder.AddAttribute(2, "RedirectRoute", "/");
            builder.AddAttribute(3, "ScreenCode", "SOQVI");
            builder.AddAttribute(4, "ChildContent", (RenderFragment<Dictionary<string, string>>)(perms => content =>
            {
                // Only the presence of each key matters, not its value. EDIT turns on cell editing
                // in the delivery grid; UPDATE enables the status dropdown.
                bool EDIT = perms.ContainsKey("EDIT");
                bool UPDATE = perms.ContainsKey("UPDATE");
                // Guards the renders that happen before OnInitializedAsync finishes. Without it,
                // the label lookups would hit a null dictionary and the delivery list would not be
                // loaded yet.
                if (langDictionary == null)
                {
                    return;
                }

                content.OpenElement(5, "section");
                content.AddAttribute(6, "class", "d-flex flex-column gap-3");
                // Save and Discard render only while a change is pending.
                if (ChangeOccured)
                {
                    content.OpenElement(7, "div");
                    content.AddAttribute(8, "class", "d-flex gap-3");
                    content.OpenElement(9, "button");
                    content.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
                    content.AddAttribute(11, "class", "blue-button");
                    content.AddContent(12, langDictionary["Save"]);
                    content.CloseElement();
                    content.OpenElement(14, "button");
                    content.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Discard));
                    content.AddAttribute(16, "class", "white-button");
                    content.AddContent(17, langDictionary["Discard"]);
                    content.CloseElement();
                    content.CloseElement();
                }

                content.OpenElement(18, "div");
                content.AddAttribute(19, "class", " d-flex justify-content-start");
                content.OpenElement(20, "div");
                content.AddAttribute(21, "class", "d-flex gap-3");
                content.OpenElement(22, "button");
                content.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, GoToPerformaInvoices));
                content.AddAttribute(24, "class", "blue-button transparent");
                content.AddAttribute(25, "style", "margin: 0 10px;");
                content.OpenElement(26, "i");
                // The arrow points backward in reading direction: right in RTL layouts and left
                // otherwise.
                content.AddAttribute(27, "class", "fa-solid " + (_languageHelper.IsRTL ? "fa-arrow-right" : "fa-arrow-left"));
                content.AddAttribute(28, "aria-hidden", "true");
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();

                content.OpenElement(30, "div");
                content.AddAttribute(31, "class", "d-flex flex-column gap-1");
                // The last breadcrumb shows the localized Delivery Note label, "# " and the
                // barcode, and links to this page's own route with the same Id.
                string CrumbText = langDictionary["Delivery Note"] + "# " + Invoice.Barcode;
                string CrumbLink = $"./PerformaInvoice/{Id}";
                content.OpenComponent<SfBreadcrumb>(32);
                content.AddAttribute(33, "ChildContent", (RenderFragment)(crumbs =>
                {
                    crumbs.OpenComponent<BreadcrumbItems>(34);
                    crumbs.AddAttribute(35, "ChildContent", (RenderFragment)(items =>
                    {
                        items.OpenComponent<BreadcrumbItem>(36);
                        // The Home crumb uses a fixed right-to-left label when RTL and English
                        // otherwise; neither goes through langDictionary.
                        items.AddAttribute(37, "Text", _languageHelper.IsRTL ? "الصفحة الرئسية" : "Home");
                        items.AddAttribute(38, "IconCss", "e-icons e-home");
                        items.AddAttribute(39, "Url", "/");
                        items.CloseComponent();
                        items.OpenComponent<BreadcrumbItem>(41);
                        items.AddAttribute(42, "Text", langDictionary["Delivery Notes"]);
                        items.AddAttribute(43, "Url", "./PerformaInvoices");
                        items.CloseComponent();
                        items.OpenComponent<BreadcrumbItem>(45);
                        items.AddAttribute(46, "Text", CrumbText);
                        items.AddAttribute(47, "Url", CrumbLink);
                        items.CloseComponent();
                    }));
                    crumbs.CloseComponent();
                }));
                content.CloseComponent();

                // The heading repeats the breadcrumb text, built from three separate content
                // pieces.
                content.OpenComponent<Title>(49);
                content.AddAttribute(50, "ChildContent", (RenderFragment)(title =>
                {
                    title.OpenElement(51, "h1");
                    title.AddAttribute(52, "class", "fw-bold");
                    title.AddContent(53, langDictionary["Delivery Note"]);
                    title.AddContent(54, "# ");
                    title.AddContent(55, Invoice.Barcode);
                    title.CloseElement();
                }));
                content.CloseComponent();
                content.CloseElement();
                content.CloseElement();

                content.OpenElement(57, "div");
                content.AddAttribute(58, "style", "margin: 1.2rem 0;");
                content.OpenElement(59, "div");
                content.AddAttribute(60, "class", "d-flex gap-3 align-items-start");
                content.OpenElement(61, "h4");
                content.AddAttribute(62, "class", "fw-bold");
                content.AddContent(63, langDictionary["Delivery Date And Time Details"]);
                content.CloseElement();
                content.CloseElement();

                content.OpenElement(65, "div");
                content.AddAttribute(66, "class", "d-flex");
                content.AddAttribute(67, "style", "gap: 10rem!important;");
                content.OpenElement(68, "div");
                content.AddAttribute(69, "class", "d-flex align-items-center");
                content.OpenElement(70, "span");
                content.AddAttribute(71, "class", "property");
                content.AddContent(72, langDictionary["Date and Time"]);
                content.AddMarkupContent(73, ":");
                content.CloseElement();
                content.OpenElement(75, "span");
                content.AddAttribute(76, "class", "property");
                content.AddAttribute(77, "style", "font-weight: normal;");
                // Formats the first delivery line's time as day/month/year on a 12-hour clock with
                // an AM/PM designator; a null time formats as empty text.
                content.AddContent(78, string.Format("{0:dd/MM/yyyy hh:mm tt}", Invoice.InvoiceDeliveryDetail.FirstOrDefault().DeliveryDateTime));
                content.CloseElement();
                content.CloseElement();

                content.OpenElement(80, "div");
                content.AddAttribute(81, "class", "d-flex  align-items-center");
                content.AddAttribute(82, "style", "width: 50%");
                content.OpenElement(83, "span");
                content.AddAttribute(84, "class", "property");
                content.AddAttribute(85, "style", "width: 15%");
                content.AddContent(86, langDictionary["Status"]);
                content.AddContent(87, ":");
                content.CloseElement();
                // Two-way binding written by hand. Value shows CurrentStatus, ValueChanged stores
                // the new choice, and ValueExpression tells Blazor which member is bound. Nothing
                // is persisted until Save.
                content.OpenComponent<SfDropDownList<bool, Status>>(89);
                content.AddAttribute(90, "DataSource", DeliveryStatus);
                content.AddAttribute(91, "Enabled", UPDATE);
                content.AddAttribute(92, "Value", CurrentStatus);
                content.AddAttribute(93, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => { CurrentStatus = value; }));
                content.AddAttribute(94, "ValueExpression", (Expression<Func<bool>>)(() => CurrentStatus));
                content.AddAttribute(95, "ChildContent", (RenderFragment)(dropDown =>
                {
                    dropDown.OpenComponent<DropDownListEvents<bool, Status>>(96);
                    // ValueChange fires after a new selection and only sets ChangeOccured.
                    dropDown.AddAttribute(97, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<bool, Status>>(this, Changehappend));
                    dropDown.CloseComponent();
                    dropDown.OpenComponent<DropDownListFieldSettings>(99);
                    dropDown.AddAttribute(100, "Text", "Text");
                    dropDown.AddAttribute(101, "Value", "status");
                    dropDown.CloseComponent();
                }));
                content.CloseComponent();
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();

                content.OpenElement(103, "div");
                content.AddAttribute(104, "style", "margin: 1.2rem 0;");
                content.OpenElement(105, "h4");
                content.AddAttribute(106, "class", "fw-bold");
                content.AddContent(107, langDictionary["Customer Details"]);
                content.CloseElement();
                // A grid of customer contact fields from the same delivery list that the delivery
                // grid edits. It has no edit settings or grid events, so it never calls
                // CellSavedHandler.
                content.OpenComponent<SfGrid<InvoiceDeliveryDetailView>>(109);
                content.AddAttribute(110, "ID", "Customerdetails");
                content.AddAttribute(111, "DataSource", Invoice.InvoiceDeliveryDetail);
                content.AddAttribute(112, "AllowFiltering", true);
                content.AddAttribute(113, "EnableAdaptiveUI", true);
                content.AddAttribute(114, "AdaptiveUIMode", AdaptiveMode.Mobile);
                content.AddAttribute(115, "RowRenderingMode", RowDirection.Vertical);
                content.AddAttribute(116, "AllowSorting", true);
                content.AddAttribute(117, "AllowResizing", true);
                content.AddAttribute(118, "AllowTextWrap", true);
                content.AddAttribute(119, "AllowReordering", true);
                content.AddAttribute(120, "EnableRtl", _languageHelper.IsRTL);
                content.AddAttribute(121, "ChildContent", (RenderFragment)(grid =>
                {
                    grid.OpenComponent<GridFilterSettings>(122);
                    grid.AddAttribute(123, "Type", Syncfusion.Blazor.Grids.FilterType.Excel);
                    grid.CloseComponent();
                    grid.OpenComponent<GridColumns>(125);
                    grid.AddAttribute(126, "ChildContent", (RenderFragment)(columns =>
                    {
                        columns.OpenComponent<GridColumn>(127);
                        columns.AddAttribute(128, "Field", "Name");
                        columns.AddAttribute(129, "HeaderText", langDictionary["Customer Name"]);
                        columns.CloseComponent();
                        columns.OpenComponent<GridColumn>(131);
                        columns.AddAttribute(132, "Field", "Phone");
                        columns.AddAttribute(133, "HeaderText", langDictionary["Phone Number"]);
                        columns.CloseComponent();
                        columns.OpenComponent<GridColumn>(135);
                        columns.AddAttribute(136, "Field", "AltPhone");
                        columns.AddAttribute(137, "HeaderText", langDictionary["Alt. Phone Number"]);
                        columns.CloseComponent();
                    }));
                    grid.CloseComponent();
                }));
                content.AddComponentReferenceCapture(138, grid => CustomerDetailsGrid = (SfGrid<InvoiceDeliveryDetailView>)grid);
                content.CloseComponent();
                // The Notes paragraph renders only when the first delivery line has non-empty
                // notes.
                if (!string.IsNullOrEmpty(Invoice.InvoiceDeliveryDetail.FirstOrDefault().Notes))
                {
                    content.OpenElement(139, "p");
                    content.AddAttribute(140, "class", "directions");
                    content.OpenElement(141, "span");
                    content.AddAttribute(142, "style", "font-weight: 600;");
                    content.AddContent(143, langDictionary["Notes"]);
                    content.AddContent(144, ":");
                    content.CloseElement();
                    content.AddContent(145, " ");
                    content.AddContent(146, Invoice.InvoiceDeliveryDetail.FirstOrDefault().Notes);
                    content.CloseElement();
                }
                content.CloseElement();

                content.OpenElement(148, "div");
                content.AddAttribute(149, "style", "margin: 1.2rem 0;");
                content.OpenElement(150, "h4");
                content.AddAttribute(151, "class", "fw-bold");
                content.AddContent(152, langDictionary["Delivery Details"]);
                content.CloseElement();
                // The delivery address grid. Batch mode gathers cell edits and raises CellSaved
                // for each cell, and with ShowConfirmDialog false no prompt appears. Editing is
                // allowed only with the EDIT permission.
                content.OpenComponent<SfGrid<InvoiceDeliveryDetailView>>(154);
                content.AddAttribute(155, "ID", "Delivery");
                content.AddAttribute(156, "DataSource", Invoice.InvoiceDeliveryDetail);
                content.AddAttribute(157, "EnableAdaptiveUI", true);
                content.AddAttribute(158, "AdaptiveUIMode", AdaptiveMode.Mobile);
                content.AddAttribute(159, "RowRenderingMode", RowDirection.Vertical);
                content.AddAttribute(160, "AllowSorting", true);
                content.AddAttribute(161, "AllowResizing", true);
                content.AddAttribute(162, "AllowTextWrap", true);
                content.AddAttribute(163, "AllowReordering", true);
                content.AddAttribute(164, "EnableRtl", _languageHelper.IsRTL);
                content.AddAttribute(165, "ChildContent", (RenderFragment)(grid =>
                {
                    grid.OpenComponent<GridSelectionSettings>(166);
                    grid.AddAttribute(167, "Mode", Syncfusion.Blazor.Grids.SelectionMode.Both);
                    grid.CloseComponent();
                    grid.OpenComponent<GridEditSettings>(169);
                    grid.AddAttribute(170, "AllowEditing", EDIT);
                    grid.AddAttribute(171, "ShowConfirmDialog", false);
                    grid.AddAttribute(172, "Mode", EditMode.Batch);
                    grid.CloseComponent();
                    grid.OpenComponent<GridEvents<InvoiceDeliveryDetailView>>(174);
                    grid.AddAttribute(175, "CellSaved", EventCallback.Factory.Create<CellSaveArgs<InvoiceDeliveryDetailView>>(this, CellSavedHandler));
                    grid.CloseComponent();
                    grid.OpenComponent<GridColumns>(177);
                    grid.AddAttribute(178, "ChildContent", (RenderFragment)(columns =>
                    {
                        // A hidden primary key column; SetRowDataAsync in CellSavedHandler finds
                        // rows by this Id.
                        columns.OpenComponent<GridColumn>(179);
                        columns.AddAttribute(180, "Visible", false);
                        columns.AddAttribute(181, "IsPrimaryKey", true);
                        columns.AddAttribute(182, "Field", "Id");
                        columns.CloseComponent();
                        columns.OpenComponent<GridColumn>(184);
                        columns.AddAttribute(185, "Field", "Apartment");
                        columns.AddAttribute(186, "HeaderText", langDictionary["Apartment"]);
                        columns.CloseComponent();
                        columns.OpenComponent<GridColumn>(188);
                        columns.AddAttribute(189, "Field", "Building");
                        columns.AddAttribute(190, "HeaderText", langDictionary["Building"]);
                        columns.CloseComponent();
                        columns.OpenComponent<GridColumn>(192);
                        columns.AddAttribute(193, "Field", "Road");
                        columns.AddAttribute(194, "HeaderText", langDictionary["Road"]);
                        columns.CloseComponent();
                        columns.OpenComponent<GridColumn>(196);
                        columns.AddAttribute(197, "Field", "Area");
                        columns.AddAttribute(198, "HeaderText", langDictionary["Area"]);
                        columns.CloseComponent();
                        columns.OpenComponent<GridColumn>(200);
                        columns.AddAttribute(201, "Field", "Block");
                        columns.AddAttribute(202, "HeaderText", langDictionary["Block"]);
                        columns.CloseComponent();
                    }));
                    grid.CloseComponent();
                }));
                // This is the reference that Discard and CellSavedHandler call into; it is null
                // until this grid has rendered.
                content.AddComponentReferenceCapture(203, grid => InvoiceDeliverysGrid = (SfGrid<InvoiceDeliveryDetailView>)grid);
                content.CloseComponent();
                // Like the notes, the directions paragraph is shown only when the first delivery
                // line's value is non-empty.
                if (!string.IsNullOrEmpty(Invoice.InvoiceDeliveryDetail.FirstOrDefault().AdditionalDirections))
                {
                    content.OpenElement(204, "p");
                    content.AddAttribute(205, "class", "directions");
                    content.OpenElement(206, "span");
                    content.AddAttribute(207, "style", "font-weight: 600;");
                    content.AddContent(208, langDictionary["Additional Direction"]);
                    content.AddContent(209, ":");
                    content.CloseElement();
                    content.AddContent(210, " ");
                    content.AddContent(211, Invoice.InvoiceDeliveryDetail.FirstOrDefault().AdditionalDirections);
                    content.CloseElement();
                }
                content.CloseElement();

                content.OpenElement(213, "div");
                content.AddAttribute(214, "style", "margin: 1.2rem 0;");
                content.OpenElement(215, "h4");
                content.AddAttribute(216, "class", "fw-bold");
                content.AddContent(217, langDictionary["Invoice Details"]);
                content.CloseElement();
                // The invoice line items grid, read-only, with Excel-style filtering over product
                // code, names and quantity.
                content.OpenComponent<SfGrid<InvoiceDetailView>>(219);
                content.AddAttribute(220, "ID", "InvoiceDetails");
                content.AddAttribute(221, "DataSource", Invoice.InvoiceDetails);
                content.AddAttribute(222, "AllowFiltering", true);
                content.AddAttribute(223, "EnableAdaptiveUI", true);
                content.AddAttribute(224, "AdaptiveUIMode", AdaptiveMode.Mobile);
                content.AddAttribute(225, "RowRenderingMode", RowDirection.Vertical);
                content.AddAttribute(226, "AllowSorting", true);
                content.AddAttribute(227, "AllowResizing", true);
                content.AddAttribute(228, "AllowTextWrap", true);
                content.AddAttribute(229, "AllowReordering", true);
                content.AddAttribute(230, "EnableRtl", _languageHelper.IsRTL);
                content.AddAttribute(231, "ChildContent", (RenderFragment)(grid =>
                {
                    grid.OpenComponent<GridFilterSettings>(232);
                    grid.AddAttribute(233, "Type", Syncfusion.Blazor.Grids.FilterType.Excel);
                    grid.CloseComponent();
                    grid.OpenComponent<GridColumns>(235);
                    grid.AddAttribute(236, "ChildContent", (RenderFragment)(columns =>
                    {
                        columns.OpenComponent<GridColumn>(237);
                        columns.AddAttribute(238, "Field", "ProductCode");
                        columns.AddAttribute(239, "HeaderText", langDictionary["Product Barcode"]);
                        columns.CloseComponent();
                        columns.OpenComponent<GridColumn>(241);
                        columns.AddAttribute(242, "Field", "ProductDescription");
                        columns.AddAttribute(243, "HeaderText", langDictionary["Product Name"]);
                        columns.CloseComponent();
                        columns.OpenComponent<GridColumn>(245);
                        columns.AddAttribute(246, "Field", "ProductDescription2");
                        columns.AddAttribute(247, "HeaderText", langDictionary["Product Foreign Name"]);
                        columns.CloseComponent();
                        columns.OpenComponent<GridColumn>(249);
                        columns.AddAttribute(250, "Field", "Quantity");
                        columns.AddAttribute(251, "Width", "200");
                        columns.AddAttribute(252, "HeaderText", langDictionary["Product Quantities"]);
                        columns.CloseComponent();
                    }));
                    grid.CloseComponent();
                }));
                content.AddComponentReferenceCapture(253, grid => InvoiceDetailsGrid = (SfGrid<InvoiceDetailView>)grid);
                content.CloseComponent();
                content.CloseElement();
                content.CloseElement();
            }));
            builder.CloseComponent();
            // Added after Perm closes, so the style block is emitted whatever Perm renders inside.
            builder.AddMarkupContent(255, PageStyles);
        }

        /// <summary>
        /// Page CSS for the button, label and directions classes used above, injected as raw markup
        /// on every render.
        /// </summary>
        private const string PageStyles = "<style>\n\n    .white-button {\n        background-color: white;\n        color: #2699FB;\n        font-size: 1.4rem;\n        box-shadow: 0px 3px 6px #00000029;\n        border: 1px solid #BCE0FD;\n        border-radius: 5px;\n        padding: 0.4rem 1rem;\n        font-weight: bold;\n    }\n\n        .white-button:hover {\n            background-color: #eaf6ff;\n        }\n\n    .e-card .e-card-header .e-card-header-caption .e-card-header-title {\n        font-size: 2rem;\n        font-weight: normal;\n        line-height: normal;\n    }\n\n    .blue-button {\n        background-color: #2699FB;\n        color: white;\n        border: none;\n        font-size: 1.4rem;\n        padding: 0.4rem 1.4rem;\n        box-shadow: 0px 3px 6px #00000029;\n        border-radius: 0.6rem;\n        font-weight: bold;\n    }\n\n        .blue-button:hover {\n            background-color: #0062b5;\n            color: white !important\n        }\n\n    .property {\n        flex: 0 0 auto;\n        width: 58%;\n        font-size: 1.5rem;\n        text-align: left;\n        font-weight: 600;\n    }\n\n    .transparent {\n        background-color: transparent;\n        color: black;\n        font-size: 2rem;\n        margin-right: 10px;\n    }\n\n        .transparent:hover {\n            color: white;\n        }\n\n    .template-text {\n        font-weight: normal;\n        font-weight: normal;\n        font-size: 1.4rem;\n        margin: 0;\n    }\n\n    .button {\n        background-color: #ffcc00;\n        color: black;\n        border: none;\n        font-size: 1.6rem;\n        padding: 0.8rem 0.8rem;\n        box-shadow: 0px 3px 6px #00000029;\n        border-radius: 0.6rem;\n        font-weight: bold;\n        text-decoration: none;\n    }\n\n\n    .download-button {\n        background-color: forestgreen;\n        color: white;\n        font-size: 1.7rem;\n    }\n\n    .VerticalCenter {\n        display: flex;\n        align-items: center;\n        justify-content: center;\n    }\n\n    .directions {\n        color: black;\n        font-size: 1.4rem;\n        padding-top: 1rem;\n    }\n\n</style>";

    }
}
