/*
 * Opens the account types grid with its row type inferred from the DataSource sequence, sets its
 * ID, toolbar and right-to-left flag, adds the column content, and passes the typed grid to a
 * callback.
 */
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Grids;

namespace __Blazor.EldeLin.Blazor.Shared.AccountingPages.Setup.AccountTypes
{
    /// <summary>
    /// Builds the account types grid, its row type taken from the list it shows.
    /// </summary>
    internal static class TypeInference
    {
        public static void CreateSfGrid_0<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, IEnumerable<TValue> __arg1, int __seq2, object __arg2, int __seq3, object __arg3, int __seq4, RenderFragment __arg4, int __seq5, Action<SfGrid<TValue>> __arg5)
        {
            __builder.OpenComponent<SfGrid<TValue>>(seq);
            // In this helper ID comes before DataSource, so callers pass the arguments in that
            // order, unlike the other grid helpers here.
            __builder.AddAttribute(__seq0, "ID", __arg0);
            __builder.AddAttribute(__seq1, "DataSource", __arg1);
            __builder.AddAttribute(__seq2, "Toolbar", __arg2);
            __builder.AddAttribute(__seq3, "EnableRtl", __arg3);
            __builder.AddAttribute(__seq4, "ChildContent", __arg4);
            __builder.AddComponentReferenceCapture(__seq5, value => __arg5((SfGrid<TValue>)value));
            __builder.CloseComponent();
        }
    }
}
