/*
 * Holds a department with the id and name of its location.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class DepartmentsView
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public short LocationId { get; set; }
        public string LocationName { get; set; }
    }
}
