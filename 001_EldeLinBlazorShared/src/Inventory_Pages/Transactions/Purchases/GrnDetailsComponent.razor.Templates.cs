using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;

public partial class GrnDetailsComponent
{
    /// <summary>
    /// Alphanumeric barcodes are off unless turned on; the quantity key then recalculates the row.
    /// </summary>
    public bool EnableAlphanumericBarCode { get; set; }

    /// <summary>
    /// Recalculates a line after one of its values changed: discount, tax, then the derived values.
    /// </summary>
    public void PODetailCalculation(GrnDetail detail)
    {
        CalculateDiscountAmount(detail);
        CalculateTaxAmount(detail);
        CalculateValues(detail);
    }

    /// <summary>
    /// Marks the screen as changed and recalculates the line the user edited through field.
    /// </summary>
    public void PODetailCalculationsV2(GrnDetail detail, EGrnPurchaseByFields field, object sender = null)
    {
        ChangeHappened();
        PODetailCalculation(detail);
    }

    /// <summary>
    /// The key-down path shared by the editable columns: it runs the given recalculation.
    /// </summary>
    public void MqtCommonKeyDown(System.Action calculate, EGrnPurchaseByFields field, GrnDetail detail, object sender)
    {
        calculate?.Invoke();
    }

    /// <summary>
    /// With alphanumeric barcodes, a key on the line recalculates it from the edited field.
    /// </summary>
    public void ItemBarCodeKeyDownAlphanumeric(GrnDetail detail, EGrnPurchaseByFields field)
    {
        PODetailCalculationsV2(detail, field);
    }

    /// <summary>
    /// The hidden column shows nothing in its cells.
    /// </summary>
    private RenderFragment HiddenRowTemplate(object context) => builder => { };

    /// <summary>
    /// The services tab: the document's service lines, editable while the document is.
    /// </summary>
    private void RenderExtraTabContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<StockServiceDetailsComponent>(0);
        builder.AddAttribute(1, "Header", Header);
        builder.AddAttribute(2, "EnableHeaderEdit", CheckEnableHeaderEdit());
        builder.AddAttribute(3, "IsDiscountByInvoice", Header.IsDiscountByInvoice.GetValueOrDefault());
        builder.AddAttribute(4, "NumberFormatString", NumberFormatString);
        builder.AddAttribute(5, "TaxType", Header.TaxType.GetValueOrDefault((byte)TaxType.Exclusive));
        builder.AddAttribute(6, "IsPurchase", !IsDeliveryNoteOrSaleReturn());
        builder.AddAttribute(7, "EnableDetailsEdit", !IsApproved && !ReturnRetrieved && EnableDetailsEdit);
        builder.AddAttribute(8, "StockServiceDetails", Header.StockServiceDetails);
        builder.AddAttribute(9, "PODictionary", PODictionary);
        builder.AddAttribute(10, "IsChangesHappend", EventCallback.Factory.Create<bool>(this, new System.Action<bool>(ChangesInAdditionalCost)));
        builder.AddComponentReferenceCapture(11, value => StockServiceDetailsComponent = (StockServiceDetailsComponent)value);
        builder.CloseComponent();
    }
}
