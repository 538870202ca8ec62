/*
 * Lists the three grid editing modes: batch, dialog and inline.
 */
namespace EldeLin.Blazor.Shared.Components.Grid
{
    public  enum EditType
    {
        Batch,
        Dialog,
        Inline
    }
}
