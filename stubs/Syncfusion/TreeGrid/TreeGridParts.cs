// Stand-in for the Syncfusion package (Syncfusion.Blazor.TreeGrid): the settings components placed inside a tree grid.
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;

namespace Syncfusion.Blazor.TreeGrid
{
    public class TreeGridColumns : GridColumns
    {
    }

    public class TreeGridColumn : GridColumn
    {
    }

    public class TreeGridCommandColumns : GridCommandColumns
    {
    }

    public class TreeGridCommandColumn : GridCommandColumn
    {
    }

    public class TreeGridFilterSettings : GridFilterSettings
    {
    }

    public enum FilterHierarchyMode
    {
        Parent,
        Child,
        Both,
        None
    }

    public class TreeGridSearchSettings : GridSearchSettings
    {
        /// <summary>Which relatives of a matching record stay shown; the stand-in keeps the parents.</summary>
        [Parameter] public FilterHierarchyMode HierarchyMode { get; set; }
    }

    public class TreeGridSortSettings : GridSortSettings
    {
    }

    public class TreeGridSortColumns : GridSortColumns
    {
    }

    public class TreeGridSortColumn : GridSortColumn
    {
    }

    /// <summary>Root pages by the top-level records; All pages by every shown row.</summary>
    public enum PageSizeMode
    {
        All,
        Root
    }

    public class TreeGridPageSettings : GridPageSettings
    {
        [Parameter] public PageSizeMode PageSizeMode { get; set; }
    }

    public enum EditMode
    {
        Row,
        Cell,
        Dialog,
        Batch
    }

    public enum RowPosition
    {
        Top,
        Bottom,
        Above,
        Below,
        Child
    }

    /// <summary>The tree grid's edit settings; Mode takes a TreeGrid.EditMode or a Grids.EditMode.</summary>
    public class TreeGridEditSettings : GridPart
    {
        private readonly GridEditSettings settings = new GridEditSettings();

        [Parameter] public bool AllowAdding { get; set; }
        [Parameter] public bool AllowEditing { get; set; }
        [Parameter] public bool AllowDeleting { get; set; }
        [Parameter] public bool AllowEditOnDblClick { get; set; } = true;
        [Parameter] public object Mode { get; set; }
        [Parameter] public RowPosition NewRowPosition { get; set; }
        [Parameter] public DialogSettings Dialog { get; set; }
        [Parameter] public RenderFragment<object> Template { get; set; }
        [Parameter] public RenderFragment<object> HeaderTemplate { get; set; }
        [Parameter] public RenderFragment<object> FooterTemplate { get; set; }

        internal override void Register(GridParts parts, bool add)
        {
            if (add)
            {
                parts.EditSettings = settings;
            }
            else if (parts.EditSettings == settings)
            {
                parts.EditSettings = null;
            }
        }

        protected override void OnParametersSet()
        {
            settings.AllowAdding = AllowAdding;
            settings.AllowEditing = AllowEditing;
            settings.AllowDeleting = AllowDeleting;
            settings.AllowEditOnDblClick = AllowEditOnDblClick;
            settings.Dialog = Dialog;
            settings.Template = Template;
            settings.HeaderTemplate = HeaderTemplate;
            settings.FooterTemplate = FooterTemplate;
            // Syncfusion's tree grid adds an Above or Below row next to the selected row and a
            // Child row under it; this stub keeps only the flat grid's Top and Bottom, so Above
            // becomes Top and Below and Child become Bottom.
            settings.NewRowPosition = NewRowPosition == RowPosition.Top || NewRowPosition == RowPosition.Above ? Grids.NewRowPosition.Top : Grids.NewRowPosition.Bottom;
            // Cell mode becomes the flat grid's Batch editing here, where Syncfusion's tree grid
            // has a Cell mode of its own.
            settings.Mode = Convert.ToString(Mode) switch
            {
                "Dialog" => Grids.EditMode.Dialog,
                "Batch" or "Cell" => Grids.EditMode.Batch,
                _ => Grids.EditMode.Normal
            };
        }
    }

    /// <summary>The tree grid's events: the grid's, and the opening and closing of rows.</summary>
    public class TreeGridEvents<TValue> : GridEvents<TValue>
    {
        [Parameter] public EventCallback<RowExpandedEventArgs<TValue>> Expanded { get; set; }
        [Parameter] public EventCallback<RowCollapsedEventArgs<TValue>> Collapsed { get; set; }
    }
}
