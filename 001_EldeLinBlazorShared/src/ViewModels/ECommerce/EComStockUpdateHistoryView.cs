/*
 * Declares the EComStockUpdateHistoryView type, which carries no members.
 */
namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    public class EComStockUpdateHistoryView
    {
    }
}
