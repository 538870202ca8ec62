/*
 * Shows and edits the service lines of a stock document in a Syncfusion grid that uses batch
 * editing. The grid is bound directly to the StockServiceDetails list, so edits, added rows and
 * deleted rows all change the caller's list. Price, quantity, discount and tax-type edits go
 * through CalculateAmount, which fills in discount and tax from the component's TaxType, the
 * active company's tax settings and, when the discount is set per invoice, the Header discount.
 * The Add toolbar button first runs SaveChanges to check that every line has a service, then
 * AddNewDetail appends a row with default values. Each change is reported to the parent through
 * IsChangesHappend.
 */
using System.Linq.Expressions;
using EldeLin.Blazor.Shared.AccountingPages;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using EldeLin.Application.Shared.Extensions;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions
{
    /// <summary>
    /// Tax type 3 means "without tax". When TaxType has this value, the tax percentage is zero and
    /// new lines get no tax id.
    /// </summary>
    [Layout(typeof(InventoryLayout))]
    public class StockServiceDetailsComponent : ComponentBase
    {
        private const byte WithoutTaxType = 3;

        /// <summary>
        /// IsPurchase chooses between the company's purchase tax settings and its sales tax
        /// settings. This applies both to the percentage and to the tax id given to new lines.
        /// </summary>
        [Parameter, EditorRequired] public bool IsPurchase { get; set; }
        /// <summary>
        /// TaxType is the document-level tax type. It is passed to each line's CalculateValues, and
        /// a change to it recalculates every line (see OnParametersSetAsync).
        /// </summary>
        [Parameter, EditorRequired]
        public byte TaxType { get; set; }

        /// <summary>
        /// The parent is always invoked with true, after a description change, a recalculation or a
        /// delete.
        /// </summary>
        [Parameter]
        public EventCallback<bool> IsChangesHappend { get; set; }
        /// <summary>
        /// PODictionary holds translations. It supplies column headers and the warning text shown
        /// by SaveChanges.
        /// </summary>
        [Parameter]
        public Dictionary<string, string> PODictionary { get; set; }
        /// <summary>
        /// ServicesGrid is filled by the component reference capture in BuildRenderTree. Methods
        /// that call the grid work only after the first render.
        /// </summary>
        public SfGrid<StockServiceDetailView>? ServicesGrid { get; set; }

        [Inject] private Blazored.Toast.Services.IToastService _ToastService { get; set; }
        /// <summary>
        /// A key that is missing from PODictionary gives null, so the header or text it feeds is
        /// left empty.
        /// </summary>
        public string TranslateTxt(string Txt)
        {
            return PODictionary.GetValueOrDefault(Txt);
        }

        [Inject] public SharedAuthService? SharedAuthService { get; set; }

        /// <summary>
        /// UserCompany reads SharedAuthService.ActiveCompany on every access. The tax values
        /// therefore follow whichever company is active when a row is added or recalculated.
        /// </summary>
        public CompaniesView UserCompany { get => GetCompany(); }
        /// <summary>
        /// NumberFormatString is a composite format string applied to each numeric cell through
        /// string.Format, with the value as argument 0.
        /// </summary>
        [Parameter] public string NumberFormatString { get; set; } = string.Empty;

        [Inject] public IServiceService ServiceService { get; set; }
        [Inject] public LanguageHelper languageHelper { get; set; }

        /// <summary>
        /// EnableDetailsEdit controls grid add, edit and delete, editing of each editable column,
        /// and whether the delete command column is rendered.
        /// </summary>
        [Parameter] public bool EnableDetailsEdit { get; set; } = true;
        /// <summary>
        /// When this is false, a change of TaxType does not recalculate the existing lines.
        /// </summary>
        [Parameter] public bool EnableHeaderEdit { get; set; } = true;
        /// <summary>
        /// When this is true, the per-line discount columns are hidden and every line takes its
        /// discount percentage from Header.DiscountPercent. When it is false, the discount is
        /// entered for each line.
        /// </summary>
        [Parameter] public bool IsDiscountByInvoice { get; set; } = true;
        [Parameter]
        public List<StockServiceDetailView> StockServiceDetails { get; set; } = new();
        /// <summary>
        /// ServicesDto holds all services, loaded once at initialization. Its first entry supplies
        /// the default service and price for a new line.
        /// </summary>
        public List<Service> ServicesDto { get; set; } = new();

        /// <summary>
        /// Header is read only for DiscountPercent, and only when the discount is set per invoice.
        /// </summary>
        [Parameter] public GrnHeader Header { get; set; }

        /// <summary>
        /// Renders the grid over StockServiceDetails with only an Add toolbar item, then renders a
        /// style block for the white-button class.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfGrid<StockServiceDetailView>>(0);
            builder.AddAttribute(1, "DataSource", StockServiceDetails);
            builder.AddAttribute(2, "AllowResizing", true);
            builder.AddAttribute(3, "Toolbar", new List<string> { "Add" });
            builder.AddAttribute(4, "ID", "ACostsDetails");
            // Edit settings, events, selection and columns are built as the grid's child content.
            builder.AddAttribute(5, "ChildContent", (RenderFragment)BuildGridContent);
            builder.AddComponentReferenceCapture(193, reference => ServicesGrid = (SfGrid<StockServiceDetailView>)reference);
            builder.CloseComponent();

            builder.AddMarkupContent(195, "<style>\n\t.white-button {\n\t\tbackground-color: white;\n\t\tcolor: #2699FB;\n\t\tfont-size: 1.4rem;\n\t\tbox-shadow: 0px 3px 6px #00000029;\n\t\tborder: 1px solid #BCE0FD;\n\t\tborder-radius: 5px;\n\t\tpadding: 0.4rem 0.8rem;\n\t\tfont-weight: bold;\n\t}\n</style>");
        }

        /// <summary>
        /// Batch mode with no confirm dialog means that cell edits stay pending in the grid until
        /// EndEditAsync is called, as SaveChanges and AddNewDetail do. New rows go to the bottom.
        /// </summary>
        private void BuildGridContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridEditSettings>(6);
            builder.AddAttribute(7, "AllowEditing", EnableDetailsEdit);
            builder.AddAttribute(8, "AllowDeleting", EnableDetailsEdit);
            builder.AddAttribute(9, "AllowAdding", EnableDetailsEdit);
            builder.AddAttribute(10, "AllowEditOnDblClick", EnableDetailsEdit);
            builder.AddAttribute(11, "NewRowPosition", NewRowPosition.Bottom);
            builder.AddAttribute(12, "ShowConfirmDialog", false);
            builder.AddAttribute(13, "AllowNextRowEdit", true);
            builder.AddAttribute(14, "Mode", EditMode.Batch);
            builder.CloseComponent();

            builder.OpenComponent<GridEvents<StockServiceDetailView>>(16);
            // Deletes and toolbar clicks are routed to this component, so it can keep the bound
            // list in sync and replace the grid's own add.
            builder.AddAttribute(17, "OnBatchDelete", EventCallback.Factory.Create<BeforeBatchDeleteArgs<StockServiceDetailView>>(this, OnDeleteHandler));
            builder.AddAttribute(18, "OnToolbarClick", EventCallback.Factory.Create<ClickEventArgs>(this, ToolbarClickHandler));
            builder.CloseComponent();

            builder.OpenComponent<GridSelectionSettings>(20);
            builder.AddAttribute(21, "Mode", Syncfusion.Blazor.Grids.SelectionMode.Both);
            builder.CloseComponent();

            builder.OpenComponent<GridColumns>(23);
            builder.AddAttribute(24, "ChildContent", (RenderFragment)BuildColumns);
            builder.CloseComponent();
        }

        /// <summary>
        /// Column order is as follows: hidden Id, hidden TempKey, row number, description, service,
        /// price, tax type and quantity. The two discount columns come next, only when the discount
        /// is per line. Tax %, tax amount and total follow, and last the delete command when
        /// editing is enabled.
        /// </summary>
        private void BuildColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MdGridColumn>(25);
            builder.AddAttribute(26, "Field", "Id");
            builder.AddAttribute(27, "Visible", false);
            builder.CloseComponent();

            // TempKey is the grid's primary key. GetRowCounter looks rows up by it, and the
            // row-number template matches rows on it.
            builder.OpenComponent<MdGridColumn>(29);
            builder.AddAttribute(30, "Field", "TempKey");
            builder.AddAttribute(31, "IsPrimaryKey", true);
            builder.AddAttribute(32, "Visible", false);
            builder.CloseComponent();

            // Row number column. Its value is not stored but worked out from the row's position in
            // StockServiceDetails.
            builder.OpenComponent<MdGridColumn>(34);
            builder.AddAttribute(35, "HeaderText", "#");
            builder.AddAttribute(36, "TextAlign", TextAlign.Left);
            builder.AddAttribute(37, "AutoFit", true);
            builder.AddAttribute(38, "AllowEditing", false);
            builder.AddAttribute(39, "Width", "55");
            builder.AddAttribute(40, "MinWidth", "55");
            builder.AddAttribute(41, "Template", (RenderFragment<object>)(context => rowBuilder =>
            {
                var detail = context as StockServiceDetailView;
                // FindIndex is zero-based, so the third line in the list shows 3. A row not yet in
                // the list gives -1 and shows 0.
                var rowNumber = StockServiceDetails.FindIndex(x => x.TempKey == detail.TempKey) + 1;
                rowBuilder.OpenElement(42, "span");
                rowBuilder.AddContent(43, rowNumber);
                rowBuilder.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<MdGridColumn>(45);
            builder.AddAttribute(46, "Field", "Description");
            builder.AddAttribute(47, "HeaderText", TranslateTxt("Description"));
            builder.AddAttribute(48, "AllowEditing", EnableDetailsEdit);
            // The editor writes straight to the row's Description and also tells the parent about
            // the change. Description does not affect any amount, so there is no recalculation.
            builder.AddAttribute(49, "EditTemplate", (RenderFragment<object>)(context => editBuilder =>
            {
                var detail = context as StockServiceDetailView ?? new StockServiceDetailView();
                editBuilder.OpenComponent<SfTextBox>(50);
                editBuilder.AddAttribute(51, "ID", "Remarks");
                editBuilder.AddAttribute(52, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, ChangesHappend));
                editBuilder.AddAttribute(53, "Value", detail.Description);
                editBuilder.AddAttribute(54, "ValueChanged", EventCallback.Factory.Create<string>(this, value => detail.Description = value));
                editBuilder.AddAttribute(55, "ValueExpression", (Expression<Func<string>>)(() => detail.Description));
                editBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<MdGridColumn>(57);
            builder.AddAttribute(58, "Field", "ServiceId");
            builder.AddAttribute(59, "HeaderText", TranslateTxt("Service"));
            builder.AddAttribute(60, "AllowEditing", EnableDetailsEdit);
            // In display mode the service picker is disabled. It still shows the chosen ServiceId,
            // and it changes nothing unless the picker raises ServiceChosen.
            builder.AddAttribute(61, "Template", (RenderFragment<object>)(context => serviceBuilder =>
            {
                var detail = context as StockServiceDetailView ?? new StockServiceDetailView();
                serviceBuilder.OpenComponent<SearchServices>(62);
                serviceBuilder.AddAttribute(63, "Enabled", false);
                // Choosing a service sets both the service id and the line price from that
                // service. This step does not recalculate the amounts.
                serviceBuilder.AddAttribute(64, "ServiceChosen", EventCallback.Factory.Create<Service>(this, e =>
                {
                    detail.Price = e.Price;
                    detail.ServiceId = e.Id;
                }));
                serviceBuilder.AddAttribute(65, "ServiceIdValue", detail.ServiceId);
                serviceBuilder.CloseComponent();
            }));
            // In edit mode the picker is enabled and writes the same two fields. Any price typed
            // before is replaced by the service's price.
            builder.AddAttribute(66, "EditTemplate", (RenderFragment<object>)(context => serviceBuilder =>
            {
                var detail = context as StockServiceDetailView ?? new StockServiceDetailView();
                serviceBuilder.OpenComponent<SearchServices>(67);
                serviceBuilder.AddAttribute(68, "ServiceChosen", EventCallback.Factory.Create<Service>(this, e =>
                {
                    detail.Price = e.Price;
                    detail.ServiceId = e.Id;
                }));
                serviceBuilder.AddAttribute(69, "ServiceIdValue", detail.ServiceId);
                serviceBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<MdGridColumn>(71);
            builder.AddAttribute(72, "Field", "Price");
            builder.AddAttribute(73, "HeaderText", TranslateTxt("Price"));
            builder.AddAttribute(74, "AllowEditing", EnableDetailsEdit);
            // A price edit updates Price and then recalculates the line's discount, tax and total.
            builder.AddAttribute(75, "EditTemplate", (RenderFragment<object>)(context => editBuilder =>
            {
                var PODetail = context as StockServiceDetailView ?? new StockServiceDetailView();
                AddNumericTextBox(editBuilder, PODetail.Price,
                    EventCallback.Factory.Create<double>(this, value => PODetail.Price = value),
                    EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => CalculateAmount(PODetail)));
            }));
            builder.AddAttribute(80, "Template", NumberTemplate(detail => detail.Price));
            builder.CloseComponent();

            builder.OpenComponent<MdGridColumn>(84);
            builder.AddAttribute(85, "Field", "TaxType");
            builder.AddAttribute(86, "HeaderText", TranslateTxt("Tax Type"));
            builder.AddAttribute(87, "AllowEditing", EnableDetailsEdit);
            // The display template uses a disabled dropdown so that the tax type name shows
            // instead of its id.
            builder.AddAttribute(88, "Template", (RenderFragment<object>)(context => taxBuilder =>
            {
                var PODetail = context as StockServiceDetailView ?? new StockServiceDetailView();
                taxBuilder.OpenComponent<SfDropDownList<byte?, TaxTypesView>>(89);
                taxBuilder.AddAttribute(90, "Enabled", false);
                taxBuilder.AddAttribute(91, "DataSource", ServiceTaxTypes.TaxTypes);
                taxBuilder.AddAttribute(92, "Value", PODetail.TaxType);
                taxBuilder.AddAttribute(93, "ValueChanged", EventCallback.Factory.Create<byte?>(this, value => PODetail.TaxType = value));
                taxBuilder.AddAttribute(94, "ValueExpression", (Expression<Func<byte?>>)(() => PODetail.TaxType));
                taxBuilder.AddAttribute(95, "ChildContent", (RenderFragment)(fieldsBuilder =>
                {
                    fieldsBuilder.OpenComponent<DropDownListFieldSettings>(96);
                    // The Arabic language code selects the TypeName2 field for the shown text, and
                    // every other language uses TypeName. Id is the stored value in both cases.
                    fieldsBuilder.AddAttribute(97, "Text", languageHelper.LangCode == "ar" ? "TypeName2" : "TypeName");
                    fieldsBuilder.AddAttribute(98, "Value", "Id");
                    fieldsBuilder.CloseComponent();
                    fieldsBuilder.OpenComponent<DropDownListEvents<byte?, TaxTypesView>>(100);
                    fieldsBuilder.CloseComponent();
                }));
                taxBuilder.CloseComponent();
            }));
            // In the edit template the tax type can be cleared, which leaves the line's TaxType
            // null. Any value change recalculates the line.
            builder.AddAttribute(101, "EditTemplate", (RenderFragment<object>)(context => taxBuilder =>
            {
                var PODetail = context as StockServiceDetailView ?? new StockServiceDetailView();
                taxBuilder.OpenComponent<SfDropDownList<byte?, TaxTypesView>>(102);
                taxBuilder.AddAttribute(103, "ShowClearButton", true);
                taxBuilder.AddAttribute(104, "DataSource", ServiceTaxTypes.TaxTypes);
                taxBuilder.AddAttribute(105, "Value", PODetail.TaxType);
                taxBuilder.AddAttribute(106, "ValueChanged", EventCallback.Factory.Create<byte?>(this, value => PODetail.TaxType = value));
                taxBuilder.AddAttribute(107, "ValueExpression", (Expression<Func<byte?>>)(() => PODetail.TaxType));
                taxBuilder.AddAttribute(108, "ChildContent", (RenderFragment)(fieldsBuilder =>
                {
                    fieldsBuilder.OpenComponent<DropDownListFieldSettings>(109);
                    fieldsBuilder.AddAttribute(110, "Text", languageHelper.LangCode == "ar" ? "TypeName2" : "TypeName");
                    fieldsBuilder.AddAttribute(111, "Value", "Id");
                    fieldsBuilder.CloseComponent();
                    fieldsBuilder.OpenComponent<DropDownListEvents<byte?, TaxTypesView>>(113);
                    fieldsBuilder.AddAttribute(114, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<byte?, TaxTypesView>>(this, () => CalculateAmount(PODetail)));
                    fieldsBuilder.CloseComponent();
                }));
                taxBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<MdGridColumn>(116);
            builder.AddAttribute(117, "Field", "Qty");
            builder.AddAttribute(118, "HeaderText", TranslateTxt("Qty"));
            builder.AddAttribute(119, "AllowEditing", EnableDetailsEdit);
            // A quantity edit recalculates the line in the same way as a price edit.
            builder.AddAttribute(120, "EditTemplate", (RenderFragment<object>)(context => editBuilder =>
            {
                var PODetail = context as StockServiceDetailView ?? new StockServiceDetailView();
                AddNumericTextBox(editBuilder, PODetail.Qty,
                    EventCallback.Factory.Create<double>(this, value => PODetail.Qty = value),
                    EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => CalculateAmount(PODetail)));
            }));
            builder.CloseComponent();

            // The discount columns exist only when the discount is entered per line. Otherwise
            // CalculateAmount overwrites both discount fields from the header.
            if (!IsDiscountByInvoice)
            {
                builder.OpenComponent<MdGridColumn>(125);
                builder.AddAttribute(126, "Field", "DiscountPercentage");
                builder.AddAttribute(127, "HeaderText", TranslateTxt("Discount") + " %");
                builder.AddAttribute(128, "AllowEditing", EnableDetailsEdit);
                builder.AddAttribute(129, "EditTemplate", (RenderFragment<object>)(context => editBuilder =>
                {
                    var PODetail = context as StockServiceDetailView ?? new StockServiceDetailView();
                    // The percentage is limited to 0 to 100. Its change handler works out the
                    // discount amount from it before the full recalculation.
                    AddNumericTextBox(editBuilder, PODetail.DiscountPercentage,
                        EventCallback.Factory.Create<double>(this, value => PODetail.DiscountPercentage = value),
                        EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => DiscountPercentageChanged(PODetail)),
                        0d, 100d);
                }));
                builder.AddAttribute(136, "Template", NumberTemplate(detail => detail.DiscountPercentage));
                builder.CloseComponent();

                builder.OpenComponent<MdGridColumn>(140);
                builder.AddAttribute(141, "Field", "DiscountAmount");
                builder.AddAttribute(142, "HeaderText", TranslateTxt("Discount"));
                builder.AddAttribute(143, "AllowEditing", EnableDetailsEdit);
                builder.AddAttribute(144, "EditTemplate", (RenderFragment<object>)(context => editBuilder =>
                {
                    var PODetail = context as StockServiceDetailView ?? new StockServiceDetailView();
                    // The discount amount has a lower limit of 0 but no upper limit. Editing it
                    // recalculates the line and keeps the amount as entered, without deriving a
                    // new percentage.
                    AddNumericTextBox(editBuilder, PODetail.DiscountAmount,
                        EventCallback.Factory.Create<double>(this, value => PODetail.DiscountAmount = value),
                        EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => CalculateAmount(PODetail)),
                        0d);
                }));
                builder.AddAttribute(150, "Template", NumberTemplate(detail => detail.DiscountAmount));
                builder.CloseComponent();
            }

            // Tax % and Tax Amount cannot be edited in the grid. Their edit templates only bind
            // the value and have no change handler, so nothing recalculates from them.
            builder.OpenComponent<MdGridColumn>(153);
            builder.AddAttribute(154, "Field", "TaxPercentage");
            builder.AddAttribute(155, "HeaderText", TranslateTxt("Tax %"));
            builder.AddAttribute(156, "AllowEditing", false);
            builder.AddAttribute(157, "Template", NumberTemplate(detail => detail.TaxPercentage));
            builder.AddAttribute(160, "EditTemplate", (RenderFragment<object>)(context => editBuilder =>
            {
                var PODetail = context as StockServiceDetailView ?? new StockServiceDetailView();
                AddNumericTextBox(editBuilder, PODetail.TaxPercentage,
                    EventCallback.Factory.Create<double>(this, value => PODetail.TaxPercentage = value));
            }));
            builder.CloseComponent();

            builder.OpenComponent<MdGridColumn>(165);
            builder.AddAttribute(166, "Field", "TaxAmount");
            builder.AddAttribute(167, "HeaderText", TranslateTxt("Tax Amount"));
            builder.AddAttribute(168, "AllowEditing", false);
            builder.AddAttribute(169, "Template", NumberTemplate(detail => detail.TaxAmount));
            builder.AddAttribute(172, "EditTemplate", (RenderFragment<object>)(context => editBuilder =>
            {
                var PODetail = context as StockServiceDetailView ?? new StockServiceDetailView();
                AddNumericTextBox(editBuilder, PODetail.TaxAmount,
                    EventCallback.Factory.Create<double>(this, value => PODetail.TaxAmount = value));
            }));
            builder.CloseComponent();

            // Total Amount has no edit template. It only shows the value that CalculateValues
            // stored on the line.
            builder.OpenComponent<MdGridColumn>(177);
            builder.AddAttribute(178, "Field", "TotalAmount");
            builder.AddAttribute(179, "HeaderText", TranslateTxt("Total Amount"));
            builder.AddAttribute(180, "AllowEditing", false);
            builder.AddAttribute(181, "Template", NumberTemplate(detail => detail.TotalAmount));
            builder.CloseComponent();

            // The delete command column is added only while line editing is enabled.
            if (EnableDetailsEdit)
            {
                builder.OpenComponent<GridColumn>(184);
                builder.AddAttribute(185, "MinWidth", "59");
                builder.AddAttribute(186, "Width", "59");
                builder.AddAttribute(187, "ChildContent", (RenderFragment)(commandsBuilder =>
                {
                    commandsBuilder.OpenComponent<GridCommandColumns>(188);
                    commandsBuilder.AddAttribute(189, "ChildContent", (RenderFragment)(commandBuilder =>
                    {
                        commandBuilder.OpenComponent<GridCommandColumn>(190);
                        commandBuilder.AddAttribute(191, "Type", CommandButtonType.Delete);
                        commandBuilder.AddAttribute(192, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-delete", CssClass = "e-flat" });
                        commandBuilder.CloseComponent();
                    }));
                    commandsBuilder.CloseComponent();
                }));
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Builds a display template that formats the selected numeric field with
        /// NumberFormatString. For example, a format of "{0:N2}" shows 1234.5 as "1,234.50".
        /// </summary>
        private RenderFragment<object> NumberTemplate(Func<StockServiceDetailView, object> valueSelector)
        {
            return context => builder =>
            {
                // If the cell context is not a StockServiceDetailView, a blank line is formatted
                // instead.
                var detail = context as StockServiceDetailView ?? new StockServiceDetailView();
                builder.OpenElement(0, "span");
                builder.AddContent(1, string.Format(NumberFormatString, valueSelector(detail)));
                builder.CloseElement();
            };
        }

        /// <summary>
        /// Shared numeric editor for the amount columns. Min, Max and OnChange are added only when
        /// supplied, so an absent limit leaves the textbox at its own default. ValueChanged writes
        /// the value back to the line.
        /// </summary>
        private static void AddNumericTextBox(RenderTreeBuilder builder, double value, EventCallback<double> valueChanged,
            EventCallback<Microsoft.AspNetCore.Components.ChangeEventArgs>? onChange = null, double? min = null, double? max = null)
        {
            builder.OpenComponent<MdNumericTextBox<double>>(0);
            if (min.HasValue)
            {
                builder.AddAttribute(1, "Min", min.Value);
            }
            if (max.HasValue)
            {
                builder.AddAttribute(2, "Max", max.Value);
            }
            if (onChange.HasValue)
            {
                builder.AddAttribute(3, "OnChange", onChange.Value);
            }
            builder.AddAttribute(4, "Value", value);
            builder.AddAttribute(5, "ValueChanged", valueChanged);
            builder.CloseComponent();
        }

        /// <summary>
        /// Loads the service list once. It feeds the defaults in AddNewDetail and is not refreshed
        /// later.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            ServicesDto = (await ServiceService.GetAllServices()).ToList();
        }
        /// <summary>
        /// _previousTaxType starts at 0, so the first parameter set with a non-zero TaxType also
        /// triggers a full recalculation.
        /// </summary>
        private byte _previousTaxType = 0;
        /// <summary>
        /// When TaxType changes and header editing is allowed, every line is recalculated with the
        /// new type. For example, a change from 1 to 3 sets each line's tax percentage input to 0.
        /// </summary>
        protected override Task OnParametersSetAsync()
        {
            if (TaxType != _previousTaxType && EnableHeaderEdit)
            {
                // The new value is recorded before the recalculation, so later parameter sets with
                // the same TaxType do not recalculate again.
                _previousTaxType = TaxType;
                StockServiceDetails.ForEach(x =>
                {
                    CalculateAmount(x);
                });
            }

            return base.OnParametersSetAsync();
        }

        private CompaniesView GetCompany()
        {
            return SharedAuthService.ActiveCompany;
        }

        /// <summary>
        /// Adds a row through the grid and ends editing. The row is then expected to be the last
        /// element of StockServiceDetails, which matches NewRowPosition.Bottom, and it is filled
        /// with defaults.
        /// </summary>
        public async Task AddNewDetail()
        {
            await ServicesGrid.AddRecordAsync();

            await ServicesGrid.EndEditAsync(); await ServicesGrid.EndEditAsync();

            var newDetail = StockServiceDetails.Last();
            newDetail.TaxId = GetTaxId();
            newDetail.TaxPercentage = GetTaxPercentage;
            // With no services loaded, the new line gets a null ServiceId and a price of 0.
            // SaveChanges will then block the next add until a service is chosen.
            newDetail.ServiceId = ServicesDto.FirstOrDefault()?.Id;
            newDetail.Price = ServicesDto.FirstOrDefault()?.Price ?? 0.0;
        }

        /// <summary>
        /// Returns 0 for the "without tax" type. Otherwise it returns the active company's purchase
        /// or sales tax percentage, chosen by IsPurchase.
        /// </summary>
        private double GetTaxPercentage
        {
            get
            {
                if (TaxType == WithoutTaxType)
                {
                    return 0.0;
                }
                else
                {
                    return IsPurchase ? UserCompany.PurchaseTaxPercentage : UserCompany.SalesTaxPercentage;
                }
            }
        }


        /// <summary>
        /// Returns null for the "without tax" type. Otherwise it needs the company's purchase or
        /// sales tax id to be set, because Nullable.Value throws InvalidOperationException when it
        /// is empty.
        /// </summary>
        private byte? GetTaxId()
        {
            if (TaxType == WithoutTaxType)
            {
                return default;
            }
            else
            {
                return IsPurchase ? UserCompany.PurchaseTaxId.Value : UserCompany.SalesTaxId.Value;
            }
        }
        /// <summary>
        /// Commits pending grid edits first, so the check sees the current values. It then stops at
        /// the first line that fails the IsNullOrDefault check on ServiceId and warns with that
        /// line's 1-based grid position. It returns true only when every line has a service.
        /// </summary>
        public async Task<bool> SaveChanges()
        {
            await ServicesGrid.EndEditAsync();
            foreach (var detail in StockServiceDetails)
            {
                if (detail.ServiceId.IsNullOrDefault())
                {
                    var lineNumber = await GetRowCounter(detail.TempKey);
                    _ToastService.ShowWarning(PODictionary.GetValueOrDefault("Check Services at line") + ": (" + lineNumber.ToString() + ")");
                    return false;
                }
            }
            await ServicesGrid.EndEditAsync();
            return true;
        }
        public async Task<double> GetRowCounter(Guid Id)
        {
            var result = await ServicesGrid.GetRowIndexByPrimaryKeyAsync(Id);
            return result + 1;
        }
        /// <summary>
        /// Replaces the grid's built-in add. The click is cancelled whether or not validation
        /// passes, and when it passes a row is added through AddNewDetail.
        /// </summary>
        public async Task ToolbarClickHandler(ClickEventArgs args)
        {

            if (args.Item.PrefixIcon == "e-add")
            {
                if (!await SaveChanges())
                {
                    args.Cancel = true;
                    return;
                }

                await AddNewDetail();
                args.Cancel = true;
            }
        }

        public async Task ChangesHappend()
        {
            await IsChangesHappend.InvokeAsync(true);
        }

        /// <summary>
        /// Keeps the bound list in step with a grid delete, redraws the grid and notifies the
        /// parent.
        /// </summary>
        public async void OnDeleteHandler(BeforeBatchDeleteArgs<StockServiceDetailView> args)
        {
            StockServiceDetails.Remove(args.RowData);
            await ServicesGrid.Refresh();
            await ChangesHappend();
        }

        /// <summary>
        /// Recalculates one line. With a per-invoice discount, the header's percentage is copied to
        /// the line and applied to price times quantity. For example, price 20, quantity 3 and 5%
        /// gives a discount of 3. A null header percentage counts as 0. CalculateValues then works
        /// out tax and total from the document TaxType and the current tax percentage.
        /// </summary>
        private void CalculateAmount(StockServiceDetailView detail)
        {
            if (IsDiscountByInvoice)
            {
                var totalAmount = detail.Price * detail.Qty;
                detail.DiscountPercentage = this.Header.DiscountPercent.GetValueOrDefault();
                detail.DiscountAmount = totalAmount * (detail.DiscountPercentage * 0.01);
            }
            detail.CalculateValues(TaxType, GetTaxPercentage);
            this.ChangesHappend();
        }

        /// <summary>
        /// Used only for the per-line discount percentage. For example, price 50, quantity 4 and
        /// 10% gives a discount amount of 20. The full recalculation follows.
        /// </summary>
        private void DiscountPercentageChanged(StockServiceDetailView detail)
        {
            var totalAmount = detail.Price * detail.Qty;
            detail.DiscountAmount = totalAmount * (detail.DiscountPercentage * 0.01);
            CalculateAmount(detail);
        }


        /// <summary>
        /// Lets the parent redraw the grid after changing StockServiceDetails from outside.
        /// </summary>
        public async Task RefreshGrid()
        {
            await ServicesGrid.Refresh();
        }
    }
}
