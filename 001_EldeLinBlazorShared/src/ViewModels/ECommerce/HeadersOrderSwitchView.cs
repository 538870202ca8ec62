/*
 * Holds a request naming a header id, two ordinals and a switch type.
 */
namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    public class HeadersOrderSwitchView
    {
        public short Field1Ordinal { get; set; }
        public short Field2Ordinal { get; set; }
        public int HeadersId { get; set; }
        public int SwitchType { get; set; }
    }
}
