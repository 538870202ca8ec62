/*
 * Carries a list of invoice ids and one byte status id for all of them.
 */
namespace EldeLin.Blazor.Shared.RequestDto
{
    public class UpdateStatusDto
    {
        public List<int> InvoiceIds { get; set; }
        public byte StatusId { get; set; }
    }
}
