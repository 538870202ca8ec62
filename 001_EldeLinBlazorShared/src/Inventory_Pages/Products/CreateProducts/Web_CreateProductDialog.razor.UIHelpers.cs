/*
 * Wires the dialog's lifecycle. OnInitialized casts the product and confirmation dialogs to
 * IMyDialogHelper and, for signed-in users, attaches the six confirmation button handlers. It then
 * starts a poll that once a second compares a product id kept in local storage with
 * CreatedProduct.ID and records the result in ProductIDsHasChanged. Dispose cancels the token that
 * ends the poll, and the remaining methods open and close the re-upload and stock editor dialogs.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.Services;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts
{
    public partial class CreateProductDialog : IDisposable
    {
        /// <summary>
        /// Shared by the poll and Dispose; the loop sees the cancellation at its next check, up to
        /// about a second later, because the delay itself is not given the token.
        /// </summary>
        private readonly CancellationTokenSource _detectorCts = new CancellationTokenSource();

        public void Dispose()
        {
            _detectorCts.Cancel();
            _detectorCts.Dispose();
        }

        protected override void OnInitialized()
        {
            UIComponentHelpersManager();

            base.OnInitialized();

            // Started without await; it stops polling once the component is disposed.
            _ = VariableChangedDetector();
        }


        /// <summary>
        /// Any error in a pass is swallowed, and the next pass still waits one second. An empty
        /// stored value leaves the flag as it was, and a whitespace-only value is compared as "0".
        /// For a stored "42", an ID of 42 sets the flag false and an ID of 7 sets it true.
        /// </summary>
        async Task VariableChangedDetector()
        {
            while (!_detectorCts.IsCancellationRequested)
            {
                try
                {
                    var _productsIdsChanged = await _localStorage.GetItemAsStringAsync(_productsIdsChangedKey);

                    if (string.IsNullOrEmpty(_productsIdsChanged) == false)
                    {
                        if (CreatedProduct.ID.ToString() != (string.IsNullOrWhiteSpace(_productsIdsChanged) == true
                            ? "0" : _productsIdsChanged))
                        {
                            ProductIDsHasChanged = true;
                        }
                        else
                        {
                            ProductIDsHasChanged = false;
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    await Task.Delay(1000);
                }
            }
        }


        /// <summary>
        /// The dialog opens only when the stored WalletWarningKey flag is not true, so a missing
        /// value also opens it.
        /// </summary>
        private async Task OpenWebUploadFilesTable()
        {

            var option = await _localStorage.
                GetItemAsBooleanAsync(LocalStoreConstants.ControlVariables.WalletWarningKey);
            if (option != true)
            {

                ReuploadImagesDlg.CssClass = "dialog-cont-fixed";
                StateHasChanged();
                await ReuploadImagesDlg.ShowAsync();
            }
        }

        private async Task CloseWebUploadFilesTable()
        {
            ReuploadImagesDlg.CssClass = "";
            StateHasChanged();
            await ReuploadImagesDlg.HideAsync();
        }

        /// <summary>
        /// The editor receives the product before its dialog opens at tab 1, and the current stock
        /// is assigned last.
        /// </summary>
        private async Task OpenStockEditorDialog()
        {
            await MainProdStkEditor.OnInitFromParent(CreatedProduct);
            StockEditorDlg.CssClass = "dialog-background";
            StateHasChanged();
            await MainProdStkEditor.ManageDialogs(1);
            await MainProdStkEditor.AssignQuantity(CreatedProduct.StocksOnHand);
            StateHasChanged();
        }


        /// <summary>
        /// The casts require both components to implement IMyDialogHelper; the button callbacks are
        /// attached only when the user is authenticated.
        /// </summary>
        void UIComponentHelpersManager()
        {
            MyDialog = (IMyDialogHelper)CreateProductDlg;


            ParentConvDialog = (IMyDialogHelper)ConfirmationDialogComponent;

            if (PStateContainer.GetIsAuth() == true)
            {
                ParentConvDialog.firstCategoryCancelBtnClicked =
                    ConfirmationDialogComponent_firstCategoryCancelBtnClicked;

                ParentConvDialog.firstCategoryOkBtnClicked =
                    ConfirmationDialogComponent_firstCategoryOkBtnClicked;

                ParentConvDialog.secondCategoryCancelBtnClicked =
                    ConfirmationDialogComponent_secondCategoryCancelBtnClicked;

                ParentConvDialog.secondCategoryOkBtnClicked =
                    ConfirmationDialogComponent_secondCategoryOkBtnClicked;

                ParentConvDialog.thirdCategoryCancelBtnClicked =
                    ConfirmationDialogComponent_thirdCategoryCancelBtnClicked;

                ParentConvDialog.thirdCategoryOkBtnClicked =
                    ConfirmationDialogComponent_thirdCategoryOkBtnClicked;
            }
        }
    }
}
