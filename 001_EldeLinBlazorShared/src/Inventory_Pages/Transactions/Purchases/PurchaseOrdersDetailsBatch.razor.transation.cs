/*
 * Handles key presses in the transaction grid. In Normal edit mode, pressing one of the EditModes
 * keys while a row is being edited ends the edit and runs the deduction check. When the document
 * is not approved, key code 113 on the TaxTypeObject column applies the tax type to all lines.
 * This only happens while TaxTypeId differs from int.MinValue.
 */
using EldeLin.Application.Shared.Extensions;
using EldeLin.Application.Shared.Helpers;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.JSInterop;
using Syncfusion.Blazor.DropDowns;
using System.Net.Http.Json;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    public partial class PurchaseOrdersDetailsBatch
    {
        private async ValueTask OnCellKeyDown(object sender, Syncfusion.Blazor.Grids.CellKeyDownEventArgs arg)
        {
            if (TransactionDetails != null)
            {
                if (TransactionDetails.GridtransactionDetail._editSettings.Mode == Syncfusion.Blazor.Grids.EditMode.Normal)
                {
                    if (TransactionDetails.GridtransactionDetail.IsEdit && EditModes.Keys.Contains(arg.KeyCode))
                    {
                        // Ending the batch edit first commits the edited cell before the deduction
                        // check runs.
                        TransactionDetails.SfBatchChanges.EndEdit();
                        await CheckForYellowProducts_Deduction();
                    }
                }
                if (!IsApproved)
                {
                    // While TaxTypeId still equals int.MinValue, the key is ignored.
                    if (arg.KeyCode == 113 && arg.ColumnName == "TaxTypeObject" && TaxTypeId != int.MinValue)
                    {
                        TransactionDetails.SfBatchChanges.EndEdit();
                        await ChangeTaxTypeAll();
                    }
                }
            }
        }
    }
}
