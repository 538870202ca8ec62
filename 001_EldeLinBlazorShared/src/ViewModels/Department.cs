namespace EldeLin.Blazor.Shared.ViewModels
{
    /// <summary>A department as the employee dialog lists it to pick from.</summary>
    public class Department
    {
        public int Id { get; set; }
        public string name { get; set; }
    }
}
