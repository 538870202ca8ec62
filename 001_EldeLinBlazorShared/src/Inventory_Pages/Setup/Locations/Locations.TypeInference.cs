/*
 * Opens an SfGrid<T> for the Locations screen's render code, with the row type T following from
 * the data source passed in. Each attribute arrives with its own sequence number from the caller,
 * and the grid's reference is handed back through an action once rendered.
 */
namespace __Blazor.EldeLin.Blazor.Shared.Inventory_Pages.Setup.Locations.Locations
{
    /// <summary>
    /// Opens the locations grid for the hand-built render of the Locations screen, inferring the
    /// row type from the data it is given.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// T is inferred from __arg1, the IEnumerable&lt;T&gt; data source. The caller supplies
        /// every sequence number, and these must stay unique and unchanged between renders. __arg7
        /// receives the grid instance cast to SfGrid&lt;T&gt;.
        /// </summary>
        public static void CreateSfGrid_0<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::System.Collections.Generic.IEnumerable<T> __arg1, int __seq2, global::System.Boolean __arg2, int __seq3, global::System.Boolean __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, global::System.Collections.Generic.List<global::System.String> __arg5, int __seq6, global::Microsoft.AspNetCore.Components.RenderFragment __arg6, int __seq7, global::System.Action<global::Syncfusion.Blazor.Grids.SfGrid<T>> __arg7)
        {
            __builder.OpenComponent<global::Syncfusion.Blazor.Grids.SfGrid<T>>(seq);
            __builder.AddAttribute(__seq0, "ID", __arg0);
            __builder.AddAttribute(__seq1, "DataSource", __arg1);
            __builder.AddAttribute(__seq2, "AllowFiltering", __arg2);
            __builder.AddAttribute(__seq3, "AllowSorting", __arg3);
            __builder.AddAttribute(__seq4, "ShowColumnChooser", __arg4);
            __builder.AddAttribute(__seq5, "Toolbar", __arg5);
            __builder.AddAttribute(__seq6, "ChildContent", __arg6);
            __builder.AddComponentReferenceCapture(__seq7, (__value) => { __arg7((global::Syncfusion.Blazor.Grids.SfGrid<T>)__value); });
            __builder.CloseComponent();
        }
    }
}
