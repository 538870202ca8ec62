namespace EldeLin.Blazor.Shared.ResponseDto
{
    public class CustomerAddResponse
    {
    }
}
