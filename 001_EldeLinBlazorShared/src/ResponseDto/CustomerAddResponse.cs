namespace EldeLin.Blazor.Shared.ResponseDto
{
    /// <summary>
    /// The server's answer to a new customer: the stored customer's id.
    /// </summary>
    public class CustomerAddResponse
    {
        public int Id { get; set; }
    }
}
