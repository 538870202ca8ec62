namespace EldeLin.Blazor.Shared.ResponseDto
{
    /// <summary>
    /// Paging figures of a PagedList; HasNext and HasPrevious follow from the current page.
    /// </summary>
    public class MetaData
    {
        public int CurrentPage { get; set; }
        public int TotalPages { get; set; }
        public int PageSize { get; set; }
        public int TotalCount { get; set; }
        public bool HasPrevious => CurrentPage > 1;
        public bool HasNext => CurrentPage < TotalPages;
    }
}
