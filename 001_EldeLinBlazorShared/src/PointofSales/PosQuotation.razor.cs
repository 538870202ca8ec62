/*
 * Runs the point-of-sale quotation page: a header form and an editable grid of line items, which
 * are saved through the quotation service and then shown as a printable document. Start-up loads
 * the translation dictionary, the company info that sets decimal places and the quotation
 * settings, then resets to an empty quotation, and only after that does the render tree draw the
 * page. A product code typed in the grid, picked in the combo box or chosen in the search dialog
 * reaches AutoFill, which looks up the product and fills in price, tax and amount; quantity and
 * discount edits go through ReCalculate. ChangeHasOccured recomputes ChangeOccured after edits,
 * and that flag, together with the EDIT permission from Perm, decides whether Save and Discard
 * appear. Save and Discard only open confirmation dialogs; ConfirmSave posts the quotation, resets
 * the form and fetches the printable document by the returned quote number.
 */
using System.Linq.Expressions;

using Blazored.Toast.Services;

using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
using EldeLin.Blazor.Shared.PointofSales.Components;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.ViewModels.POS;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

using Syncfusion.Blazor.Cards;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.PointofSales
{
    /// <summary>
    /// Requires an authenticated user, renders inside the point-of-sale layout and answers the
    /// /POS/Quotation route; finer per-action rights come from the Perm wrapper in BuildRenderTree.
    /// </summary>
    [Authorize]
    [Layout(typeof(PointofSalesLayout))]
    [Route("/POS/Quotation")]
    public class PosQuotation : ComponentBase
    {
        /// <summary>
        /// Supplies the translation dictionary that OnInitializedAsync loads into langDictionary.
        /// </summary>
        [Inject]
        public IDictionaryService dictionaryService { get; set; }

        /// <summary>
        /// Read only for IsRTL, which picks the text of the Home breadcrumb.
        /// </summary>
        [Inject]
        public LanguageHelper _languageHelper { get; set; }

        /// <summary>
        /// Used once at start-up to fetch CompanyInfo.
        /// </summary>
        [Inject]
        public PosQuotationSettingsService posQuotationSettingsService { get; set; }

        /// <summary>
        /// Fetches settings and products and adds quotations; AutoFill, ReCalculate, ConfirmSave
        /// and PrintReport all depend on it.
        /// </summary>
        [Inject]
        public PosQuotationService posQuotationService { get; set; }

        /// <summary>
        /// Shows the success and failure toasts raised by ConfirmSave and PrintReport.
        /// </summary>
        [Inject]
        public IToastService toastService { get; set; }

        /// <summary>
        /// Holds the translated confirmation prompt that Save or Discard last chose.
        /// </summary>
        public string Message { get; set; } = string.Empty;

        /// <summary>
        /// Holds the document string returned by GetPosQuotation; the print dialog hands it to
        /// ViewPdfBase64, and it keeps the last printed quotation until the next PrintReport
        /// replaces it.
        /// </summary>
        public string Base64 { get; set; } = string.Empty;

        public bool ShowNoDenominations { get; set; } = false;

        /// <summary>
        /// Two-way bound to the discard PosDialogBox; Discard sets it, and the dialog's
        /// IsVisibleChanged callback writes it back.
        /// </summary>
        public bool ShowDiscardDialogBox { get; set; } = false;

        /// <summary>
        /// Its DecimalPlaces value drives both number formats used in the details grid; before
        /// start-up finishes it is a default instance.
        /// </summary>
        public CompanyInfoView CompanyInfo { get; set; } = new CompanyInfoView();

        /// <summary>
        /// Keyed by English phrases; every visible label is looked up here, so a missing key
        /// produces a null label unless a literal fallback is given, as in the error toasts.
        /// </summary>
        public Dictionary<string, string> langDictionary { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// The quotation being edited; its PosQuotationDetails list is passed to the grid as
        /// DataSource, so list changes made here appear after Grid.Refresh. Reset swaps in a new
        /// object, and the next render rebinds the grid to the new list.
        /// </summary>
        public PosQuotationHeaderView POSQuotation { get; set; } = new PosQuotationHeaderView();

        /// <summary>
        /// Settings fetched from the quotation service during start-up.
        /// </summary>
        public PosQuotationSettingView QuotationSetting { get; set; } = new PosQuotationSettingView();

        public PosQuotationDetailView NewDetail { get; set; } = new PosQuotationDetailView();

        /// <summary>
        /// Filled by the component reference capture on the details grid, so it stays null until
        /// that grid has rendered once, which needs both IsRender and IsRenderSettings; AutoFill,
        /// ReCalculate and HandleCommands call methods on it.
        /// </summary>
        public SfGrid<PosQuotationDetailView> Grid { get; set; }

        /// <summary>
        /// True only when ChangeHasOccured finds the header and every line complete; ConfirmSave
        /// and ConfirmDiscard clear it. Together with EDIT it decides whether the Save and Discard
        /// buttons render.
        /// </summary>
        public bool ChangeOccured { get; set; } = false;

        /// <summary>
        /// Filled by reference capture on the product search dialog; OpenSearchDialog shows it
        /// through this reference and OnRecordClicked hides it.
        /// </summary>
        public SfDialog ProductSearchDialog { get; set; }

        /// <summary>
        /// Until start-up sets this, the content inside Perm returns without output, so the page
        /// never draws with an empty dictionary or default company info.
        /// </summary>
        public bool IsRender { get; set; } = false;

        /// <summary>
        /// Gates the General Details and Quotation Details cards, including the details grid that
        /// fills Grid.
        /// </summary>
        public bool IsRenderSettings { get; set; } = false;

        public bool ShowConfirmationDialogBox { get; set; } = false;

        public bool ShowPDFDialog { get; set; } = false;

        public bool ShowSpinnerDialogBox { get; set; } = false;

        /// <summary>
        /// Query passed to the product search grid; it starts empty, so the grid adds no filter of
        /// its own beyond what the user types.
        /// </summary>
        public Syncfusion.Blazor.Data.Query ProductSeacrhGridQuery { get; set; } = new Syncfusion.Blazor.Data.Query();

        /// <summary>
        /// The grid row that a double-click in the search dialog writes to; OpenSearchDialog sets
        /// it. Until then it is a standalone detail that is not in the quotation's list, so a pick
        /// made then changes nothing in the quotation.
        /// </summary>
        public PosQuotationDetailView EditingDetail { get; set; } = new PosQuotationDetailView();

        /// <summary>
        /// Awaits the three loads one after another and only then enables rendering; if any of them
        /// throws, initialization stops and IsRender stays false, so the page body inside Perm
        /// never appears.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // Fetches the page's translation dictionary; the lookups below use English phrases as
            // keys.
            langDictionary = await dictionaryService.GetDictionary(3381);
            CompanyInfo = await posQuotationSettingsService.GetCompanyInfo();
            QuotationSetting = await posQuotationService.GetPosQuotationSettings();
            // Reset runs before the render flags are raised, so the first real render already has
            // a details list for the grid to bind to.
            Reset();
            // Lets the Perm child content render the page template and dialogs.
            IsRender = true;
            // Lets the two cards render; the details grid, and with it the Grid reference, exist
            // only from this point.
            IsRenderSettings = true;
        }

        /// <summary>
        /// Changes nothing by itself; it picks the prompt text and opens the discard dialog, whose
        /// confirm action calls ConfirmDiscard.
        /// </summary>
        public void Discard()
        {
            Message = langDictionary.GetValueOrDefault("Are You Sure? You Want To Discard The Quotation.");
            ShowDiscardDialogBox = true;
        }

        /// <summary>
        /// Clears the flag first so the Save and Discard buttons drop out on the next render, then
        /// replaces the quotation with an empty one and requests a render so the grid rebinds to
        /// the new empty list.
        /// </summary>
        public void ConfirmDiscard()
        {
            ChangeOccured = false;
            Reset();
            StateHasChanged();
        }

        /// <summary>
        /// Only opens the confirmation dialog; the save itself happens in ConfirmSave when the
        /// dialog's action fires.
        /// </summary>
        public void Save()
        {
            Message = langDictionary.GetValueOrDefault("Are You Sure? You Want To Create The Quotation.");
            ShowConfirmationDialogBox = true;
        }

        /// <summary>
        /// Runs the save in a fixed order: it hides the confirmation, shows the spinner, posts the
        /// header with its details, announces success, clears the form and then prints by the quote
        /// number the service returned. The print step has to use result.QuoteNumber because Reset
        /// has already discarded the form's own header by then.
        /// </summary>
        public async Task ConfirmSave()
        {
            try
            {
                ShowConfirmationDialogBox = false;
                ShowSpinnerDialogBox = true;
                // Forces the header's Id to 0 before the add call, whatever value the header
                // carried.
                POSQuotation.Id = 0;
                // Cleared before the await, so the Save and Discard buttons stay hidden while the
                // request is in flight; the failure path brings them back through
                // ChangeHasOccured.
                ChangeOccured = false;
                // The returned header is needed only for its QuoteNumber, which feeds PrintReport
                // below.
                PosQuotationHeaderView result = await posQuotationService.AddPosQuotation(POSQuotation);
                toastService.ShowSuccess(langDictionary.GetValueOrDefault("Quotation Has been Saved Successfully"));
                // After a successful add the entered data is dropped; the spinner stays on here,
                // and PrintReport turns it on again and off once the document arrives.
                Reset();
                StateHasChanged();
                // PrintReport catches its own failures, so a print error neither reaches the catch
                // below nor shows the save-failure toast, and the quotation remains saved and the
                // form cleared.
                await PrintReport(result.QuoteNumber);
            }
            catch (Exception ex)
            {
                // Reached when the add call or the steps before printing throw; the form has not
                // been reset yet in that case, so the user's entries are still there.
                ShowSpinnerDialogBox = false;
                // The literal after ?? is used when the dictionary lookup yields null, so the
                // error toast always has text.
                toastService.ShowError(langDictionary.GetValueOrDefault("Failed To Save The Quotation") ?? "Failed To Save The Quotation");
                // Recomputes ChangeOccured from the unchanged form, which brings Save and Discard
                // back when the data is still complete.
                ChangeHasOccured();
            }
        }

        /// <summary>
        /// Fetches the stored quotation's document by its quote number and opens the print dialog
        /// with it; ConfirmSave calls this right after a save.
        /// </summary>
        public async Task PrintReport(string QuoteNumber)
        {
            try
            {
                ShowSpinnerDialogBox = true;
                // On success this replaces Base64, which the print dialog's viewer displays.
                Base64 = await posQuotationService.GetPosQuotation(QuoteNumber);
                // The spinner is hidden before the print dialog opens, so the two are not shown
                // together.
                ShowSpinnerDialogBox = false;
                ShowPDFDialog = true;
            }
            catch (Exception ex)
            {
                // On failure the spinner is hidden, Base64 keeps its previous value and the print
                // dialog is not opened.
                ShowSpinnerDialogBox = false;
                toastService.ShowError(langDictionary.GetValueOrDefault("Failed To Load The Quotation") ?? "Failed To Load The Quotation");
            }
        }

        /// <summary>
        /// Replaces the header with a new instance and gives it an empty detail list, so the grid
        /// and ChangeHasOccured never see a null list after a reset.
        /// </summary>
        public void Reset()
        {
            POSQuotation = new PosQuotationHeaderView();
            POSQuotation.PosQuotationDetails = new List<PosQuotationDetailView>();
            // Turns a null or empty Comments into string.Empty and keeps any other default, so the
            // Comments text box is bound to a non-null string.
            POSQuotation.Comments = string.IsNullOrEmpty(POSQuotation.Comments) ? string.Empty : POSQuotation.Comments;
        }

        /// <summary>
        /// The form counts as changed only when it is complete: the quote number and business name
        /// each hold a non-whitespace character, the detail list passes the IsNullOrEmpty check and
        /// no line has an empty ProductCode. For example, a business name of "  ", or one grid line
        /// whose code is still empty, sets the flag to false. It requests a render in both branches
        /// so the TopRight buttons follow the flag at once.
        /// </summary>
        public void ChangeHasOccured()
        {
            // The quote-number text box is disabled on the form, so this part of the condition
            // depends on the value the header already carries.
            if (!IsValidString(POSQuotation.QuoteNumber) || !IsValidString(POSQuotation.BusinessName) || POSQuotation.PosQuotationDetails.IsNullOrEmpty() || POSQuotation.PosQuotationDetails.Any(v => string.IsNullOrEmpty(v.ProductCode)))
            {
                ChangeOccured = false;
                StateHasChanged();
                return;
            }
            ChangeOccured = true;
            StateHasChanged();
        }

        /// <summary>
        /// Applies a grid command to the details list: Delete removes the clicked row, and Save
        /// either replaces the row that has the same TempKey or appends a new one; any exception
        /// cancels the grid action.
        /// </summary>
        public async Task HandleCommands(CommandClickEventArgs<PosQuotationDetailView> args)
        {
            try
            {
                // Delete is applied only when the event carries row data.
                if (args.CommandColumn.Type == CommandButtonType.Delete && args.RowData != null)
                {
                    // List.Remove takes out the first element equal to the row, and the grid shows
                    // the change when it next re-reads its data source.
                    POSQuotation.PosQuotationDetails.Remove(args.RowData);
                }
                else if (args.CommandColumn.Type == CommandButtonType.Save)
                {

                    // IsAdded marks a row that has already been put into the list once, so saving
                    // it again replaces the earlier entry instead of adding a duplicate.
                    if (args.RowData.IsAdded)
                    {
                        // TempKey is the grid's hidden primary key, which makes it the identity
                        // used here; if no row has that key, temp is null, the Remove below finds
                        // nothing and the row is simply appended.
                        PosQuotationDetailView? temp = POSQuotation.PosQuotationDetails.Where(v => v.TempKey == args.RowData.TempKey).FirstOrDefault();
                        args.RowData.IsAdded = true;
                        _ = POSQuotation.PosQuotationDetails.Remove(temp);
                        // The replacement goes to the end of the list, so an edited row moves to
                        // the last position in the grid.
                        POSQuotation.PosQuotationDetails.Add(args.RowData);
                    }
                    else
                    {
                        // Marks the row before adding it, so its next save takes the replacement
                        // branch above.
                        args.RowData.IsAdded = true;
                        POSQuotation.PosQuotationDetails.Add(args.RowData);
                    }

                    // The list is changed behind the grid's back, so Refresh is needed before the
                    // rows on screen match it; ChangeHasOccured then rechecks completeness with
                    // the new rows.
                    await Grid.Refresh();
                    ChangeHasOccured();

                }
            }
            catch (Exception ex)
            {
                // Cancelling keeps the grid from finishing a delete or save that failed part way
                // through.
                args.Cancel = true;
            }
        }

        /// <summary>
        /// Returns true only when the string is non-null and has at least one non-whitespace
        /// character: "" and "   " give false, and "A1" gives true. The IsNullOrEmpty test adds
        /// nothing beyond IsNullOrWhiteSpace.
        /// </summary>
        private bool IsValidString(string input)
        {
            return string.IsNullOrWhiteSpace(input) || string.IsNullOrEmpty(input) ? false : true;
        }

        /// <summary>
        /// Fills a detail from the product looked up by its code, resets quantity to 1 and discount
        /// to 0, and pushes the row back into the grid by TempKey. For a tax-inclusive product
        /// priced 115 with Tax 15, the net price is 115 / 1.15 = 100, Tax = 0.15 × 100 × 1 = 15 and
        /// Amount = 100, so the Total Amount column shows 115.
        /// </summary>
        public async Task AutoFill(PosQuotationDetailView Detail, bool changePrice = true)
        {
            try
            {
                // A null detail or an empty code returns without a lookup, which also covers a
                // code that was only spaces, since callers trim it first.
                if (Detail is null || string.IsNullOrEmpty(Detail.ProductCode))
                {
                    return;
                }
                // The lookup goes to the product service on every call; a failure here lands in
                // the catch below.
                PosProductV2View result = await posQuotationService.GetProduct(Detail.ProductCode);
                // The detail's own Id and header link are reset to 0 each time it is filled.
                Detail.Id = 0;
                Detail.PosQuotationHeaderid = 0;

                Detail.ProductBarcodeId = result.Id;
                Detail.ProductDescription = result.ProductName;
                Detail.ProductDescription2 = result.ProductName2;
                // The stored price is always net of tax; see CalculateProductPriceNoTax.
                Detail.Price = CalculateProductPriceNoTax(result);
                // Choosing a new product overwrites any quantity typed earlier with 1.
                Detail.Quantity = 1;
                Detail.TaxId = result.TaxId;
                // Tax is worked out as a percentage of the net line value, with Quantity already
                // set to 1 at this point.
                Detail.Tax = (result.Tax / 100) * Detail.Price * Detail.Quantity;
                Detail.Amount = Detail.Quantity * Detail.Price;
                // Any earlier discount is dropped, so Amount here equals the undiscounted net
                // value.
                Detail.DiscountAmount = 0;
                // Kept on the line so that ReCalculate can recompute tax from it later without
                // reading it from the product again.
                Detail.TaxPercentage = result.Tax;

                // Updates the grid row that has this TempKey with the filled detail, so the
                // read-only columns refresh while the row may still be in edit mode.
                await Grid.SetRowDataAsync(Detail.TempKey, Detail);
            }
            catch (Exception ex)
            {
                // On failure the first row in the list whose code matches is removed; if the row
                // being edited is not yet in the list, nothing is removed and the grid is left as
                // it was.
                PosQuotationDetailView? temp = POSQuotation.PosQuotationDetails.Where(x => x.ProductCode == Detail.ProductCode).FirstOrDefault();
                if (temp != null)
                {
                    _ = POSQuotation.PosQuotationDetails.Remove(temp);
                    await Grid.Refresh();
                    // InvokeAsync requests the render through the component's dispatcher, whatever
                    // context this continuation resumed on.
                    await InvokeAsync(StateHasChanged);
                    ChangeHasOccured();
                }
            }
        }

        /// <summary>
        /// Recomputes a line after a quantity or discount edit, using the product's current price
        /// instead of the Price already on the detail. With a net price of 100, quantity 3,
        /// discount 50 and 15% tax, Amount = 300 − 50 = 250 and Tax = 37.5, so the total shown is
        /// 287.5.
        /// </summary>
        public async Task ReCalculate(PosQuotationDetailView Detail)
        {
            // Lines without a product code are left untouched.
            if (Detail is null || string.IsNullOrEmpty(Detail.ProductCode))
            {
                return;
            }
            // Reads the product again, so a price change on the server since AutoFill is reflected
            // in Amount but not in the displayed Price column.
            PosProductV2View result = await posQuotationService.GetProduct(Detail.ProductCode);
            double price = CalculateProductPriceNoTax(result);
            Detail.Amount = price * Detail.Quantity;
            // A discount larger than the undiscounted amount is reset to 0 instead of being
            // applied: with 3 × 100 = 300 and a discount of 400, the discount becomes 0, Amount
            // stays 300 and Tax is 45 at 15%.
            if (Detail.DiscountAmount > Detail.Amount)
            {
                Detail.DiscountAmount = 0;
            }
            else
            {
                // A discount equal to the amount is allowed and brings Amount to 0.
                Detail.Amount -= Detail.DiscountAmount;
            }

            // The ?? covers the whole product, so a line whose TaxPercentage is null gets Tax 0.
            Detail.Tax = Detail.Amount * (Detail.TaxPercentage / 100) ?? 0;
            // Pushes the recalculated values into the grid row that has the same TempKey.
            await Grid.SetRowDataAsync(Detail.TempKey, Detail);
        }

        /// <summary>
        /// Strips tax from a tax-inclusive price by dividing by 1 + rate, so 115 at 15% gives 100;
        /// a product whose IsTaxInclusive is false or null keeps its price as is.
        /// </summary>
        public double CalculateProductPriceNoTax(PosProductV2View product)
        {
            return product.IsTaxInclusive == true ? (product.Price) / (1 + (product.Tax / 100)) : product.Price;
        }

        /// <summary>
        /// A double-click in the search grid applies that product's Sku to the row chosen by
        /// OpenSearchDialog and then closes the dialog.
        /// </summary>
        public async Task OnRecordClicked(RecordDoubleClickEventArgs<ProductComboBox.ProductComboBoxList> args)
        {
            // Targets EditingDetail, which is only the edited grid row if OpenSearchDialog ran
            // first for that row.
            await OnProductCodeChanged(args.RowData.Sku, EditingDetail);
            await ProductSearchDialog.HideAsync();
        }

        /// <summary>
        /// Trims the code, rechecks completeness and then fills the row; a null or empty code is
        /// ignored. A code of only spaces passes the first test, is trimmed to "", makes
        /// ChangeHasOccured report incomplete and makes AutoFill return at once.
        /// </summary>
        public async Task OnProductCodeChanged(string code, PosQuotationDetailView detail)
        {
            if (!string.IsNullOrEmpty(code))
            {
                detail.ProductCode = code.Trim();
                // Runs before AutoFill; the check needs only the code, which is already set on the
                // detail at this point.
                ChangeHasOccured();
                await AutoFill(detail);
            }
        }

        /// <summary>
        /// Remembers the row so that OnRecordClicked knows where to write the chosen product, then
        /// shows the search dialog through the captured reference.
        /// </summary>
        public async void OpenSearchDialog(PosQuotationDetailView detail)
        {
            EditingDetail = detail;
            await ProductSearchDialog.ShowAsync();
        }

        /// <summary>
        /// Builds the whole page in code; the integer passed to each builder call is the Blazor
        /// sequence number used to diff renders, and it must stay constant for its position.
        /// Everything except the style block sits inside Perm, which receives the screen code and a
        /// redirect to "/" and hands its permission dictionary to the child content.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Perm>(0);
            builder.AddAttribute(1, "Redirect", true);
            builder.AddAttribute(2, "RedirectRoute", "/");
            builder.AddAttribute(3, "ScreenCode", "PQUOTE");
            builder.AddAttribute(4, "ChildContent", (RenderFragment<Dictionary<string, string>>)(Perms => builder2 =>
            {
                // A right counts as granted when its key is present in the dictionary, whatever
                // value it maps to; ADD, EDIT and DELETE feed the grid's edit settings, and EDIT
                // also gates Save and Discard.
                bool ADD = Perms.ContainsKey("ADD");
                bool EDIT = Perms.ContainsKey("EDIT");
                bool DELETE = Perms.ContainsKey("DELETE");
                // Until start-up completes, the permission check still runs but nothing is drawn
                // inside it.
                if (!IsRender)
                {
                    return;
                }

                // PageTemplate lays the page out in TopLeft, TopRight, BottomLeft and ChildContent
                // slots, all filled below.
                builder2.OpenComponent<PageTemplate>(5);
                builder2.AddAttribute(6, "BodyPadding", "1rem");
                builder2.AddAttribute(7, "TopLeft", (RenderFragment)(builder3 =>
                {
                    builder3.OpenElement(8, "div");
                    builder3.AddAttribute(9, "class", "d-flex flex-column gap-1");
                    builder3.OpenComponent<SfBreadcrumb>(10);
                    builder3.AddAttribute(11, "ChildContent", (RenderFragment)(builder4 =>
                    {
                        builder4.OpenComponent<BreadcrumbItems>(12);
                        builder4.AddAttribute(13, "ChildContent", (RenderFragment)(builder5 =>
                        {
                            builder5.OpenComponent<BreadcrumbItem>(14);
                            // Under right-to-left languages a fixed literal label is used for Home
                            // instead of a dictionary lookup.
                            builder5.AddAttribute(15, "Text", _languageHelper.IsRTL ? "الصفحة الرئسية" : "Home");
                            builder5.AddAttribute(16, "IconCss", "e-icons e-home");
                            builder5.AddAttribute(17, "Url", "/");
                            builder5.CloseComponent();
                            builder5.OpenComponent<BreadcrumbItem>(19);
                            builder5.AddAttribute(20, "Text", langDictionary.GetValueOrDefault("Quotation"));
                            builder5.AddAttribute(21, "Url", "/POS/Quotation");
                            builder5.CloseComponent();
                        }));
                        builder4.CloseComponent();
                    }));
                    builder3.CloseComponent();
                    builder3.OpenComponent<Title>(23);
                    builder3.AddAttribute(24, "ChildContent", (RenderFragment)(builder4 =>
                    {
                        builder4.OpenElement(25, "h1");
                        builder4.AddAttribute(26, "class", "fw-bold");
                        builder4.AddContent(27, langDictionary.GetValueOrDefault("POS Quotation"));
                        builder4.CloseElement();
                    }));
                    builder3.CloseComponent();
                    builder3.CloseElement();
                }));
                builder2.AddAttribute(28, "TopRight", (RenderFragment)(builder3 =>
                {
                    // Both buttons need a complete form, through ChangeOccured, and the EDIT
                    // right; otherwise the TopRight slot stays empty.
                    if (ChangeOccured && EDIT)
                    {
                        builder3.OpenElement(29, "div");
                        builder3.AddAttribute(30, "class", "d-flex gap-3");
                        builder3.AddAttribute(31, "style", "padding: 10px 0; flex-direction: row-reverse;");
                        builder3.OpenComponent<MdButton>(32);
                        builder3.AddAttribute(33, "FontSize", 1.8);
                        // Save only raises the confirmation dialog; the actual save runs from that
                        // dialog's action.
                        builder3.AddAttribute(34, "OnClick", EventCallback.Factory.Create(this, Save));
                        builder3.AddAttribute(35, "ChildContent", (RenderFragment)(builder4 =>
                        {
                            builder4.AddMarkupContent(36, "<i class=\"fa-solid fa-save\" aria-hidden=\"true\"></i> ");
                            builder4.AddContent(37, langDictionary.GetValueOrDefault("Save"));
                        }));
                        builder3.CloseComponent();
                        builder3.OpenComponent<MdButton>(39);
                        builder3.AddAttribute(40, "FontSize", 1.8);
                        // Discard only raises the discard dialog; the form is cleared in
                        // ConfirmDiscard.
                        builder3.AddAttribute(41, "OnClick", EventCallback.Factory.Create(this, Discard));
                        builder3.AddAttribute(42, "IsWhite", true);
                        builder3.AddAttribute(43, "ChildContent", (RenderFragment)(builder4 =>
                        {
                            builder4.AddMarkupContent(44, "<i class=\"fa-solid fa-times \" aria-hidden=\"true\"></i> ");
                            builder4.AddContent(45, langDictionary.GetValueOrDefault("Discard"));
                        }));
                        builder3.CloseComponent();
                        builder3.CloseElement();
                    }
                }));
                builder2.AddAttribute(46, "BottomLeft", (RenderFragment)(builder3 =>
                {
                    builder3.OpenElement(47, "h2");
                    builder3.AddAttribute(48, "class", "title");
                    builder3.AddAttribute(49, "style", "font-weight: normal;");
                    // Static subtitle text under the header, looked up in the dictionary like
                    // every other label.
                    builder3.AddContent(50, langDictionary.GetValueOrDefault("This Page Present to you a Wizard for Generating the Quotation"));
                    builder3.CloseElement();
                }));
                builder2.AddAttribute(51, "ChildContent", (RenderFragment)(builder3 =>
                {
                    builder3.OpenElement(52, "section");
                    builder3.AddAttribute(53, "class", "d-flex flex-column gap-3");
                    builder3.AddAttribute(54, "style", "padding: 10px 0; flex-direction: row-reverse;");
                    // The body section is always emitted, but the two cards inside it, and with
                    // them the details grid, appear only once the settings flag is set.
                    if (IsRenderSettings)
                    {
                        builder3.OpenElement(55, "div");
                        builder3.AddAttribute(56, "class", "d-flex flex-column gap-3");

                        // The first card holds the header fields of the quotation, each bound
                        // two-way to a POSQuotation property.
                        builder3.OpenComponent<SfCard>(57);
                        builder3.AddAttribute(58, "ID", "BasicCard");
                        builder3.AddAttribute(59, "CssClass", "tech-settings");
                        builder3.AddAttribute(60, "ChildContent", (RenderFragment)(builder4 =>
                        {
                            builder4.OpenComponent<CardHeader>(61);
                            builder4.AddAttribute(62, "Title", langDictionary.GetValueOrDefault("General Details"));
                            builder4.CloseComponent();
                            builder4.OpenComponent<CardContent>(64);
                            builder4.AddAttribute(65, "ChildContent", (RenderFragment)(builder5 =>
                            {
                                builder5.OpenElement(66, "div");
                                builder5.AddAttribute(67, "class", "d-flex gap-4 field-border");

                                // The quote number is shown but disabled, so the user cannot edit
                                // it here while its value still counts in ChangeHasOccured.
                                builder5.OpenComponent<SfTextBox>(68);
                                // OnInput fires ChangeHasOccured as the user types, so the Save
                                // and Discard buttons can appear or vanish while a field is being
                                // edited.
                                builder5.AddAttribute(69, "OnInput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => ChangeHasOccured()));
                                builder5.AddAttribute(70, "CssClass", "e-outline");
                                // The maxlength attribute is passed through to the text box to cap
                                // the length of the input.
                                builder5.AddAttribute(71, "maxlength", "30");
                                builder5.AddAttribute(72, "Enabled", false);
                                builder5.AddAttribute(73, "Placeholder", langDictionary.GetValueOrDefault("Quote Number"));
                                builder5.AddAttribute(74, "FloatLabelType", FloatLabelType.Auto);
                                builder5.AddAttribute(75, "Value", POSQuotation.QuoteNumber);
                                builder5.AddAttribute(76, "ValueChanged", EventCallback.Factory.Create<string>(this, value => POSQuotation.QuoteNumber = value));
                                builder5.AddAttribute(77, "ValueExpression", (Expression<Func<string>>)(() => POSQuotation.QuoteNumber));
                                builder5.CloseComponent();

                                // Customer name is bound like the other fields but is not part of
                                // the completeness check in ChangeHasOccured.
                                builder5.OpenComponent<SfTextBox>(79);
                                builder5.AddAttribute(80, "OnInput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => ChangeHasOccured()));
                                builder5.AddAttribute(81, "CssClass", "e-outline");
                                builder5.AddAttribute(82, "maxlength", "190");
                                builder5.AddAttribute(83, "Placeholder", langDictionary.GetValueOrDefault("Customer Name"));
                                builder5.AddAttribute(84, "FloatLabelType", FloatLabelType.Auto);
                                builder5.AddAttribute(85, "Value", POSQuotation.CustomerName);
                                builder5.AddAttribute(86, "ValueChanged", EventCallback.Factory.Create<string>(this, value => POSQuotation.CustomerName = value));
                                builder5.AddAttribute(87, "ValueExpression", (Expression<Func<string>>)(() => POSQuotation.CustomerName));
                                builder5.CloseComponent();
                                builder5.CloseElement();

                                builder5.OpenElement(89, "div");
                                builder5.AddAttribute(90, "class", "d-flex gap-4 field-border");

                                // Business name is one of the two header fields that
                                // ChangeHasOccured requires to be non-blank.
                                builder5.OpenComponent<SfTextBox>(91);
                                builder5.AddAttribute(92, "OnInput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => ChangeHasOccured()));
                                builder5.AddAttribute(93, "CssClass", "e-outline");
                                builder5.AddAttribute(94, "maxlength", "190");
                                builder5.AddAttribute(95, "Placeholder", langDictionary.GetValueOrDefault("Customer Busniness Name"));
                                builder5.AddAttribute(96, "FloatLabelType", FloatLabelType.Auto);
                                builder5.AddAttribute(97, "Value", POSQuotation.BusinessName);
                                builder5.AddAttribute(98, "ValueChanged", EventCallback.Factory.Create<string>(this, value => POSQuotation.BusinessName = value));
                                builder5.AddAttribute(99, "ValueExpression", (Expression<Func<string>>)(() => POSQuotation.BusinessName));
                                builder5.CloseComponent();

                                builder5.OpenComponent<SfTextBox>(101);
                                builder5.AddAttribute(102, "OnInput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => ChangeHasOccured()));
                                builder5.AddAttribute(103, "CssClass", "e-outline");
                                builder5.AddAttribute(104, "maxlength", "190");
                                builder5.AddAttribute(105, "Placeholder", langDictionary.GetValueOrDefault("Customer Address"));
                                builder5.AddAttribute(106, "FloatLabelType", FloatLabelType.Auto);
                                builder5.AddAttribute(107, "Value", POSQuotation.Address);
                                builder5.AddAttribute(108, "ValueChanged", EventCallback.Factory.Create<string>(this, value => POSQuotation.Address = value));
                                builder5.AddAttribute(109, "ValueExpression", (Expression<Func<string>>)(() => POSQuotation.Address));
                                builder5.CloseComponent();
                                builder5.CloseElement();

                                builder5.OpenElement(111, "div");
                                builder5.AddAttribute(112, "class", "d-flex gap-4 field-border");

                                // Comments get a longer cap of 1000 characters and are not part of
                                // the completeness check.
                                builder5.OpenComponent<SfTextBox>(113);
                                builder5.AddAttribute(114, "OnInput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => ChangeHasOccured()));
                                builder5.AddAttribute(115, "CssClass", "e-outline");
                                builder5.AddAttribute(116, "maxlength", "1000");
                                builder5.AddAttribute(117, "Placeholder", langDictionary.GetValueOrDefault("Comments"));
                                builder5.AddAttribute(118, "FloatLabelType", FloatLabelType.Auto);
                                builder5.AddAttribute(119, "Value", POSQuotation.Comments);
                                builder5.AddAttribute(120, "ValueChanged", EventCallback.Factory.Create<string>(this, value => POSQuotation.Comments = value));
                                builder5.AddAttribute(121, "ValueExpression", (Expression<Func<string>>)(() => POSQuotation.Comments));
                                builder5.CloseComponent();
                                builder5.CloseElement();
                            }));
                            builder4.CloseComponent();
                        }));
                        builder3.CloseComponent();

                        // The second card holds the line-item grid, whose columns and edit
                        // templates call AutoFill, ReCalculate and OpenSearchDialog.
                        builder3.OpenComponent<SfCard>(123);
                        builder3.AddAttribute(124, "ID", "BasicCard");
                        builder3.AddAttribute(125, "ChildContent", (RenderFragment)(builder4 =>
                        {
                            builder4.OpenComponent<CardHeader>(126);
                            builder4.AddAttribute(127, "Title", langDictionary.GetValueOrDefault("Quotation Details"));
                            builder4.CloseComponent();
                            builder4.OpenComponent<CardContent>(129);
                            builder4.AddAttribute(130, "ChildContent", (RenderFragment)(builder5 =>
                            {
                                // Two formats come from one setting: with DecimalPlaces 3, display
                                // cells use the .NET format "N3" and the numeric editors use the
                                // Syncfusion pattern "#0.000"; with 0 they become "N0" and "#0".
                                int decimalPlaces = CompanyInfo.DecimalPlaces;
                                string decimalPlacesString = $"N{CompanyInfo.DecimalPlaces}";
                                string sfDecimalPlacesString = decimalPlaces > 0 ? "#0." + new string('0', decimalPlaces) : "#0";

                                // This grid edits the quotation lines; its reference is captured
                                // into Grid at the end of this block.
                                builder5.OpenComponent<SfGrid<PosQuotationDetailView>>(131);
                                builder5.AddAttribute(132, "ID", "detailsGrid");
                                // The toolbar offers only Add, and whether adding is allowed at
                                // all comes from GridEditSettings below.
                                builder5.AddAttribute(133, "Toolbar", new List<string> { "Add" });
                                // The grid is bound to the very list that HandleCommands, AutoFill
                                // and Reset change, which is why those methods refresh the grid or
                                // trigger a render.
                                builder5.AddAttribute(134, "DataSource", POSQuotation.PosQuotationDetails);
                                builder5.AddAttribute(135, "Width", "auto");
                                builder5.AddAttribute(136, "EnableStickyHeader", true);
                                builder5.AddAttribute(137, "AllowResizing", true);
                                builder5.AddAttribute(138, "EnableAdaptiveUI", true);
                                builder5.AddAttribute(139, "AdaptiveUIMode", AdaptiveMode.Mobile);
                                // In the adaptive mobile mode each row is laid out vertically.
                                builder5.AddAttribute(140, "RowRenderingMode", RowDirection.Vertical);
                                builder5.AddAttribute(141, "ChildContent", (RenderFragment)(builder6 =>
                                {
                                    // The edit, add and delete rights follow the permissions
                                    // resolved by Perm, and the grid asks for confirmation before
                                    // saving or deleting.
                                    builder6.OpenComponent<GridEditSettings>(142);
                                    builder6.AddAttribute(143, "AllowAdding", ADD);
                                    builder6.AddAttribute(144, "AllowEditing", EDIT);
                                    builder6.AddAttribute(145, "AllowDeleting", DELETE);
                                    builder6.AddAttribute(146, "ShowConfirmDialog", true);
                                    builder6.AddAttribute(147, "ShowDeleteConfirmDialog", true);
                                    builder6.CloseComponent();

                                    builder6.OpenComponent<GridColumns>(149);
                                    builder6.AddAttribute(150, "ChildContent", (RenderFragment)(builder7 =>
                                    {
                                        // TempKey is the hidden primary key; SetRowDataAsync and
                                        // the Save branch of HandleCommands find rows by it, so
                                        // each line needs a distinct TempKey.
                                        builder7.OpenComponent<GridColumn>(151);
                                        builder7.AddAttribute(152, "Field", "TempKey");
                                        builder7.AddAttribute(153, "IsPrimaryKey", true);
                                        builder7.AddAttribute(154, "Visible", false);
                                        builder7.AddAttribute(155, "ShowInColumnChooser", false);
                                        builder7.CloseComponent();

                                        builder7.OpenComponent<GridColumn>(157);
                                        builder7.AddAttribute(158, "HeaderText", langDictionary.GetValueOrDefault("Product Code"));
                                        builder7.AddAttribute(159, "Field", "ProductCode");
                                        // If the edit context is not a detail, a throwaway detail
                                        // is bound instead, and edits made in that case reach no
                                        // grid row.
                                        builder7.AddAttribute(160, "EditTemplate", (RenderFragment<object>)(context => builder8 =>
                                        {
                                            PosQuotationDetailView NewQuotationDetail = context as PosQuotationDetailView ?? new PosQuotationDetailView();
                                            builder8.OpenComponent<SfTextBox>(161);
                                            builder8.AddAttribute(162, "maxlength", "20");
                                            // The lookup runs on change rather than on each
                                            // keystroke; the code is trimmed before
                                            // ChangeHasOccured and AutoFill see it.
                                            builder8.AddAttribute(163, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, new Func<Task>(async () =>
                                            {
                                                if (!string.IsNullOrEmpty(NewQuotationDetail.ProductCode))
                                                {
                                                    NewQuotationDetail.ProductCode = NewQuotationDetail.ProductCode.Trim();
                                                    ChangeHasOccured();
                                                    await AutoFill(NewQuotationDetail);
                                                }
                                            })));
                                            builder8.AddAttribute(164, "Value", NewQuotationDetail.ProductCode);
                                            // Two-way binding stores the raw typed code on the
                                            // detail before OnChange trims it.
                                            builder8.AddAttribute(165, "ValueChanged", EventCallback.Factory.Create<string>(this, value => NewQuotationDetail.ProductCode = value));
                                            builder8.AddAttribute(166, "ValueExpression", (Expression<Func<string>>)(() => NewQuotationDetail.ProductCode));
                                            builder8.CloseComponent();
                                        }));
                                        builder7.CloseComponent();

                                        builder7.OpenComponent<GridColumn>(168);
                                        builder7.AddAttribute(169, "HeaderText", langDictionary.GetValueOrDefault("Name"));
                                        builder7.AddAttribute(170, "AllowEditing", false);
                                        builder7.AddAttribute(171, "Width", "300px");
                                        builder7.AddAttribute(172, "Field", "ProductDescription");
                                        // The Name column cannot be typed into directly; while a
                                        // row is edited it offers a product combo box and a search
                                        // button instead.
                                        builder7.AddAttribute(173, "EditTemplate", (RenderFragment<object>)(context => builder8 =>
                                        {
                                            PosQuotationDetailView NewQuotationDetail = context as PosQuotationDetailView ?? new PosQuotationDetailView();
                                            builder8.OpenElement(174, "div");
                                            builder8.AddAttribute(175, "class", "d-flex gap-2");
                                            builder8.OpenComponent<ProductComboBox>(176);
                                            builder8.AddAttribute(177, "AdaptorUrl", "api/PosProducts/ProductSearchComboBox");
                                            // Picking an entry in the combo box goes through
                                            // OnProductCodeChanged with its Sku, the same path a
                                            // typed code takes.
                                            builder8.AddAttribute(178, "OnProductSelect", EventCallback.Factory.Create<ProductComboBox.ProductComboBoxList>(this, new Func<ProductComboBox.ProductComboBoxList, Task>(async selected =>
                                            {
                                                await OnProductCodeChanged(selected.Sku, NewQuotationDetail);
                                            })));
                                            // The combo box shows the row's current product by its
                                            // id and writes a newly chosen id back to
                                            // ProductBarcodeId.
                                            builder8.AddAttribute(179, "ProductId", NewQuotationDetail.ProductBarcodeId);
                                            builder8.AddAttribute(180, "ProductIdChanged", EventCallback.Factory.Create<int>(this, value => NewQuotationDetail.ProductBarcodeId = value));
                                            builder8.CloseComponent();
                                            builder8.OpenComponent<MdButton>(182);
                                            // TabIndex -1 keeps the search button out of the
                                            // keyboard tab order between cells.
                                            builder8.AddAttribute(183, "TabIndex", -1);
                                            builder8.AddAttribute(184, "Width", "25px");
                                            builder8.AddAttribute(185, "Height", "25px");
                                            // Opens the search dialog bound to this row, so a
                                            // double-click there fills this row.
                                            builder8.AddAttribute(186, "OnClick", EventCallback.Factory.Create(this, () => OpenSearchDialog(NewQuotationDetail)));
                                            builder8.AddAttribute(187, "IconClass", "fa-solid fa-magnifying-glass");
                                            builder8.CloseComponent();
                                            builder8.CloseElement();
                                        }));
                                        builder7.CloseComponent();

                                        builder7.OpenComponent<GridColumn>(189);
                                        builder7.AddAttribute(190, "HeaderText", langDictionary.GetValueOrDefault("Net Price"));
                                        builder7.AddAttribute(191, "AllowEditing", false);
                                        builder7.AddAttribute(192, "AllowAdding", false);
                                        // Price is display-only and is set by AutoFill, never by
                                        // the user.
                                        builder7.AddAttribute(193, "Field", "Price");
                                        builder7.AddAttribute(194, "Template", (RenderFragment<object>)(context => builder8 =>
                                        {
                                            PosQuotationDetailView detail = context as PosQuotationDetailView ?? new PosQuotationDetailView();
                                            builder8.OpenElement(195, "span");
                                            // The "N" format follows the current culture; with two
                                            // decimals, 1234.5 shows as "1,234.50" under an
                                            // English culture.
                                            builder8.AddContent(196, detail.Price.ToString(decimalPlacesString));
                                            builder8.CloseElement();
                                        }));
                                        builder7.CloseComponent();

                                        builder7.OpenComponent<GridColumn>(198);
                                        builder7.AddAttribute(199, "HeaderText", langDictionary.GetValueOrDefault("Quantity"));
                                        builder7.AddAttribute(200, "Field", "Quantity");
                                        // Quantity is shown with the company's decimal places, so
                                        // fractional quantities display as well.
                                        builder7.AddAttribute(201, "Template", (RenderFragment<object>)(context => builder8 =>
                                        {
                                            PosQuotationDetailView detail = context as PosQuotationDetailView ?? new PosQuotationDetailView();
                                            builder8.OpenElement(202, "span");
                                            builder8.AddContent(203, detail.Quantity.ToString(decimalPlacesString));
                                            builder8.CloseElement();
                                        }));
                                        builder7.AddAttribute(204, "EditTemplate", (RenderFragment<object>)(context => builder8 =>
                                        {
                                            PosQuotationDetailView NewQuotationDetail = context as PosQuotationDetailView ?? new PosQuotationDetailView();
                                            // The numeric editor uses the Syncfusion pattern, and
                                            // Decimals limits how many digits after the point it
                                            // accepts.
                                            builder8.OpenComponent<SfNumericTextBox<double>>(205);
                                            builder8.AddAttribute(206, "Format", sfDecimalPlacesString);
                                            builder8.AddAttribute(207, "Decimals", (int?)decimalPlaces);
                                            // ChangeHasOccured runs before ReCalculate; the
                                            // completeness check depends only on codes, so the
                                            // order does not change its result.
                                            builder8.AddAttribute(208, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, new Func<Task>(async () =>
                                            {
                                                ChangeHasOccured();
                                                await ReCalculate(NewQuotationDetail);
                                            })));
                                            builder8.AddAttribute(209, "Value", NewQuotationDetail.Quantity);
                                            // The value is bound before OnChange fires, so
                                            // ReCalculate sees the new quantity.
                                            builder8.AddAttribute(210, "ValueChanged", EventCallback.Factory.Create<double>(this, value => NewQuotationDetail.Quantity = value));
                                            builder8.AddAttribute(211, "ValueExpression", (Expression<Func<double>>)(() => NewQuotationDetail.Quantity));
                                            builder8.CloseComponent();
                                        }));
                                        builder7.CloseComponent();

                                        builder7.OpenComponent<GridColumn>(213);
                                        builder7.AddAttribute(214, "HeaderText", langDictionary.GetValueOrDefault("Discount Amount"));
                                        builder7.AddAttribute(215, "Field", "DiscountAmount");
                                        // Discount is an absolute amount per line, not a
                                        // percentage; ReCalculate subtracts it from the net line
                                        // value.
                                        builder7.AddAttribute(216, "Template", (RenderFragment<object>)(context => builder8 =>
                                        {
                                            PosQuotationDetailView detail = context as PosQuotationDetailView ?? new PosQuotationDetailView();
                                            builder8.OpenElement(217, "span");
                                            builder8.AddContent(218, detail.DiscountAmount.ToString(decimalPlacesString));
                                            builder8.CloseElement();
                                        }));
                                        builder7.AddAttribute(219, "EditTemplate", (RenderFragment<object>)(context => builder8 =>
                                        {
                                            PosQuotationDetailView NewQuotationDetail = context as PosQuotationDetailView ?? new PosQuotationDetailView();
                                            builder8.OpenComponent<SfNumericTextBox<double>>(220);
                                            builder8.AddAttribute(221, "Format", sfDecimalPlacesString);
                                            builder8.AddAttribute(222, "Decimals", (int?)decimalPlaces);
                                            // A discount larger than the line value is reset to 0
                                            // by ReCalculate rather than applied.
                                            builder8.AddAttribute(223, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, new Func<Task>(async () =>
                                            {
                                                ChangeHasOccured();
                                                await ReCalculate(NewQuotationDetail);
                                            })));
                                            builder8.AddAttribute(224, "Value", NewQuotationDetail.DiscountAmount);
                                            builder8.AddAttribute(225, "ValueChanged", EventCallback.Factory.Create<double>(this, value => NewQuotationDetail.DiscountAmount = value));
                                            builder8.AddAttribute(226, "ValueExpression", (Expression<Func<double>>)(() => NewQuotationDetail.DiscountAmount));
                                            builder8.CloseComponent();
                                        }));
                                        builder7.CloseComponent();

                                        // Tax is display-only and is recomputed by AutoFill and
                                        // ReCalculate.
                                        builder7.OpenComponent<GridColumn>(228);
                                        builder7.AddAttribute(229, "HeaderText", langDictionary.GetValueOrDefault("Total Tax Amount"));
                                        builder7.AddAttribute(230, "Field", "Tax");
                                        builder7.AddAttribute(231, "AllowEditing", false);
                                        builder7.AddAttribute(232, "AllowAdding", false);
                                        builder7.AddAttribute(233, "Template", (RenderFragment<object>)(context => builder8 =>
                                        {
                                            PosQuotationDetailView detail = context as PosQuotationDetailView ?? new PosQuotationDetailView();
                                            builder8.OpenElement(234, "span");
                                            builder8.AddContent(235, detail.Tax.ToString(decimalPlacesString));
                                            builder8.CloseElement();
                                        }));
                                        builder7.CloseComponent();

                                        // The column is bound to Amount but shows Amount plus Tax:
                                        // a line with Amount 250 and Tax 37.5 shows 287.5.
                                        builder7.OpenComponent<GridColumn>(237);
                                        builder7.AddAttribute(238, "HeaderText", langDictionary.GetValueOrDefault("Total Amount"));
                                        builder7.AddAttribute(239, "Field", "Amount");
                                        builder7.AddAttribute(240, "AllowEditing", false);
                                        builder7.AddAttribute(241, "AllowAdding", false);
                                        builder7.AddAttribute(242, "Template", (RenderFragment<object>)(context => builder8 =>
                                        {
                                            PosQuotationDetailView detail = context as PosQuotationDetailView ?? new PosQuotationDetailView();
                                            builder8.OpenElement(243, "span");
                                            builder8.AddContent(244, (detail.Amount + detail.Tax).ToString(decimalPlacesString));
                                            builder8.CloseElement();
                                        }));
                                        builder7.CloseComponent();

                                        // The command buttons give each row Edit, Delete, Save and
                                        // Cancel, each labelled from the dictionary.
                                        builder7.OpenComponent<GridColumn>(246);
                                        builder7.AddAttribute(247, "Width", "20%");
                                        builder7.AddAttribute(248, "ChildContent", (RenderFragment)(builder8 =>
                                        {
                                            builder8.OpenComponent<GridCommandColumns>(249);
                                            builder8.AddAttribute(250, "ChildContent", (RenderFragment)(builder9 =>
                                            {
                                                builder9.OpenComponent<GridCommandColumn>(251);
                                                builder9.AddAttribute(252, "Type", CommandButtonType.Edit);
                                                builder9.AddAttribute(253, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-edit", CssClass = "e-flat", Content = langDictionary.GetValueOrDefault("Edit") });
                                                builder9.CloseComponent();
                                                builder9.OpenComponent<GridCommandColumn>(255);
                                                builder9.AddAttribute(256, "Type", CommandButtonType.Delete);
                                                builder9.AddAttribute(257, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-delete", CssClass = "e-flat", Content = langDictionary.GetValueOrDefault("Delete") });
                                                builder9.CloseComponent();
                                                builder9.OpenComponent<GridCommandColumn>(259);
                                                builder9.AddAttribute(260, "Type", CommandButtonType.Save);
                                                builder9.AddAttribute(261, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-save", CssClass = "e-flat", Content = langDictionary.GetValueOrDefault("Save") });
                                                builder9.CloseComponent();
                                                builder9.OpenComponent<GridCommandColumn>(263);
                                                builder9.AddAttribute(264, "Type", CommandButtonType.Cancel);
                                                builder9.AddAttribute(265, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-cancel-icon", CssClass = "e-flat", Content = langDictionary.GetValueOrDefault("Cancel") });
                                                builder9.CloseComponent();
                                            }));
                                            builder8.CloseComponent();
                                        }));
                                        builder7.CloseComponent();
                                    }));
                                    builder6.CloseComponent();
                                }));
                                // Runs after each render of the grid and stores its instance in
                                // Grid, which AutoFill, ReCalculate and HandleCommands use.
                                builder5.AddComponentReferenceCapture(266, value => Grid = (SfGrid<PosQuotationDetailView>)value);
                                builder5.CloseComponent();
                            }));
                            builder4.CloseComponent();
                        }));
                        builder3.CloseComponent();
                        builder3.CloseElement();
                    }
                    builder3.CloseElement();
                }));
                builder2.CloseComponent();

                // The confirmation dialog's action runs ConfirmSave, and IsVisibleChanged writes
                // the dialog's own closing back into the flag.
                builder2.OpenComponent<PosDialogBox>(267);
                builder2.AddAttribute(268, "IconClass", "fa-solid fa-save");
                builder2.AddAttribute(269, "HeaderText", langDictionary.GetValueOrDefault("Confirmation"));
                builder2.AddAttribute(270, "OnClickAction", EventCallback.Factory.Create(this, ConfirmSave));
                builder2.AddAttribute(271, "IconColor", "green");
                builder2.AddAttribute(272, "IsVisible", ShowConfirmationDialogBox);
                builder2.AddAttribute(273, "IsVisibleChanged", EventCallback.Factory.Create<bool>(this, value => ShowConfirmationDialogBox = value));
                builder2.CloseComponent();

                // The discard dialog's action runs ConfirmDiscard and is bound to its flag in the
                // same way.
                builder2.OpenComponent<PosDialogBox>(274);
                builder2.AddAttribute(275, "IconClass", "fa-solid fa-times-circle");
                builder2.AddAttribute(276, "HeaderText", langDictionary.GetValueOrDefault("Discard Confirmation"));
                builder2.AddAttribute(277, "OnClickAction", EventCallback.Factory.Create(this, ConfirmDiscard));
                builder2.AddAttribute(278, "IconColor", "#e3242b");
                builder2.AddAttribute(279, "IsVisible", ShowDiscardDialogBox);
                builder2.AddAttribute(280, "IsVisibleChanged", EventCallback.Factory.Create<bool>(this, value => ShowDiscardDialogBox = value));
                builder2.CloseComponent();

                // The spinner shows the same loading text both while a save is posted and while
                // the document is fetched.
                builder2.OpenComponent<PosSpinnerDialogBox>(281);
                builder2.AddAttribute(282, "Message", langDictionary.GetValueOrDefault("Loading Quotation"));
                builder2.AddAttribute(283, "IsVisible", ShowSpinnerDialogBox);
                builder2.AddAttribute(284, "IsVisibleChanged", EventCallback.Factory.Create<bool>(this, value => ShowSpinnerDialogBox = value));
                builder2.CloseComponent();

                // The print dialog shows whatever Base64 holds and can be closed by the user,
                // which writes false back to ShowPDFDialog.
                builder2.OpenComponent<SfDialog>(285);
                builder2.AddAttribute(286, "ID", "PrintBox");
                builder2.AddAttribute(287, "ShowCloseIcon", true);
                builder2.AddAttribute(288, "Visible", ShowPDFDialog);
                builder2.AddAttribute(289, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => ShowPDFDialog = value));
                builder2.AddAttribute(290, "ChildContent", (RenderFragment)(builder3 =>
                {
                    builder3.OpenComponent<DialogTemplates>(291);
                    builder3.AddAttribute(292, "Header", (RenderFragment)(builder4 =>
                    {
                        builder4.AddContent(293, langDictionary.GetValueOrDefault("Print Quotation"));
                    }));
                    builder3.AddAttribute(294, "Content", (RenderFragment)(builder4 =>
                    {
                        // ViewPdfBase64 gets the current Base64 value on each render, so a new
                        // print replaces the document shown.
                        builder4.OpenComponent<ViewPdfBase64>(295);
                        builder4.AddAttribute(296, "Base64", Base64);
                        builder4.CloseComponent();
                    }));
                    builder3.CloseComponent();
                }));
                builder2.CloseComponent();

                // Visible stays fixed at false in the markup; the dialog opens and closes only
                // through ShowAsync and HideAsync on the captured reference.
                builder2.OpenComponent<SfDialog>(297);
                builder2.AddAttribute(298, "Visible", false);
                builder2.AddAttribute(299, "IsModal", true);
                builder2.AddAttribute(300, "Width", "700");
                builder2.AddAttribute(301, "ShowCloseIcon", true);
                builder2.AddAttribute(302, "ChildContent", (RenderFragment)(builder3 =>
                {
                    builder3.OpenComponent<DialogTemplates>(303);
                    builder3.AddAttribute(304, "Header", (RenderFragment)(builder4 =>
                    {
                        builder4.OpenElement(305, "h3");
                        builder4.AddContent(306, langDictionary.GetValueOrDefault("Search products"));
                        builder4.CloseElement();
                    }));
                    builder3.AddAttribute(307, "Content", (RenderFragment)(builder4 =>
                    {
                        // The search grid pages and filters against the same endpoint the combo
                        // box uses.
                        builder4.OpenComponent<SfGrid<ProductComboBox.ProductComboBoxList>>(308);
                        builder4.AddAttribute(309, "AllowPaging", true);
                        builder4.AddAttribute(310, "AllowFiltering", true);
                        builder4.AddAttribute(311, "Query", ProductSeacrhGridQuery);
                        builder4.AddAttribute(312, "ChildContent", (RenderFragment)(builder5 =>
                        {
                            // WebApiAdaptor sends the grid's paging and filter requests to the URL
                            // and reads the results from the response.
                            builder5.OpenComponent<Syncfusion.Blazor.Data.SfDataManager>(313);
                            builder5.AddAttribute(314, "Adaptor", Syncfusion.Blazor.Adaptors.WebApiAdaptor);
                            builder5.AddAttribute(315, "Url", "api/PosProducts/ProductSearchComboBox");
                            builder5.CloseComponent();

                            // Shows 10 rows per page by default with five page links, and lets the
                            // user switch to 5, 20 or 50 rows.
                            builder5.OpenComponent<GridPageSettings>(317);
                            builder5.AddAttribute(318, "PageCount", 5);
                            builder5.AddAttribute(319, "PageSize", 10);
                            builder5.AddAttribute(320, "PageSizes", new string[] { "5", "10", "20", "50" });
                            builder5.CloseComponent();

                            // A double-click on a search row is the only way to pick a product
                            // here, and it goes to OnRecordClicked.
                            builder5.OpenComponent<GridEvents<ProductComboBox.ProductComboBoxList>>(322);
                            builder5.AddAttribute(323, "OnRecordDoubleClick", EventCallback.Factory.Create<RecordDoubleClickEventArgs<ProductComboBox.ProductComboBoxList>>(this, OnRecordClicked));
                            builder5.CloseComponent();

                            builder5.OpenComponent<GridColumns>(325);
                            builder5.AddAttribute(326, "ChildContent", (RenderFragment)(builder6 =>
                            {
                                // The Sku column holds the value that OnRecordClicked passes on as
                                // the product code.
                                builder6.OpenComponent<GridColumn>(327);
                                builder6.AddAttribute(328, "Field", "Sku");
                                builder6.AddAttribute(329, "HeaderText", langDictionary.GetValueOrDefault("Product Code"));
                                builder6.CloseComponent();
                                builder6.OpenComponent<GridColumn>(331);
                                builder6.AddAttribute(332, "Field", "ProductName");
                                builder6.AddAttribute(333, "HeaderText", langDictionary.GetValueOrDefault("Product Name"));
                                builder6.CloseComponent();
                                builder6.OpenComponent<GridColumn>(335);
                                builder6.AddAttribute(336, "Field", "CategoryName");
                                builder6.AddAttribute(337, "HeaderText", langDictionary.GetValueOrDefault("Category"));
                                builder6.CloseComponent();
                            }));
                            builder5.CloseComponent();
                        }));
                        builder4.CloseComponent();
                    }));
                    builder3.CloseComponent();
                }));
                // Stores the dialog instance in ProductSearchDialog, which OpenSearchDialog and
                // OnRecordClicked need.
                builder2.AddComponentReferenceCapture(338, value => ProductSearchDialog = (SfDialog)value);
                builder2.CloseComponent();
            }));
            builder.CloseComponent();
            // The style block sits outside Perm, so it is emitted even before start-up completes
            // or when the user lacks every right; it also restyles Syncfusion card headers and
            // toolbar buttons.
            builder.AddMarkupContent(340, "<style>\n    .header {\n        border-bottom: 1px solid #f96b0152 !important;\n        background-color: #f5f6fa !important;\n    }\n\n    .title {\n        font-weight: bold;\n        color: #606060;\n    }\n\n    .e-headertext {\n        font-size: 1.8rem !important;\n        line-height: 1.5;\n        font-weight: 500;\n        color: #3e3221;\n    }\n\n    .tech-settings .e-card-content {\n        display: flex;\n        flex-direction: column;\n        gap: 0.4rem;\n    }\n\n    .tech-settings .row-highlight {\n        padding: 10px;\n    }\n\n        .tech-settings .row-highlight:hover {\n            background: #dbf0ff;\n        }\n\n    .field-border {\n        border-bottom: 1px solid #e0e0e0;\n    }\n\n    .e-card-header {\n        background: linear-gradient(to bottom right, #e63611, #fa6e00);\n    }\n\n    .e-card-header-title {\n        color: white !important;\n        font-weight: bold !important;\n        font-size: calc(0.1rem + 0.8vw) !important;\n        margin-bottom: 12px;\n    }\n\n    button.e-control.e-btn.e-lib.e-tbar-btn.e-tbtn-txt {\n        background: grey;\n    }\n\n    span.e-tbar-btn-text {\n        color: white !important;\n    }\n\n   \n</style>");
        }
    }
}
