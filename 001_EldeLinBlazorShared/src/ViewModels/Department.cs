namespace EldeLin.Blazor.Shared.ViewModels
{
    public class Department
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
