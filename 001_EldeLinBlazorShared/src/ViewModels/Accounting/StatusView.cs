/*
 * Holds a status's byte id and name.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class StatusView
    {
        public byte Id { get; set; }
        public string StatusName { get; set; }
    }
}
