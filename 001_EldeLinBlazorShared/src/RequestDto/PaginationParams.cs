/*
 * Page number, page size and optional search text for paged list queries.
 */
namespace EldeLin.Blazor.Shared.RequestDto
{
    public class PaginationParams
    {
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
        public string SearchString { get; set; }
    }
}
