namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Setup
{
    /// <summary>
    /// Kinds of barcode label to print.
    /// </summary>
    public enum EnumLabelType : byte
    {
        PriceLabelWithoutScale = 1
    }
}
