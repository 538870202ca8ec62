namespace EldeLin.Blazor.Shared.ViewModels
{
    /// <summary>
    /// A kind of e-mail the system sends, whose sentences the placeholders fill.
    /// </summary>
    public class EmailTypesView
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
