/*
 * A claim type with a byte id, name, tooltip and HasPerm flag.
 */
namespace EldeLin.Blazor.Shared.ResponseDto
{
    public class ClaimTypeDto
    {
        public string ClaimName { get; set; }
        public bool HasPerm { get; set; }
        public byte Id { get; set; }
        public string ToolTip { get; set; }
    }
}
