/*
 * A brand's record: its name in two forms, an id, and its image held both as Image and as
 * NewImage.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Masters
{
    public class BrandDto
    {
        public string BrandArabicName { get; set; }
        public string BrandName { get; set; }
        public int Id { get; set; }
        public string Image { get; set; }
        public string NewImage { get; set; }
    }
}
