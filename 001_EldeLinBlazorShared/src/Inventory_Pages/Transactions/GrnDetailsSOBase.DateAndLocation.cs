/*
 * Handles edits to a document's header date and target location. When the document already has
 * stock lines, the change goes through ChangeInHeaderInfo: it drops blank lines (product id 0),
 * lets GrnService return a rebuilt header for the new date or location, then reapplies the page's
 * currency rate and recalculates every line. With no lines, the header field is set directly.
 * Validation failures appear as info toasts, and other errors go to the shared error handler.
 */
using Syncfusion.Blazor.DropDowns;
using EldeLin.Application.Shared.Custom_Exceptions;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions;

public partial class GrnDetailsSOBase
{
    #region Header Change Requests

    public async Task DocumentDateChange(DateTime? NewDate)
    {
        if (Header.StockDetails.Any())
        {
            await ChangeInHeaderInfo(NewDate);
        }
        else
        {
            // A cleared date falls back to the current time, so an empty document never keeps a
            // null date here.
            Header.DocumentDate = NewDate is null ? DateTime.Now : NewDate;
        }

        IsChangesHappend = true;
    }

    public async Task DocumentLocationChange(short LocationId)
    {
        if (Header.StockDetails.Any())
        {
            await ChangeInHeaderInfo(LocationId: LocationId);
        }
        else
        {
            Header.TargetLocationId = LocationId;
        }
    }


    private async Task ChangeInHeaderInfo(DateTime? Date = null, short? LocationId = null)
    {
        try
        {
            // Blank rows are removed first so the server only receives lines that carry a product.
            Header.StockDetails.RemoveAll(p => p.ProductId == 0);
            Header = await GrnService.ChangeDocumentHeaderInfo(Header, Date, LocationId);
            Header.StockDetails.ForEach(x =>
            {
                x.CurrencyRate = CurrencyRate;
                CalculateValues(x);
            });
        }
        catch (ValidationException e)
        {
            _ToastService.ShowInfo(e.Message);
        }
        catch (Exception e)
        {
            await Error.ProcessError(e, _languageHelper.IsRTL);
        }
    }


    public void changesInLocation(ChangeEventArgs<short, UserLocationAccessView> args)
    {
        ChoosenLocation = args.ItemData;
        IsChangesHappend = true;
    }

    #endregion
}
