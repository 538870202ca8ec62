namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class Service
    {
        public int? Id { get; set; }
        public bool IsDeleted { get; set; }
        public string Name { get; set; }
        public double? Price { get; set; }
        public int ServiceTypeId { get; set; }
    }
}
