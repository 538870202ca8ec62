/*
 * A count with a list of ints that starts empty.
 */
namespace EldeLin.Blazor.Shared.ViewModels.ResponseDtos
{
    public class ListCount
    {
        public int count { get; set; }
        public List<int> ints { get; set; } = new();
    }
}
