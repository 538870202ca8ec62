/*
 * Opens the import preview grid with its row type inferred from the DataSource sequence, sets
 * paging and sorting, adds the column content, then closes the component.
 */
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Grids;

namespace __Blazor.EldeLin.Blazor.Shared.AccountingPages.Setup.ImportChart
{
    /// <summary>
    /// Builds the grid previewing an imported chart of accounts, one column per header of the file.
    /// </summary>
    internal static class TypeInference
    {
        public static void CreateSfGrid_0<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, IEnumerable<TValue> __arg0, int __seq1, object __arg1, int __seq2, object __arg2, int __seq3, RenderFragment __arg3, int __seq4, Action<SfGrid<TValue>> __arg4)
        {
            __builder.OpenComponent<SfGrid<TValue>>(seq);
            __builder.AddAttribute(__seq0, "DataSource", __arg0);
            __builder.AddAttribute(__seq1, "AllowPaging", __arg1);
            __builder.AddAttribute(__seq2, "AllowSorting", __arg2);
            __builder.AddAttribute(__seq3, "ChildContent", __arg3);
            // The callback receives the grid cast to SfGrid<TValue> once it exists.
            __builder.AddComponentReferenceCapture(__seq4, value => __arg4((SfGrid<TValue>)value));
            __builder.CloseComponent();
        }
    }
}
