namespace EldeLin.Blazor.Shared.ResponseDto
{
    /// <summary>
    /// One page of a list as the server returns it: the items and the paging figures.
    /// </summary>
    public class PagedList<T>
    {
        public List<T> List { get; set; } = new();
        public MetaData MetaData { get; set; } = new();
    }
}
