/*
 * Shows a modal funds-transfer dialog whose OK button submits transferFundsView through
 * IBankService, then opens a second modal showing the created voucher. The first dialog's
 * visibility comes from the Visible parameter. The second dialog is driven by ShowVoucher, which
 * only a successful transfer sets. A failed transfer leaves the first dialog open and shows a
 * fixed error text in its content area. Closing the first dialog reports false to the parent
 * through VisibleChanged.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.AccountingPages.Bank_BankAcc
{
    public class BankFundsTransfer : ComponentBase
    {
        [Inject] public IBankService bankService { get; set; }
        [Parameter] public bool Visible { get; set; }
        [Parameter] public EventCallback<bool> VisibleChanged { get; set; }
        /// <summary>
        /// ShowVoucher and Id are set together on success; the voucher dialog passes Id to
        /// VoucherComp when it renders.
        /// </summary>
        public bool ShowVoucher { get; set; }
        public int Id { get; set; }
        public TransferFundsView transferFundsView { get; set; } = new ();
        /// <summary>
        /// Null means there is no error to show; after a failed transfer it holds the fixed failure
        /// text.
        /// </summary>
        private string errorMessage;
        public void HandleClose()
        {
            // Runs from the dialog's OnClose event so the parent learns the dialog closed; the
            // returned task is not awaited.
            VisibleChanged.InvokeAsync(false);
        }

        public async Task handleTrandferFunds()
        {
            try
            {
                // If the service returns null, reading Id throws NullReferenceException, which the
                // catch below turns into the same error message as a service failure.
                Id = (await bankService.TransferFunds(transferFundsView)).Id;
                ShowVoucher = true;
                errorMessage = null;
            }
            catch (Exception)
            {
                // Any exception type ends here; ShowVoucher and Id keep their previous values, so
                // the voucher dialog does not open.
                errorMessage = "The funds transfer could not be completed.";
            }

        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfDialog>(0);
            builder.AddAttribute(1, "AllowDragging", true);
            builder.AddAttribute(2, "ShowCloseIcon", true);
            builder.AddAttribute(3, "IsModal", true);
            builder.AddAttribute(4, "Width", "300");
            builder.AddAttribute(5, "Height", "300");
            builder.AddAttribute(6, "Visible", Visible);
            // Writes only the local Visible copy; the parent hears about closing through
            // HandleClose, not through this callback.
            builder.AddAttribute(7, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => Visible = value));
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogEvents>(9);
                dialog.AddAttribute(10, "OnClose", EventCallback.Factory.Create<BeforeCloseEventArgs>(this, HandleClose));
                dialog.CloseComponent();

                dialog.OpenComponent<DialogTemplates>(11);
                dialog.AddAttribute(12, "Header", (RenderFragment)(header =>
                {
                    header.AddContent(13, " Funds Transfer ");
                }));
                dialog.AddAttribute(14, "Content", (RenderFragment)(content =>
                {
                    if (errorMessage != null)
                    {
                        // Sequence 0 here belongs to this fragment's own builder, so it does not
                        // clash with the outer sequence numbers.
                        content.AddContent(0, errorMessage);
                    }
                }));
                dialog.CloseComponent();

                dialog.OpenComponent<DialogButtons>(15);
                dialog.AddAttribute(16, "ChildContent", (RenderFragment)(buttons =>
                {
                    buttons.OpenComponent<DialogButton>(17);
                    buttons.AddAttribute(18, "Content", "OK");
                    buttons.AddAttribute(19, "IsPrimary", true);
                    // EventCallback re-renders this component after the handler finishes, so the
                    // error text or the voucher dialog appears without an explicit
                    // StateHasChanged.
                    buttons.AddAttribute(20, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, handleTrandferFunds));
                    buttons.CloseComponent();
                }));
                dialog.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<SfDialog>(21);
            builder.AddAttribute(22, "IsModal", true);
            builder.AddAttribute(23, "ShowCloseIcon", true);
            builder.AddAttribute(24, "Visible", ShowVoucher);
            // Closing the voucher dialog sets ShowVoucher to false; Id keeps its value until the
            // next successful transfer.
            builder.AddAttribute(25, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => ShowVoucher = value));
            builder.AddAttribute(26, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(27);
                dialog.AddAttribute(28, "Header", (RenderFragment)(header =>
                {
                    header.AddMarkupContent(29, "Vouchers");
                }));
                dialog.AddAttribute(30, "Content", (RenderFragment)(content =>
                {
                    content.OpenComponent<VoucherComp>(31);
                    content.AddAttribute(32, "Id", Id);
                    content.CloseComponent();
                }));
                dialog.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
