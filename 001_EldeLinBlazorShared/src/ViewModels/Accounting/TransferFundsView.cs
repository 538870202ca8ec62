/*
 * Declares the TransferFundsView type, which carries no members.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class TransferFundsView
    {
    }
}
