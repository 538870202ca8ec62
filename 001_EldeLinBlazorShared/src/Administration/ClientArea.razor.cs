/*
 * Shows a signed-in client a summary of their subscription and lets them file a refund or
 * cancellation request. On initialization the page loads a translation dictionary, the tenant's
 * details and the list of termination reasons, then sets IsRender so the page content appears. The
 * render tree is built by hand: a permission wrapper hosts a page template whose corner slots and
 * body come from private render methods, alongside a modal dialog. The request buttons call
 * StartRefundPrcedure, which records the process type and opens the dialog. The dialog's radio
 * buttons and text box write into TenantDetails, and Save submits that object and then reloads it.
 */
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Administration
{
    [Authorize]
    [Layout(typeof(Shared.UserMLayout))]
    [Route("/ClientArea")]
    public class ClientArea : ComponentBase
    {
        #region Injections        

        [Inject]
        public IDictionaryService dictionaryService { get; set; }
        [Inject]
        public ClientAreaService _ClientAreaService { get; set; }
        [Inject]
        public NavigationManager NavManager { get; set; }
        [Inject]
        public Blazored.Toast.Services.IToastService ToastService { get; set; }
        [Inject]
        public helper.LanguageHelper _languageHelper { get; set; }

        #endregion
        /// <summary>
        /// Translations fetched in OnInitializedAsync; empty until then, so every text passes
        /// through TranslateTxt unchanged.
        /// </summary>
        public Dictionary<string, string> langDict { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Falls back to the key itself when no translation exists, so untranslated captions still
        /// show their English text.
        /// </summary>
        public string TranslateTxt(string Txt) => langDict.GetValueOrDefault(Txt, Txt);

        #region Variables
        /// <summary>
        /// Bound to the dialog's Visible attribute; StartRefundPrcedure sets it, while Discard,
        /// Save and the dialog's own close icon clear it.
        /// </summary>
        public bool ShowRefundDialogBox { get; set; } = false;
        /// <summary>
        /// Enables the free-text reason box only while the reason with Id 4 is selected.
        /// </summary>
        public bool EnableReasonBox { get; set; } = false;
        /// <summary>
        /// Carries both the displayed subscription data and the in-progress request (ProcessId,
        /// RefundReasonId, RefundReason) sent by Save.
        /// </summary>
        public TenantMinimalView TenantDetails { get; set; } = new TenantMinimalView();
        public List<TenantTerminationReasonView> TerminationReasons { get; set; } = new List<TenantTerminationReasonView>();
        /// <summary>
        /// Shown at the top of the dialog when non-empty; Save sets it when the free-text reason is
        /// blank.
        /// </summary>
        public string ErrorMessage { get; set; } = string.Empty;

        /// <summary>
        /// Stays false until all three loads in OnInitializedAsync finish, so RenderPage never
        /// reads half-loaded data.
        /// </summary>
        public bool IsRender { get; set; } = false;

        #endregion


        /// <summary>
        /// The loads run one after another; IsRender is set only after the last one completes.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            langDict = await dictionaryService.GetDictionary(int.Parse("3404")).ConfigureAwait(true);
            TenantDetails = await _ClientAreaService.GetTenantDetails().ConfigureAwait(true);
            TerminationReasons = await _ClientAreaService.GetTerminationReasons().ConfigureAwait(true);
            IsRender = true; 
        }

        /// <summary>
        /// Runs when a reason radio button changes. The event value is the reason Id as a string,
        /// so it must parse as an int.
        /// </summary>
        private void ValueChange(Microsoft.AspNetCore.Components.ChangeEventArgs args)
        {

            string value = args.Value.ToString();           
            TenantDetails.RefundReasonId = int.Parse(value);
            // Choosing Id 4 enables the text box. Any other choice disables it and clears any
            // typed text, so a stale custom reason is not sent.
            if (TenantDetails.RefundReasonId == 4)//other option
            {
                EnableReasonBox = true;
            }
            else
            {
                EnableReasonBox = false;
                TenantDetails.RefundReason = string.Empty;
            }
        }
        /// <summary>
        /// Decides whether the request dialog may open. Outside production nothing happens.
        /// ProcessId 1 (refund) is allowed only within 14 days of creation and not on billing cycle
        /// 1. For example, DaysSinceCreation 10 with BillingCycleId 1 shows a notice, while
        /// BillingCycleId 2 opens the dialog. ProcessId 2 (cancellation) always opens it.
        /// </summary>
        public void StartRefundPrcedure(int ProcessId = 1)
        {
            if (!TenantDetails.IsProduction)
                return;


            if (ProcessId == 1) // refund cycle
            {
                if (TenantDetails.DaysSinceCreation <= 14)
                {
                    if (TenantDetails.BillingCycleId == 1)
                    {
                        ToastService.ShowInfo(TranslateTxt("Refunds are Not primitted on Monthly Billing Cycle"));
                    }
                    else
                    {
                        TenantDetails.ProcessId = ProcessId;
                        ShowRefundDialogBox = true;
                    }
                    // Every refund attempt within 14 days ends here, whether the dialog opened or
                    // not.
                    return;
                }
            }
            else if (ProcessId == 2) // subscription cancellation cycle
            {
                TenantDetails.ProcessId = ProcessId;
                ShowRefundDialogBox = true;
                return;
            }

            // Reached by a refund attempt after day 14 and by any ProcessId other than 1 or 2.
            ToastService.ShowInfo(TranslateTxt("You have Passed the 14 Days Limit to Submit a Refund Request"));
            
        }

        /// <summary>
        /// Clears the typed reason and closes the dialog without sending anything; the selected
        /// reason Id is kept.
        /// </summary>
        public void Discard()
        {
            TenantDetails.RefundReason = string.Empty;
            ShowRefundDialogBox = false;
        }

        /// <summary>
        /// Submits the request held in TenantDetails. Any exception is swallowed, so the user gets
        /// no toast, and the finally block still clears the reason and closes the dialog.
        /// </summary>
        public async Task Save()
        {
            try
            {
                if (TenantDetails.RefundReasonId == 4)
                {
                    // Id 4 needs real text. An empty or whitespace-only reason sets ErrorMessage
                    // and returns early, and the finally block then closes the dialog.
                    if (string.IsNullOrEmpty(TenantDetails.RefundReason) || string.IsNullOrWhiteSpace(TenantDetails.RefundReason))
                    {
                        ErrorMessage = TranslateTxt("Please Provide a Valid Reason");
                        return;
                    }
                }

                // For preset reasons, the reason's English TerminationReason text is sent. If no
                // loaded reason matches the Id, RefundReason becomes null.
                TenantDetails.RefundReason = (TenantDetails.RefundReasonId == 4) ? TenantDetails.RefundReason : TerminationReasons.FirstOrDefault(v => v.Id == TenantDetails.RefundReasonId)?.TerminationReason;
                await _ClientAreaService.AddRefundReqquest(TenantDetails);
                ToastService.ShowInfo(TranslateTxt("Refund Request has been Send Successfully"));
                TenantDetails.RefundReason = string.Empty;
                // Reloading replaces TenantDetails, so the new state drives what renders next; for
                // example, IsPendingRequest can hide the request buttons.
                TenantDetails = await _ClientAreaService.GetTenantDetails().ConfigureAwait(true);
                StateHasChanged();

                ShowRefundDialogBox = false;
            }
            catch (Exception)
            {                
                return;
            }
            finally
            {
                TenantDetails.RefundReason = string.Empty;
                ShowRefundDialogBox = false;
            }
        }

        #region Layout

        /// <summary>
        /// The Perm child fragment ignores the permissions dictionary it receives and always
        /// renders RenderPage. The style block is emitted after the wrapper.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Perm>(0);
            builder.AddAttribute(1, "ScreenCode", "ZFDOA");
            builder.AddAttribute(2, "ChildContent", (RenderFragment<Dictionary<string, string>>)(perms => RenderPage));
            builder.CloseComponent();
            builder.AddMarkupContent(3, "<style>\n    #center {\n        width: 400px;\n        margin: auto;\n        text-align: center;\n    }\n\n    .amount-style {\n        font-size: calc(2.3rem + 1vw) !important;\n    }\n</style>");
        }

        /// <summary>
        /// Renders nothing until initialization completes. The dialog sits beside the page template
        /// and is shown or hidden through ShowRefundDialogBox.
        /// </summary>
        private void RenderPage(RenderTreeBuilder builder)
        {
            if (!IsRender)
                return;

            builder.OpenComponent<PageTemplate>(0);
            builder.AddAttribute(1, "BodyPadding", "1rem");
            builder.AddAttribute(2, "TopLeft", (RenderFragment)RenderTopLeft);
            builder.AddAttribute(3, "TopRight", (RenderFragment)RenderTopRight);
            builder.AddAttribute(4, "BottomLeft", (RenderFragment)RenderBottomLeft);
            builder.AddAttribute(5, "BottomRight", (RenderFragment)RenderBottomRight);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)RenderBody);
            builder.CloseComponent();

            builder.OpenComponent<SfDialog>(7);
            builder.AddAttribute(8, "ID", "DenominationBox");
            builder.AddAttribute(9, "ShowCloseIcon", true);
            builder.AddAttribute(10, "Width", "400px");
            builder.AddAttribute(11, "IsModal", true);
            builder.AddAttribute(12, "Visible", ShowRefundDialogBox);
            // Keeps the flag in step when the dialog closes itself, for example through the close
            // icon, so the next render does not reopen it.
            builder.AddAttribute(13, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => ShowRefundDialogBox = value));
            builder.AddAttribute(14, "ChildContent", (RenderFragment)RenderDialogTemplates);
            builder.CloseComponent();
        }

        private void RenderTopLeft(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "h2");
            builder.AddAttribute(1, "class", "fw-bold");
            builder.AddContent(2, TranslateTxt("Client Area"));
            builder.CloseElement();
        }

        private void RenderTopRight(RenderTreeBuilder builder)
        {
            if (!TenantDetails.IsProduction)
                return;

            // A non-positive DaysToExpire means the subscription is in its grace period. For
            // example, DaysToExpire -3 with GracePeriod 7 shows "4 Grace", and DaysToExpire 12
            // shows "12".
            string daysLeft = TenantDetails.DaysToExpire <= 0
                ? $"{TenantDetails.DaysToExpire + TenantDetails.GracePeriod} {TranslateTxt("Grace")}"
                : $"{TenantDetails.DaysToExpire}";

            builder.OpenElement(0, "h2");
            builder.AddAttribute(1, "class", "fw-bold");
            builder.AddContent(2, TranslateTxt("Days To Expire"));
            builder.AddContent(3, ": ");
            builder.AddContent(4, daysLeft);
            builder.AddContent(5, " ");
            builder.AddContent(6, TranslateTxt("Days"));
            builder.CloseElement();
        }

        private void RenderBottomLeft(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "h3");
            builder.AddAttribute(1, "style", "font-weight: normal;");
            builder.AddContent(2, TranslateTxt("This section allows you to conveniently view, upgrade, and manage your subscription"));
            builder.CloseElement();
        }

        /// <summary>
        /// Offers at most one button: a refund request within the first 14 days, a cancellation
        /// request after that, and none while a request is pending. The status line shows in
        /// production either way.
        /// </summary>
        private void RenderBottomRight(RenderTreeBuilder builder)
        {
            if (!TenantDetails.IsProduction)
                return;

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex flex-column gap-2");
            if (!TenantDetails.IsPendingRequest)
            {
                if (TenantDetails.DaysSinceCreation <= 14)
                {
                    // Regions give each branch its own sequence numbering, so the shared button
                    // helper can start at 0 each time.
                    builder.OpenRegion(2);
                    RenderRequestButton(builder, 1, "Refund Request");
                    builder.CloseRegion();
                }
                else
                {
                    builder.OpenRegion(3);
                    RenderRequestButton(builder, 2, "Cancellation Request");
                    builder.CloseRegion();
                }
            }
            builder.OpenElement(4, "h4");
            builder.AddContent(5, TenantDetails.ClientSubscriptionStatus);
            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderRequestButton(RenderTreeBuilder builder, int processId, string caption)
        {
            builder.OpenComponent<MdButton>(0);
            // Captures processId so the button passes it to StartRefundPrcedure: 1 for a refund, 2
            // for a cancellation.
            builder.AddAttribute(1, "OnClick", EventCallback.Factory.Create(this, () => StartRefundPrcedure(processId)));
            builder.AddAttribute(2, "IconClass", "fa-solid fa-undo");
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(content => content.AddContent(0, TranslateTxt(caption))));
            builder.CloseComponent();
        }

        /// <summary>
        /// In production, shows two rows of three cards each; otherwise shows a centered notice
        /// instead.
        /// </summary>
        private void RenderBody(RenderTreeBuilder builder)
        {
            if (TenantDetails.IsProduction)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "style", "overflow: hidden;");

                builder.OpenComponent<DashboardCardBase>(2);
                builder.AddAttribute(3, "CardByRow", 3);
                builder.AddAttribute(4, "Cards", (RenderFragment)RenderPlanCards);
                builder.CloseComponent();

                builder.OpenComponent<DashboardCardBase>(5);
                builder.AddAttribute(6, "CardByRow", 3);
                builder.AddAttribute(7, "Cards", (RenderFragment)RenderUsageCards);
                builder.CloseComponent();

                builder.CloseElement();
                return;
            }

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "id", "center");
            builder.OpenElement(10, "h3");
            builder.AddContent(11, TranslateTxt("ALERT: This Page is Only Available in Production"));
            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderPlanCards(RenderTreeBuilder builder)
        {
            RenderCard(builder, 0, TranslateTxt(TenantDetails.PlanTypeName), TranslateTxt("Plan Name"), "fa-solid fa-shopping-bag", "5rem");
            RenderCard(builder, 1, TenantDetails.BusinessName, TranslateTxt("Business Name"), "fa-solid fa-building", "3rem");
            RenderCard(builder, 2, TranslateTxt(TenantDetails.BillingCycleName), TranslateTxt("Billing Cycle"), "fa-solid fa-spinner", "3rem");
        }

        private void RenderUsageCards(RenderTreeBuilder builder)
        {
            // A negative user limit on plan type 1 shows as unlimited. For example, 5 users of 10
            // shows "5/10".
            string usersUsage = TenantDetails.NumberOfUsers < 0 && TenantDetails.PlanTypeId == 1
                ? TranslateTxt("unlimited")
                : $"{TenantDetails.ExistingUsers}/{TenantDetails.NumberOfUsers}";
            // Machine usage is shown only when the tenant requires POS; otherwise the card reads
            // Not Applicable.
            string machinesUsage = TenantDetails.IsPosRequired
                ? $"{TenantDetails.ExistingMachines}/{TenantDetails.NumberOfDevices}"
                : TranslateTxt("Not Applicable");

            RenderCard(builder, 0, TenantDetails.CreatedDate.ToString("MMMM dd, yyyy"), TranslateTxt("Joining Date"), "fa-solid fa-calendar", "3rem");
            RenderCard(builder, 1, usersUsage, TranslateTxt("Users Limit Usage"), "fa-solid fa-users", "5rem");
            RenderCard(builder, 2, machinesUsage, TranslateTxt("Machine Limit Usage"), "fa-solid fa-desktop", "3rem");
        }

        /// <summary>
        /// Wraps each card in a region keyed by the caller's sequence, so the three cards in a row
        /// keep separate sequence spaces even though their inner numbers repeat.
        /// </summary>
        private void RenderCard(RenderTreeBuilder builder, int sequence, string amount, string title, string icon, string titleSize)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<Card>(0);
            builder.AddAttribute(1, "HeadingFirst", true);
            builder.AddAttribute(2, "Amount", amount);
            builder.AddAttribute(3, "Height", "14.5rem");
            builder.AddAttribute(4, "Title", title);
            builder.AddAttribute(5, "TextColor", "#2d91ea");
            builder.AddAttribute(6, "Icon", icon);
            builder.AddAttribute(7, "TitleSize", titleSize);
            builder.AddAttribute(8, "Theme", (Card.Themes?)Card.Themes.Theme1);
            builder.AddAttribute(9, "isHiddenAmount", false);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        private void RenderDialogTemplates(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DialogTemplates>(0);
            // The header and the question text both follow ProcessId, which is 1 for a refund and
            // anything else for a cancellation.
            builder.AddAttribute(1, "Header", (RenderFragment)(header => header.AddContent(0, TranslateTxt(TenantDetails.ProcessId == 1 ? "Refund Request" : "Cancellation Request"))));
            builder.AddAttribute(2, "Content", (RenderFragment)RenderDialogContent);
            builder.AddAttribute(3, "FooterTemplate", (RenderFragment)RenderDialogFooter);
            builder.CloseComponent();
        }

        private void RenderDialogContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex flex-column gap-4");
            if (!string.IsNullOrEmpty(ErrorMessage))
            {
                builder.OpenElement(2, "h3");
                builder.AddAttribute(3, "style", "color: darkred; text-align: center;");
                builder.AddContent(4, TranslateTxt(ErrorMessage));
                builder.CloseElement();
            }
            builder.OpenElement(5, "h4");
            builder.AddAttribute(6, "style", "text-align: center;");
            builder.AddContent(7, TranslateTxt("What is the reason for requesting a " + (TenantDetails.ProcessId == 1 ? "Refund" : "Cancellation") + "?"));
            builder.CloseElement();

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "d-flex flex-column justify-content-start align-items-start gap-3");
            // Lists the preset reasons first. The Id 4 reason is rendered separately below, next
            // to its text box.
            foreach (var reason in TerminationReasons.Where(v => v.Id != 4))
            {
                builder.OpenElement(10, "div");
                builder.OpenRegion(11);
                RenderReasonRadio(builder, reason);
                builder.CloseRegion();
                builder.CloseElement();
            }

            var otherReason = TerminationReasons.Where(v => v.Id == 4).FirstOrDefault();
            if (otherReason != null)
            {
                builder.OpenElement(12, "div");
                builder.AddAttribute(13, "class", "d-flex gap-3");
                builder.OpenRegion(14);
                RenderReasonRadio(builder, otherReason);
                builder.CloseRegion();
                // The text box is limited to 200 characters and writes straight into RefundReason;
                // it is editable only after Id 4 is selected.
                builder.OpenComponent<MdTextBox>(15);
                builder.AddAttribute(16, "CssClass", "e-outline");
                builder.AddAttribute(17, "Enabled", EnableReasonBox);
                builder.AddAttribute(18, "MaxLength", 200);
                builder.AddAttribute(19, "Value", TenantDetails.RefundReason);
                builder.AddAttribute(20, "ValueChanged", EventCallback.Factory.Create<string>(this, value => TenantDetails.RefundReason = value));
                builder.CloseComponent();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Every radio button shares the name "reason", so only one can be selected. The label
        /// switches to the Arabic text when the layout is right-to-left.
        /// </summary>
        private void RenderReasonRadio(RenderTreeBuilder builder, TenantTerminationReasonView reason)
        {
            builder.OpenComponent<SfRadioButton<int>>(0);
            builder.AddAttribute(1, "Label", _languageHelper.IsRTL ? reason.TerminationReasonAr : reason.TerminationReason);
            builder.AddAttribute(2, "Name", "reason");
            builder.AddAttribute(3, "Value", reason.Id.ToString());
            // Both the change event and CheckedChanged write RefundReasonId; only ValueChange also
            // toggles the text box.
            builder.AddAttribute(4, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, ValueChange));
            builder.AddAttribute(5, "Checked", TenantDetails.RefundReasonId);
            builder.AddAttribute(6, "CheckedChanged", EventCallback.Factory.Create<int>(this, value => TenantDetails.RefundReasonId = value));
            builder.AddAttribute(7, "CheckedExpression", (Expression<Func<int>>)(() => TenantDetails.RefundReasonId));
            builder.CloseComponent();
        }

        private void RenderDialogFooter(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // The buttons align to the end of the row, which is on the opposite side in
            // right-to-left layouts.
            builder.AddAttribute(1, "class", "d-flex gap-3 " + (_languageHelper.IsRTL ? "justify-content-start" : "justify-content-end"));

            builder.OpenComponent<MdButton>(2);
            builder.AddAttribute(3, "OnClick", EventCallback.Factory.Create(this, Discard));
            builder.AddAttribute(4, "IconClass", "fa-solid fa-times");
            builder.AddAttribute(5, "FontSize", 1.8);
            builder.AddAttribute(6, "IsWhite", true);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(content => content.AddContent(0, TranslateTxt("Discard"))));
            builder.CloseComponent();

            builder.OpenComponent<MdButton>(8);
            builder.AddAttribute(9, "OnClick", EventCallback.Factory.Create(this, Save));
            builder.AddAttribute(10, "FontSize", 1.8);
            builder.AddAttribute(11, "Color", MdButton.Colors.Green);
            builder.AddAttribute(12, "IconClass", "fa-solid fa-save");
            builder.AddAttribute(13, "ChildContent", (RenderFragment)(content => content.AddContent(0, TranslateTxt("Send"))));
            builder.CloseComponent();

            builder.CloseElement();
        }

        #endregion

    }
}
