/*
 * Opens the service types grid with its row type inferred from the DataSource sequence, sets
 * paging, sorting, filtering and the toolbar from the values passed, adds the column content, then
 * closes the component.
 */
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Grids;

namespace __Blazor.EldeLin.Blazor.Shared.AccountingPages.ServicePages.ServiceTypeSetup
{
    /// <summary>
    /// Builds the service types grid, its row type taken from the list it shows.
    /// </summary>
    internal static class TypeInference
    {
        public static void CreateSfGrid_0<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, IEnumerable<TValue> __arg0, int __seq1, object __arg1, int __seq2, object __arg2, int __seq3, object __arg3, int __seq4, object __arg4, int __seq5, RenderFragment __arg5, int __seq6, Action<SfGrid<TValue>> __arg6)
        {
            __builder.OpenComponent<SfGrid<TValue>>(seq);
            __builder.AddAttribute(__seq0, "DataSource", __arg0);
            __builder.AddAttribute(__seq1, "AllowPaging", __arg1);
            __builder.AddAttribute(__seq2, "AllowSorting", __arg2);
            __builder.AddAttribute(__seq3, "AllowFiltering", __arg3);
            // Toolbar is passed as object, so whatever item list the page supplies reaches the
            // grid unchanged and is interpreted there.
            __builder.AddAttribute(__seq4, "Toolbar", __arg4);
            __builder.AddAttribute(__seq5, "ChildContent", __arg5);
            __builder.AddComponentReferenceCapture(__seq6, value => __arg6((SfGrid<TValue>)value));
            __builder.CloseComponent();
        }
    }
}
