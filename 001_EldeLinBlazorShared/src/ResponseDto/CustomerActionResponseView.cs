/*
 * Memberless response type that CustomerService.DeleteCustomer returns.
 */
namespace EldeLin.Blazor.Shared.ResponseDto
{
    public class CustomerActionResponseView
    {
    }
}
