/*
 * Holds only an image path for an expense product.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class ExpenseProduct
    {
        public string ImagePath { get; set; }
    }
}
