/*
 * Handles switching the supplier on a document. On a saved document, a different supplier goes
 * through ChangeSupplier, which asks GrnService to apply it at a confirmation level. If no
 * confirmation is needed, the returned header replaces the current one. On Confirm, the user is
 * asked and, if they agree, the call repeats with the level the server sent. On Reject, products
 * in the returned header are checked for missing supplier references and a warning is shown.
 * ShowLoader is cleared on both success and failure.
 */
using EldeLin.Application.Shared.SharedClasses;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions;

public partial class GrnDetailsSOBase
{
    public bool ShowLoader { get; set; }
    public int? NewSupplierId { get; set; }
    public AddMultipleProductReference AddMultipleProductReferenceComp { get; set; }
    
    #region Supplier / Currency / Location Changes

    public async Task SupplierChanged(int? SupplierId)
    {
        try
        {
            ShowLoader = true;
            if (isNew == false && SupplierId != null && SupplierId != Header.SupplierId)
            {
                NewSupplierId = SupplierId;
                await ChangeSupplier(SupplierId);
                IsChangesHappend = true;
            }
            else
            {
                // New documents, and unchanged ids, just set the supplier locally; null keeps the
                // current supplier.
                Header.SupplierId = SupplierId ?? Header.SupplierId; 
            }
            ShowLoader = false;
        }
        catch (Exception)
        {
            ShowLoader = false;
            throw;
        }
    }

    public async Task ChangeSupplier(int? NewSupplier, int confirmationLevel = 0)
    {
        try
        {
            // A null or unchanged supplier returns at once, so the header is not sent to the
            // server.
            if (NewSupplier is null || NewSupplier == Header.SupplierId)
            {
                return;
            }

            Header.StockDetails.RemoveAll(p => p.ProductId == 0);
            var result = 
                await GrnService.ChangeDocumentSupplier(Header, NewSupplier.Value, confirmationLevel);

            if (result.ConfirmationLevel == ConfirmationLevel.NoConfirmation)
            {
                if (result.ObjectToUpdate is not null)
                {
                    Header = result.ObjectToUpdate;
                }
                StateHasChanged();

            }
            else if (result.ConfirmationLevel == ConfirmationLevel.Confirm)
            {
                // The retry passes back the level the server asked the user to confirm.
                _ConfirmationService.ShowConfirmation(() => ChangeSupplier(NewSupplier.Value, result.ConfirmationLevel), result.ConfirmationMessage,"",TranslateTxt("Confirm"),TranslateTxt("Cancel"));
            }
            else if (result.ConfirmationLevel == ConfirmationLevel.Reject)
            {
                IEnumerable<int>? productIds = result.ObjectToUpdate?.StockDetails.Select(x => x.ProductId);
                if (productIds != null)
                    await AddMultipleProductReferenceComp.CheckMultipleProductSupRefMissing(NewSupplier.Value, productIds);
                _ToastService.ShowWarning(result.ConfirmationMessage);
            }
            
        }
        catch (Exception e)
        {
            // The message is shown, and the exception still propagates so SupplierChanged can
            // clear the loader.
            _ToastService.ShowWarning(e.Message);
            throw;
        }
    }

    #endregion
}
