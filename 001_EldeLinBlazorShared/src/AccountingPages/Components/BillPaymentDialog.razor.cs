/*
 * Renders a modal payment dialog for a bill or voucher header and passes the filled-in
 * PaymentRequestDto to the parent through OnPayment. Opening it through the Visible setter
 * prefills the amount from what is still due. That amount comes from the header totals, or, when
 * the voucher involves other partners or currencies, from the matching trade or advances detail
 * line of the chosen partner. Submitting the form runs CheckWithPaymentTerms, which validates the
 * input and compares the paid share with the current payment term. It then either pays at once or
 * opens a second confirmation dialog whose Ok button calls Pay.
 */
using System.Linq.Expressions;
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.helper;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.AccountingPages.Components
{
    /// <summary>
    /// Built as a plain ComponentBase with a hand-written render tree. Blazor uses the sequence
    /// numbers passed to the builder to match nodes between renders, so they should stay constant
    /// literals when the markup changes.
    /// </summary>
    public class BillPaymentDialog : ComponentBase
    {
        /// <summary>
        /// Added as a valueless attribute to every plain HTML element rendered here, so that style
        /// rules keyed on this attribute reach them; child components do not receive it.
        /// </summary>
        private const string ScopeAttribute = "b-1ckggviuto";

        [Inject]
        public IDictionaryService dictionaryService { get; set; }

        [Inject]
        public SharedAuthService authService { get; set; }

        [Inject]
        public IToastService toastService { get; set; }
        /// <summary>
        /// Source of every amount used here: detail lines, totals, amount already paid, rate,
        /// decimal places and payment terms.
        /// </summary>
        [Parameter]
        public BillHeader voucherHeader { get; set; } = new BillHeader();
        [Parameter]
        public bool Visible
        {
            get { return _visible; }
            // Runs both when the parent binds a new value and when the dialog's close icon or
            // Pay/CancelPayment close it, so every change is reported back through VisibleChanged.
            set
            {
                // Blazor reassigns parameters on every parent render, so without this guard the
                // prefill would rerun and overwrite what the user typed, and VisibleChanged would
                // echo back to the parent endlessly.
                if (value == _visible) return;
                _visible = value;

                // The prefill runs only on opening, and before the parent is notified, so the
                // first render of the open dialog already shows the due amount.
                if (value) HandlePayClicked();

                VisibleChanged.InvokeAsync(value);
            }
        }

        [Parameter]
        public EventCallback<bool> VisibleChanged { get; set; }

        private bool _visible { get; set; }

        /// <summary>
        /// Keyed by English text. GetValueOrDefault gives null for a missing key, while the indexer
        /// used for "Payment" and "Confirmation" needs those keys to be present.
        /// </summary>
        Dictionary<string, string> langDictionary { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Kept between openings; only CancelPayment replaces it, so the account, date and external
        /// code from an earlier successful payment stay filled in.
        /// </summary>
        public PaymentRequestDto PaymentRequestDto { get; set; } = new PaymentRequestDto();
        /// <summary>
        /// Bound to the second dialog; set only by CheckWithPaymentTerms when the payment reaches
        /// the current term's percentage.
        /// </summary>
        public bool ShowPaymentConfirmationMessage { get; set; }
        public string PaymentConfirmationMessage { get; set; } = string.Empty;

        /// <summary>
        /// When false, CheckWithPaymentTerms skips the term check and pays as soon as the amount
        /// and account are valid.
        /// </summary>
        [Parameter]
        public bool CheckpaymentTerms { get; set; }

        /// <summary>
        /// Awaited by Pay; the dialog closes only when this callback completes without throwing.
        /// </summary>
        [Parameter]
        public EventCallback<PaymentRequestDto> OnPayment { get; set; }

        /// <summary>
        /// Takes precedence over the dictionary fetched from the service in OnInitializedAsync.
        /// </summary>
        [Parameter]
        public Dictionary<string, string> LangDictionary { get; set; }

        /// <summary>
        /// Set by SetPaymentDetail only in the multi-partner case; otherwise it stays the blank
        /// default and amounts come from the header.
        /// </summary>
        public VoucherDetail PaymentDetail { get; set; } = new VoucherDetail();
        /// <summary>
        /// Supplies the main currency id and name; it is an empty object until OnInitializedAsync
        /// finishes loading it.
        /// </summary>
        public CompaniesView company { get; set; } = new CompaniesView();

        /// <summary>
        /// Holds the "name-currency" label, which is also the combo's value field, not the partner
        /// id.
        /// </summary>
        public string SelectedPartner { get; set; }
        /// <summary>
        /// Also used as the dictionary key for the submit button's caption.
        /// </summary>
        public string PaymentButtonText => voucherHeader.DocumentTypeId == (int)DocumentTypeEnum.PaymentVoucher || voucherHeader.DocumentTypeId == (int)DocumentTypeEnum.CashPayment ? "Pay" : "Receive Payment";

        /// <summary>
        /// Rebuilt on every access. Only trade or advances lines with a positive open balance and a
        /// partner are kept. Lines are deduplicated by the label, so two open lines for Partner A
        /// in USD give one entry "Partner A-USD", and the first one wins.
        /// </summary>
        public List<PartnerDuePayment> Partners => voucherHeader.VoucherDetails.Where(v => v.AccountTypeId == (byte)AccountType.Trade || v.AccountTypeId == (byte)AccountType.Advances)
                                                                               .Where(v => v.Amount - v.AmountPaid > 0 && v.PartnerId.HasValue)
                                                                               .Select(v => new PartnerDuePayment
                                                                               {
                                                                                   Id = v.PartnerId.Value,
                                                                                   CurrencyId = v.CurrencyId,
                                                                                   PartnerName = v.PartnerName + "-" + v.CurrencyName
                                                                               })
                                                                               .DistinctBy(v => v.PartnerName)
                                                                               .ToList();
        /// <summary>
        /// True as soon as any line of any account type has a partner other than the header's or a
        /// currency other than the header's. It chooses between the per-detail and the header-total
        /// calculations throughout.
        /// </summary>
        public bool HasMultiplePartners => voucherHeader.VoucherDetails.Any(v => (v.PartnerId.HasValue && v.PartnerId != voucherHeader.PartnerId) || v.CurrencyId != voucherHeader.CurrencyId);

        /// <summary>
        /// Controls only whether the partner combo is shown; with one due partner, HandlePayClicked
        /// still picks it without offering a choice.
        /// </summary>
        public bool HasMultipleDuePartners => Partners.Count > 1;

        protected override async Task OnInitializedAsync()
        {
            langDictionary = LangDictionary ?? await dictionaryService.GetDictionary(222);

            // Needed before any currency comparison or main-currency label can give a meaningful
            // result.
            company = await authService.GetActiveUserCompany();
        }

        /// <summary>
        /// Used in the multi-partner case, where the payment is in the selected detail line's
        /// currency.
        /// </summary>
        public bool PaymentDetailIsFxCurr() => PaymentDetail.CurrencyId != company.MainCurrencyId;

        /// <summary>
        /// Used in the single-partner case, where the payment is in the header's currency.
        /// </summary>
        public bool PartnerUsesFxCurrency() => company.MainCurrencyId != voucherHeader.CurrencyId;

        /// <summary>
        /// Called from the Visible setter on opening. In the multi-partner case it preselects the
        /// first due partner, so the amount and currency are known before the user touches the
        /// combo.
        /// </summary>
        public void HandlePayClicked()
        {
            if(HasMultiplePartners)
            {
                PartnerDuePayment Partner = Partners.First();
                SelectedPartner = Partner.PartnerName;
                PaymentRequestDto.PartnerId = Partner.Id;
                PaymentRequestDto.CurrencyId = Partner.CurrencyId;
                SetPaymentDetail(Partner.Id, Partner.CurrencyId);
            }
            SetMaxAmount();
        }

        /// <summary>
        /// Raised by the partner combo's OnValueSelect. SelectedPartner has already been written by
        /// the combo's ValueChanged, so this only updates the request and recomputes the due
        /// amount.
        /// </summary>
        public void PaymentPartnerChosen(PartnerDuePayment partnerDuePayment)
        {
            PaymentRequestDto.PartnerId = partnerDuePayment.Id;
            PaymentRequestDto.CurrencyId = partnerDuePayment.CurrencyId;
            SetPaymentDetail(partnerDuePayment.Id, partnerDuePayment.CurrencyId);
            SetMaxAmount();
        }

        public void SetPaymentDetail(int PartnerId, byte CurrencyId)
        {
            // Payment vouchers and cash payments look for the credit-side line; every other
            // document type looks for the debit side.
            bool TradeAccountIsDebit = voucherHeader.DocumentTypeId == (int)DocumentTypeEnum.PaymentVoucher || voucherHeader.DocumentTypeId == (int)DocumentTypeEnum.CashPayment ? false : true;
            // The combinations are: payment voucher gives advances and credit, cash payment gives
            // trade and credit, purchase invoice gives advances and debit, and any other type
            // gives trade and debit.
            byte TradeAccountType = voucherHeader.DocumentTypeId == (int)DocumentTypeEnum.PaymentVoucher || voucherHeader.DocumentTypeId == (int)DocumentTypeEnum.PurchaseInvoice ? (byte)AccountType.Advances : (byte)AccountType.Trade;
            // Takes the first line matching side, account type, partner and currency. The blank
            // fallback keeps later reads of PaymentDetail from hitting a null reference.
            PaymentDetail = voucherHeader.VoucherDetails.Where(v => v.AccountTypeId == TradeAccountType && v.IsDebit == TradeAccountIsDebit)
                                                                    .Where(v => v.PartnerId == PartnerId)
                                                                    .Where(v => v.CurrencyId == CurrencyId)
                                                                    .FirstOrDefault() ?? new VoucherDetail();
        }

        public void SetMaxAmount()
        {
            // Divisor used when the detail is already in the main currency, so the open balance
            // passes through unchanged.
            int Rate = 1;
            if (HasMultiplePartners)
            {
                // The open balance is treated as main-currency money and turned into the line's
                // currency. For example, amount 1000, paid 200 and foreign rate 2 give Amount 400,
                // and AmountInMainCurr 800 on the next line.
                PaymentRequestDto.Amount = (double)(PaymentDetail.Amount - PaymentDetail.AmountPaid) / (PaymentDetailIsFxCurr() ? (double)PaymentDetail.Rate : Convert.ToDouble(Rate));
                PaymentRequestDto.AmountInMainCurr = PaymentRequestDto.Amount * (double)PaymentDetail.Rate;
            }
            else
            {
                // For example, total 1200 and 200 already paid give 1000 in the main currency;
                // with a foreign rate of 4 the payment amount becomes 250.
                PaymentRequestDto.AmountInMainCurr = (double)voucherHeader.Total - (voucherHeader.AmountPaid ?? 0);
                PaymentRequestDto.Amount = PaymentRequestDto.AmountInMainCurr / (double)(PartnerUsesFxCurrency() ? voucherHeader.Rate : 1);
                // Only this branch rounds, using the voucher's decimal places; the multi-partner
                // amount is left unrounded.
                PaymentRequestDto.Amount = Math.Round(PaymentRequestDto.Amount, voucherHeader.DecimalPlaces);
            }
        }

        /// <summary>
        /// Wired to the amount box's OnChange. The box's ValueChanged has already stored the typed
        /// value, so this only caps it and refreshes the main-currency amount.
        /// </summary>
        public void PaymentAmountChanged(Microsoft.AspNetCore.Components.ChangeEventArgs args)
        {
            //get maximum amount payable
            double MaxAmountPayable = HasMultiplePartners ? (double)((PaymentDetail.Amount - PaymentDetail.AmountPaid) / PaymentDetail.Rate.Value) :
                (double)(voucherHeader.Total - (decimal)(voucherHeader.AmountPaid ?? 0)) / (double)(PartnerUsesFxCurrency() ? voucherHeader.Rate : 1);
            // Caps only from above; the box's Min of 0 keeps the value from going below zero. For
            // example, typing 300 with 250 payable stores 250.
            if (PaymentRequestDto.Amount > MaxAmountPayable) PaymentRequestDto.Amount = MaxAmountPayable;
            // for display purposes, it is converted using the rate to main currency, so it's always the main currency
            PaymentRequestDto.AmountInMainCurr = PaymentRequestDto.Amount * (double)(HasMultiplePartners ? PaymentDetail.Rate : voucherHeader.Rate);
        }

        /// <summary>
        /// Receives the account picked in SearchPaymentAccounts; the account id itself arrives
        /// separately through AccountIdValueChanged.
        /// </summary>
        public void PaymentAccountChosen(BankAndCash account)
        {
            PaymentRequestDto.AccountTypeId = account?.AccountTypeId;
            // With no account chosen, the request is still marked as a bank payment.
            PaymentRequestDto.IsBank = account?.IsBank ?? true;
            // Bank accounts get 1, the value of the Cheque radio button, so Cheque starts
            // selected. Any other account type clears the type, and BuildPaymentForm then hides
            // the payment type field.
            PaymentRequestDto.PaymentTypeId = PaymentRequestDto.AccountTypeId == (int)AccountType.Bank ? 1 : null;
        }

        /// <summary>
        /// Reached either directly from CheckWithPaymentTerms or from the Ok button of the
        /// confirmation dialog.
        /// </summary>
        public async Task Pay()
        {
            // If OnPayment throws, the error is shown and the dialog and confirmation stay
            // open for another try.
            try
            {
                // Links the request to the voucher being paid, whatever partner was chosen.
                PaymentRequestDto.VoucherHeaderId = voucherHeader.Id;

                await OnPayment.InvokeAsync(PaymentRequestDto);

                // The due amount held by this dialog is reduced once the callback succeeds, so the
                // maximum offered on the next opening already excludes this payment.
                PaymentDetail.AmountPaid += (decimal)PaymentRequestDto.Amount * PaymentDetail.Rate ?? 1;

                // Goes through the setter, so the parent is told through VisibleChanged that the
                // dialog closed.
                Visible = false;
                // Closes the confirmation dialog when the payment was confirmed there.
                ShowPaymentConfirmationMessage = false;
            }
            catch (Exception ex)
            {
                toastService.ShowError(ex.Message);
                return;
            }
        }

        /// <summary>
        /// Bound to the confirmation dialog's Cancel button. It closes both dialogs and discards
        /// everything entered, so the next opening starts from a fresh request that
        /// HandlePayClicked prefills again.
        /// </summary>
        public void CancelPayment()
        {
            ShowPaymentConfirmationMessage = false;
            Visible = false;
            PaymentRequestDto = new PaymentRequestDto();
        }

        /// <summary>
        /// OnValidSubmit handler of the form, so it runs only after the data-annotation rules on
        /// PaymentRequestDto pass.
        /// </summary>
        public async Task CheckWithPaymentTerms()
        {
            // Catches a zero amount, which can happen when nothing remains due or the user clears
            // the field.
            if (PaymentRequestDto.Amount <= 0)
            {
                toastService.ShowWarning(langDictionary.GetValueOrDefault("The amount has to be greater than zero"));
                return;
            }

            if (PaymentRequestDto.PaymentAccountId is null)
            {
                toastService.ShowWarning(langDictionary.GetValueOrDefault("The Payment account has to be selected"));
                return;
            }

            // With term checking off, a valid amount and account are enough to pay at once.
            if (!CheckpaymentTerms)
            {
                await Pay();
                return;
            }

            // Null means the voucher is older than all term periods combined, or that it has no
            // terms; in both cases nothing is checked.
            PaymentTermView PayTerm = FindCurrTerm();
            if (PayTerm == null)
            {
                await Pay();
                return;
            }

            // The total of credit amounts over all detail lines is the base that the percentage is
            // taken against.
            decimal totalCredit = voucherHeader.VoucherDetails.Sum(vd => vd.Credit);
            // Converts this payment to the main currency with the header rate when the header
            // currency is foreign, then adds what was already paid.
            decimal paymentralatedToTerms = ((decimal)PaymentRequestDto.Amount * (PartnerUsesFxCurrency() ? voucherHeader.Rate : 1)) + (decimal)(voucherHeader.AmountPaid ?? 0);

            // For example, total credit 1000, 300 already paid and a new payment of 250 in the
            // main currency give (550 / 1000) × 100 = 55.
            decimal RemainingPayPercentage = (paymentralatedToTerms / totalCredit) * 100;

            // Payments that stay under the term's percentage go through without asking; 55 against
            // a 60% term pays, and 55 against a 50% term asks first.
            if (RemainingPayPercentage < PayTerm.PaymentPercent)
            {
                await Pay();
                return;
            }

            // Nothing is paid here; the confirmation dialog's Ok button calls Pay and its Cancel
            // button discards the payment.
            ShowPaymentConfirmationMessage = true;
            PaymentConfirmationMessage = $"{(langDictionary.GetValueOrDefault("Payment exceeds payment term of"))} {PayTerm.PaymentPercent}% {langDictionary.GetValueOrDefault("in the period of")} {PayTerm.PaymentTermPeriod} {langDictionary.GetValueOrDefault("days")}";
        }

        /// <summary>
        /// Finds the term whose cumulative period still covers the voucher's age. With terms of 30
        /// and 60 days, an age of 45 days passes the first end (30) and falls within the second
        /// (90), so the second term is returned; at 100 days the result is null.
        /// </summary>
        public PaymentTermView FindCurrTerm()
        {
            double DaysGone = (DateTime.Today - voucherHeader.VoucherDate).TotalDays;
            var lastDays = 0;
            foreach (var paymentTerm in voucherHeader.PaymentTerms)
            {
                // The periods are added up, so each term's period starts where the previous one
                // ended.
                lastDays += (int)paymentTerm.PaymentTermPeriod;
                if (DaysGone < lastDays) return paymentTerm;
            }

            return null;
        }

        /// <summary>
        /// Renders two sibling dialogs: the payment form bound to Visible, and the confirmation
        /// bound to ShowPaymentConfirmationMessage. They can be open at the same time.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfDialog>(0);
            builder.AddAttribute(1, "Width", "400px");
            builder.AddAttribute(2, "AllowDragging", true);
            builder.AddAttribute(3, "IsModal", true);
            builder.AddAttribute(4, "ShowCloseIcon", true);
            builder.AddAttribute(5, "Visible", Visible);
            // Closing with the icon routes through the Visible setter, so the parent is notified
            // as well.
            builder.AddAttribute(6, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => { Visible = value; }));
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogTemplates>(8);
                // The indexer throws KeyNotFoundException if "Payment" is missing from the
                // dictionary.
                dialogBuilder.AddAttribute(9, "Header", (RenderFragment)(headerBuilder => headerBuilder.AddContent(10, langDictionary["Payment"])));
                dialogBuilder.AddAttribute(11, "Content", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.OpenComponent<EditForm>(12);
                    contentBuilder.AddAttribute(13, "Model", PaymentRequestDto);
                    // Validation runs first; the payment-term check and the payment follow only
                    // for a valid model.
                    contentBuilder.AddAttribute(14, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, CheckWithPaymentTerms));
                    // The edit context is not used; the fields read and write PaymentRequestDto
                    // directly.
                    contentBuilder.AddAttribute(15, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder => BuildPaymentForm(formBuilder)));
                    contentBuilder.CloseComponent();
                }));
                dialogBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            // The sequence numbers restart at 99 so this block does not reuse the numbers of the
            // first dialog.
            builder.OpenComponent<SfDialog>(99);
            builder.AddAttribute(100, "Width", "300px");
            builder.AddAttribute(101, "AllowDragging", true);
            builder.AddAttribute(102, "IsModal", true);
            builder.AddAttribute(103, "ShowCloseIcon", true);
            builder.AddAttribute(104, "Visible", ShowPaymentConfirmationMessage);
            builder.AddAttribute(105, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => { ShowPaymentConfirmationMessage = value; }));
            builder.AddAttribute(106, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogTemplates>(107);
                dialogBuilder.AddAttribute(108, "Header", (RenderFragment)(headerBuilder => headerBuilder.AddContent(109, langDictionary["Confirmation"])));
                dialogBuilder.AddAttribute(110, "Content", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.OpenElement(111, "div");
                    contentBuilder.AddAttribute(112, "class", "d-flex flex-column gap-5");
                    contentBuilder.AddAttribute(113, ScopeAttribute);
                    contentBuilder.OpenElement(114, "div");
                    contentBuilder.AddAttribute(115, ScopeAttribute);
                    contentBuilder.AddContent(116, PaymentConfirmationMessage);
                    contentBuilder.CloseElement();
                    contentBuilder.OpenElement(118, "div");
                    contentBuilder.AddAttribute(119, "class", "d-flex justify-content-end gap-2");
                    contentBuilder.AddAttribute(120, ScopeAttribute);
                    contentBuilder.OpenComponent<MdButton>(121);
                    contentBuilder.AddAttribute(122, "IconClass", "fa-solid fa-check");
                    // Ok pays without rechecking the amount, account or terms, because they were
                    // already checked before this dialog opened.
                    contentBuilder.AddAttribute(123, "OnClick", EventCallback.Factory.Create(this, Pay));
                    contentBuilder.AddAttribute(124, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(125, langDictionary.GetValueOrDefault("Ok"))));
                    contentBuilder.CloseComponent();
                    contentBuilder.OpenComponent<MdButton>(127);
                    contentBuilder.AddAttribute(128, "IconClass", "fa-solid fa-times");
                    contentBuilder.AddAttribute(129, "OnClick", EventCallback.Factory.Create(this, CancelPayment));
                    contentBuilder.AddAttribute(130, "IsWhite", true);
                    contentBuilder.AddAttribute(131, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(132, langDictionary.GetValueOrDefault("Cancel"))));
                    contentBuilder.CloseComponent();
                    contentBuilder.CloseElement();
                    contentBuilder.CloseElement();
                }));
                dialogBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds the form fields in a fixed order; the partner and payment type fields are added
        /// only under their conditions.
        /// </summary>
        private void BuildPaymentForm(RenderTreeBuilder builder)
        {
            // Enables validation of the data-annotation attributes on PaymentRequestDto, which
            // both ValidationFor expressions report against.
            builder.OpenComponent<DataAnnotationsValidator>(16);
            builder.CloseComponent();
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "payment");
            builder.AddAttribute(20, ScopeAttribute);

            // The combo appears only when more than one partner still has something due; otherwise
            // HandlePayClicked has already fixed the partner.
            if (HasMultipleDuePartners)
            {
                builder.OpenComponent<StyledInput>(21);
                builder.AddAttribute(22, "Label", langDictionary.GetValueOrDefault("Partner"));
                builder.AddAttribute(23, "Template", (RenderFragment)(templateBuilder =>
                {
                    templateBuilder.OpenComponent<SfComboBox<string, PartnerDuePayment>>(24);
                    templateBuilder.AddAttribute(25, "DataSource", Partners);
                    templateBuilder.AddAttribute(26, "ShowClearButton", false);
                    templateBuilder.AddAttribute(27, "Value", SelectedPartner);
                    // Stores only the label; the partner id and currency are set through
                    // OnValueSelect below.
                    templateBuilder.AddAttribute(28, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { SelectedPartner = value; }));
                    templateBuilder.AddAttribute(29, "ValueExpression", (Expression<Func<string>>)(() => SelectedPartner));
                    templateBuilder.AddAttribute(30, "ChildContent", (RenderFragment)(comboBuilder =>
                    {
                        comboBuilder.OpenComponent<ComboBoxFieldSettings>(31);
                        comboBuilder.AddAttribute(32, "Text", "PartnerName");
                        comboBuilder.AddAttribute(33, "Value", "PartnerName");
                        comboBuilder.CloseComponent();
                        comboBuilder.OpenComponent<ComboBoxEvents<string, PartnerDuePayment>>(35);
                        comboBuilder.AddAttribute(36, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<PartnerDuePayment>>(this, args => { PaymentPartnerChosen(args.ItemData); }));
                        comboBuilder.CloseComponent();
                    }));
                    templateBuilder.CloseComponent();
                }));
                builder.CloseComponent();
            }

            builder.OpenComponent<StyledInput>(37);
            builder.AddAttribute(38, "Label", langDictionary.GetValueOrDefault("Payment Account"));
            builder.AddAttribute(39, "ValidationFor", (Expression<Func<object>>)(() => PaymentRequestDto.PaymentAccountId));
            builder.AddAttribute(40, "Template", (RenderFragment)(templateBuilder =>
            {
                templateBuilder.OpenComponent<SearchPaymentAccounts>(41);
                // Accounts offered are filtered by the header currency, even when the selected
                // detail line has a different one.
                templateBuilder.AddAttribute(42, "CurrencyId", voucherHeader.CurrencyId);
                templateBuilder.AddAttribute(43, "AccountChosen", EventCallback.Factory.Create<BankAndCash>(this, PaymentAccountChosen));
                templateBuilder.AddAttribute(44, "AccountIdValue", PaymentRequestDto.PaymentAccountId);
                templateBuilder.AddAttribute(45, "AccountIdValueChanged", EventCallback.Factory.Create<short?>(this, value => { PaymentRequestDto.PaymentAccountId = value; }));
                templateBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            // Shown only after a bank account is chosen, because PaymentAccountChosen sets
            // AccountTypeId.
            if (PaymentRequestDto.AccountTypeId == (int)AccountType.Bank)
            {
                builder.OpenComponent<StyledInput>(46);
                builder.AddAttribute(47, "Label", langDictionary.GetValueOrDefault("Payment Type"));
                builder.AddAttribute(48, "Template", (RenderFragment)(templateBuilder =>
                {
                    templateBuilder.OpenElement(49, "div");
                    templateBuilder.AddAttribute(50, "class", "d-flex gap-3 mt-1");
                    templateBuilder.AddAttribute(51, ScopeAttribute);
                    templateBuilder.OpenComponent<SfRadioButton<byte?>>(52);
                    templateBuilder.AddAttribute(53, "Label", langDictionary.GetValueOrDefault("Cheque"));
                    templateBuilder.AddAttribute(54, "Name", "payment");
                    // The radio values "1" and "2" are the payment type ids written to
                    // PaymentTypeId; 1 is also the default that PaymentAccountChosen sets.
                    templateBuilder.AddAttribute(55, "Value", "1");
                    templateBuilder.AddAttribute(56, "Checked", PaymentRequestDto.PaymentTypeId);
                    templateBuilder.AddAttribute(57, "CheckedChanged", EventCallback.Factory.Create<byte?>(this, value => { PaymentRequestDto.PaymentTypeId = value; }));
                    templateBuilder.CloseComponent();
                    templateBuilder.OpenComponent<SfRadioButton<byte?>>(58);
                    templateBuilder.AddAttribute(59, "Label", langDictionary.GetValueOrDefault("Transfer"));
                    templateBuilder.AddAttribute(60, "Name", "payment");
                    templateBuilder.AddAttribute(61, "Value", "2");
                    templateBuilder.AddAttribute(62, "Checked", PaymentRequestDto.PaymentTypeId);
                    templateBuilder.AddAttribute(63, "CheckedChanged", EventCallback.Factory.Create<byte?>(this, value => { PaymentRequestDto.PaymentTypeId = value; }));
                    templateBuilder.CloseComponent();
                    templateBuilder.CloseElement();
                }));
                builder.CloseComponent();
            }

            builder.OpenComponent<StyledInput>(63);
            builder.AddAttribute(64, "Label", langDictionary.GetValueOrDefault("Date"));
            builder.AddAttribute(65, "Template", (RenderFragment)(templateBuilder =>
            {
                templateBuilder.OpenComponent<MdDatePicker>(66);
                templateBuilder.AddAttribute(67, "Value", PaymentRequestDto.Date);
                templateBuilder.AddAttribute(68, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => { PaymentRequestDto.Date = value; }));
                templateBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<StyledInput>(70);
            builder.AddAttribute(71, "Label", langDictionary.GetValueOrDefault("External Code"));
            builder.AddAttribute(72, "Value", PaymentRequestDto.ExternalCode);
            builder.AddAttribute(73, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { PaymentRequestDto.ExternalCode = value; }));
            builder.CloseComponent();

            // The amount is entered in the selected line's currency when several partners or
            // currencies are involved, otherwise in the header's currency.
            string paymentCurrencyName = HasMultiplePartners ? PaymentDetail.CurrencyName : voucherHeader.CurrencyName;
            // The format shows three decimals followed by the currency name, so 12.5 with USD
            // displays as "12.500 USD".
            string amountFormat = "0.000 " + paymentCurrencyName;
            string mainAmountFormat = "0.000 " + company.CurrencyName;

            builder.OpenComponent<StyledInput>(74);
            builder.AddAttribute(75, "Label", langDictionary.GetValueOrDefault("Amount in") + " " + paymentCurrencyName);
            builder.AddAttribute(76, "ValidationFor", (Expression<Func<object>>)(() => PaymentRequestDto.Amount));
            builder.AddAttribute(77, "Template", (RenderFragment)(templateBuilder =>
            {
                templateBuilder.OpenComponent<SfNumericTextBox<double>>(78);
                templateBuilder.AddAttribute(79, "Format", amountFormat);
                templateBuilder.AddAttribute(80, "Min", 0d);
                // OnChange fires when the edit is committed, which is when the cap in
                // PaymentAmountChanged is applied.
                templateBuilder.AddAttribute(81, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, PaymentAmountChanged));
                templateBuilder.AddAttribute(82, "Value", PaymentRequestDto.Amount);
                templateBuilder.AddAttribute(83, "ValueChanged", EventCallback.Factory.Create<double>(this, value => { PaymentRequestDto.Amount = value; }));
                templateBuilder.AddAttribute(84, "ValueExpression", (Expression<Func<double>>)(() => PaymentRequestDto.Amount));
                templateBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            // The main-currency field appears only when the payment currency differs from the
            // company's main currency.
            if (HasMultiplePartners ? PaymentDetailIsFxCurr() : PartnerUsesFxCurrency())
            {
                builder.OpenComponent<StyledInput>(85);
                builder.AddAttribute(86, "Label", langDictionary.GetValueOrDefault("Amount in") + " " + company.CurrencyName);
                builder.AddAttribute(87, "Template", (RenderFragment)(templateBuilder =>
                {
                    templateBuilder.OpenComponent<SfNumericTextBox<double>>(88);
                    templateBuilder.AddAttribute(89, "Format", mainAmountFormat);
                    templateBuilder.AddAttribute(90, "Min", 0d);
                    templateBuilder.AddAttribute(91, "Value", PaymentRequestDto.AmountInMainCurr);
                    // The user can overwrite this value, but the next change to the payment amount
                    // recomputes it in PaymentAmountChanged.
                    templateBuilder.AddAttribute(92, "ValueChanged", EventCallback.Factory.Create<double>(this, value => { PaymentRequestDto.AmountInMainCurr = value; }));
                    templateBuilder.AddAttribute(93, "ValueExpression", (Expression<Func<double>>)(() => PaymentRequestDto.AmountInMainCurr));
                    templateBuilder.CloseComponent();
                }));
                builder.CloseComponent();
            }

            builder.OpenComponent<MdButton>(94);
            builder.AddAttribute(95, "Type", "submit");
            // A submit button, so clicking it triggers form validation and then
            // CheckWithPaymentTerms.
            builder.AddAttribute(96, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(97, langDictionary.GetValueOrDefault(PaymentButtonText))));
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// One combo entry: the partner id and currency put into the request, plus the label that
        /// serves as both the combo's text and its value.
        /// </summary>
        public class PartnerDuePayment
        {
            public int Id { get; set; }
            public byte CurrencyId { get; set; }
            public string PartnerName { get; set; } = string.Empty;
        }
    }
}
