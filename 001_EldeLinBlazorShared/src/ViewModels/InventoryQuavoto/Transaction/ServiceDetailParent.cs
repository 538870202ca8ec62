namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction
{
    public class ServiceDetailParent
    {
    }
}
