/*
 * Static helpers that open Syncfusion components whose generic type argument is inferred from the
 * values passed, so a caller need not name the row type or the checked type. Each method writes
 * one component into the given builder: it opens it at seq, sets each attribute at its own
 * sequence number, then closes it. The grid helper also captures the grid instance and hands it to
 * the supplied callback. The two check box helpers have identical bodies and differ only by name.
 */
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Grids;

namespace __Blazor.EldeLin.Blazor.Shared.AccountingPages.Reports.EquityStatementTemplate
{
    /// <summary>
    /// Builds the equity template grid and the edit dialog's check boxes, their types taken from the values bound.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// Toolbar, Width, EnableRtl and AllowTextWrap are typed object, so any value passes
        /// through unchanged and the grid interprets it; only the DataSource sequence fixes TValue.
        /// </summary>
        public static void CreateSfGrid_0<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, IEnumerable<TValue> __arg0, int __seq1, object __arg1, int __seq2, object __arg2, int __seq3, object __arg3, int __seq4, object __arg4, int __seq5, RenderFragment __arg5, int __seq6, Action<SfGrid<TValue>> __arg6)
        {
            __builder.OpenComponent<SfGrid<TValue>>(seq);
            __builder.AddAttribute(__seq0, "DataSource", __arg0);
            __builder.AddAttribute(__seq1, "Toolbar", __arg1);
            __builder.AddAttribute(__seq2, "Width", __arg2);
            __builder.AddAttribute(__seq3, "EnableRtl", __arg3);
            __builder.AddAttribute(__seq4, "AllowTextWrap", __arg4);
            __builder.AddAttribute(__seq5, "ChildContent", __arg5);
            // The captured component is cast to SfGrid<TValue> before the callback runs, so the
            // callback always receives the typed grid.
            __builder.AddComponentReferenceCapture(__seq6, value => __arg6((SfGrid<TValue>)value));
            __builder.CloseComponent();
        }

        /// <summary>
        /// Checked, CheckedChanged and CheckedExpression all share TChecked, so the bound value,
        /// its change callback and the expression naming it must be of one type or the call will
        /// not compile.
        /// </summary>
        public static void CreateSfCheckBox_1<TChecked>(RenderTreeBuilder __builder, int seq, int __seq0, TChecked __arg0, int __seq1, EventCallback<TChecked> __arg1, int __seq2, System.Linq.Expressions.Expression<Func<TChecked>> __arg2, int __seq3, RenderFragment __arg3)
        {
            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<TChecked>>(seq);
            __builder.AddAttribute(__seq0, "Checked", __arg0);
            __builder.AddAttribute(__seq1, "CheckedChanged", __arg1);
            __builder.AddAttribute(__seq2, "CheckedExpression", __arg2);
            __builder.AddAttribute(__seq3, "ChildContent", __arg3);
            __builder.CloseComponent();
        }

        /// <summary>
        /// Sets the same attributes in the same order as CreateSfCheckBox_1.
        /// </summary>
        public static void CreateSfCheckBox_2<TChecked>(RenderTreeBuilder __builder, int seq, int __seq0, TChecked __arg0, int __seq1, EventCallback<TChecked> __arg1, int __seq2, System.Linq.Expressions.Expression<Func<TChecked>> __arg2, int __seq3, RenderFragment __arg3)
        {
            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<TChecked>>(seq);
            __builder.AddAttribute(__seq0, "Checked", __arg0);
            __builder.AddAttribute(__seq1, "CheckedChanged", __arg1);
            __builder.AddAttribute(__seq2, "CheckedExpression", __arg2);
            __builder.AddAttribute(__seq3, "ChildContent", __arg3);
            __builder.CloseComponent();
        }
    }
}
