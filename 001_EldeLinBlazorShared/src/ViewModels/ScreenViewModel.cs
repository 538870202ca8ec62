namespace EldeLin.Blazor.Shared.ViewModels
{
    public class ScreenViewModel
    {
        public int Id { get; set; }
        public string ModuleCode { get; set; }
        public string ScreenClaims { get; set; }
        public string ScreenCode { get; set; }
        public string ScreenName { get; set; }
        public int ScreenTypeId { get; set; }
    }
}
