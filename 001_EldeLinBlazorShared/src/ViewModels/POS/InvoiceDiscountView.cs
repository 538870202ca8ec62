/*
 * Declares no members and carries no data.
 */
namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class InvoiceDiscountView
    {
    }
}
