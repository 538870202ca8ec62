// Stand-in for the Syncfusion package (Syncfusion.Blazor.Navigations): what a toolbar click hands its handler (grid toolbars too).
using Syncfusion.Blazor.Grids;

namespace Syncfusion.Blazor.Navigations
{
    public class ClickEventArgs
    {
        /// <summary>The clicked item; a grid's built-in items have the Id "{GridID}_{name}" (e.g. "Grid_excelexport").</summary>
        public ItemModel Item { get; set; }

        /// <summary>Set by the handler to stop the built-in action of the item.</summary>
        public bool Cancel { get; set; }
    }

    public enum ItemAlign
    {
        Left,
        Right,
        Center
    }
}
