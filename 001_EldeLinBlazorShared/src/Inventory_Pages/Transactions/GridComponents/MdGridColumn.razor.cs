/*
 * Builds a read-only Syncfusion grid column, or a plain checkbox column when Type is CheckBox, and
 * adds keyboard navigation to its cells. Each data cell is wrapped in KeyboardEventBinding. Its
 * keydowns reach OnKeyDownEventHandler together with the row's context. The handler moves focus
 * between rows through a JavaScript call, opens a product details dialog on F10 and then passes
 * the event on to the parent's Onkeydown. Widths are fixed once in OnInitialized by
 * SetColumnWidth, then read at render time by GetColumnWidth, GetMaxWidth and GetAllowResizing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductDetails;
using EldeLin.Application.Shared.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Grids;
using System.ComponentModel;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents
{
    public class MdGridColumn : ComponentBase
    {
        /// <summary>
        /// Bundles a cell keydown with the row object the cell was rendered for, so the handler can
        /// read that row's LineNumber and ProductId.
        /// </summary>
        public class EventColumn
        {
            public KeyboardEventArgs KeyboardEventArgs { get; set; } = new KeyboardEventArgs();
            public object Context { get; set; } = new object();

            public string Field { get; set; } = string.Empty;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Checkbox columns take the short branch: width 50, with no header template, cell
            // template or key handling.
            if (Type != ColumnType.CheckBox)
            {
                builder.OpenComponent<GridColumn>(0);
                builder.AddAttribute(1, "HeaderText", HeaderText);
                builder.AddAttribute(2, "Field", Field);
                // The grid's own editing is off for every data column; editing happens only
                // through EditTemplate inside the cell template, which this component's
                // AllowEditing selects.
                builder.AddAttribute(3, "AllowEditing", false);
                builder.AddAttribute(4, "Index", Index);
                builder.AddAttribute(5, "Visible", Visible);
                builder.AddAttribute(6, "IsPrimaryKey", IsPrimaryKey);
                builder.AddAttribute(7, "AutoFit", true);
                builder.AddAttribute(8, "AllowSorting", AllowSorting);
                builder.AddAttribute(9, "ShowInColumnChooser", ShowInColumnChooser);
                builder.AddAttribute(10, "DisplayAsCheckBox", DisplayAsCheckBox);
                // MinWidth and Width get the same value, so the column starts at its minimum size.
                builder.AddAttribute(11, "MinWidth", GetColumnWidth());
                builder.AddAttribute(12, "Width", GetColumnWidth());
                builder.AddAttribute(13, "MaxWidth", GetMaxWidth());
                builder.AddAttribute(14, "AllowResizing", GetAllowResizing());
                builder.AddAttribute(15, "AllowGrouping", AllowGrouping);
                builder.AddAttribute(16, "CustomAttributes", new Dictionary<string, object> { { "tabindex", "-1" }, { "class", "disabled-row" } });
                builder.AddAttribute(17, "HeaderTemplate", (RenderFragment<object>)(context => headerBuilder =>
                {
                    headerBuilder.OpenComponent<GridHeader>(18);
                    headerBuilder.AddAttribute(19, "HeaderTitle", HeaderText);
                    headerBuilder.AddAttribute(20, "ToolTipTxt", HeaderToolTip);
                    headerBuilder.CloseComponent();
                }));
                builder.AddAttribute(21, "Template", (RenderFragment<object>)(context => templateBuilder =>
                {
                    templateBuilder.OpenElement(22, "div");
                    templateBuilder.AddAttribute(23, "class", "template-div");
                    templateBuilder.OpenComponent<KeyboardEventBinding>(24);
                    // The lambda captures this cell's row context, so the handler knows which row
                    // the key was pressed in.
                    templateBuilder.AddAttribute(25, "Onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this,
                        (KeyboardEventArgs e) => OnKeyDownEventHandler(new EventColumn { Context = context, KeyboardEventArgs = e })));
                    templateBuilder.AddAttribute(26, "ChildContent", (RenderFragment)(contentBuilder =>
                    {
                        // Content is chosen in order: EditTemplate when AllowEditing is true,
                        // otherwise Template, otherwise the Field value as text. For example, with
                        // AllowEditing true but no EditTemplate, Template is used.
                        if (AllowEditing && EditTemplate != null)
                        {
                            contentBuilder.AddContent(27, EditTemplate(context));
                        }
                        else if (Template != null)
                        {
                            contentBuilder.AddContent(28, Template(context));
                        }
                        else
                        {
                            contentBuilder.OpenElement(29, "span");
                            contentBuilder.AddContent(30, GetFieldTxt(context));
                            contentBuilder.CloseElement();
                        }
                    }));
                    templateBuilder.CloseComponent();
                    templateBuilder.CloseElement();
                }));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<GridColumn>(31);
                builder.AddAttribute(32, "Type", ColumnType.CheckBox);
                builder.AddAttribute(33, "Width", "50");
                builder.AddAttribute(34, "CustomAttributes", new Dictionary<string, object> { { "tabindex", "-1" } });
                builder.CloseComponent();
            }
            // The style and the details dialog render for both column kinds; the captured
            // reference is what F10 opens, and each column instance owns its own dialog.
            builder.AddMarkupContent(35, "<style>\n    .template-div {\n        pointer-events: auto;\n    }\n\n</style>\n\n\n");
            builder.OpenComponent<ProductMasterDetailsDialog>(36);
            builder.AddComponentReferenceCapture(37, value => { ProductMasterDetailsDialog = (ProductMasterDetailsDialog)value; });
            builder.CloseComponent();
        }

        [Inject] public IJSRuntime JSRuntime { get; set; } = null!;

        [Parameter]
        [DefaultValue(null)]
        public string? HeaderText { get; set; }

        [Parameter]
        public string? HeaderToolTip { get; set; }

        [Parameter]
        [DefaultValue(false)]
        public bool IsPrimaryKey { get; set; }

        [Parameter]
        public RenderFragment<object>? Template { get; set; }

        [Parameter]
        public RenderFragment<object>? EditTemplate { get; set; }

        [Parameter]
        public int Index { get; set; }

        [Parameter]
        public string Field { get; set; } = string.Empty;

        [Parameter]
        public bool AllowEditing { get; set; } = true;

        [Parameter]
        public bool Visible { get; set; } = true;

        [Parameter]
        public string Width { get; set; } = string.Empty;

        [Parameter]
        public string MinWidth { get; set; } = string.Empty;

        [Parameter]
        public string MaxWidth { get; set; } = string.Empty;

        [Parameter]
        [DefaultValue(false)]
        public bool AutoFit { get; set; }

        [Parameter]
        public TextAlign TextAlign { get; set; }

        [Parameter]
        [DefaultValue(false)]
        public bool DisplayAsCheckBox { get; set; }

        [Parameter]
        public TextAlign HeaderTextAlign { get; set; }

        [Parameter]
        [DefaultValue(true)]
        public bool AllowSorting { get; set; } = true;

        [Parameter]
        [DefaultValue(true)]
        public bool AllowGrouping { get; set; } = true;

        [Parameter]
        [DefaultValue(true)]
        public bool ShowInColumnChooser { get; set; } = true;

        [Parameter]
        [DefaultValue(null)]
        public ColumnType Type { get; set; }

        [Parameter]
        public RenderFragment ChildContent { get; set; } = null!;

        [Parameter] public EventCallback<EventColumn> Onkeydown { get; set; }

        public ProductMasterDetailsDialog ProductMasterDetailsDialog { get; set; } = null!;

        /// <summary>
        /// SetColumnWidth runs here, so the widths it sets are in place before the first render.
        /// </summary>
        protected override void OnInitialized()
        {
            SetColumnWidth();
        }

        public async Task OnKeyDownEventHandler(EventColumn eventColumn)
        {
            // LineNumber is read from the row object through the TryGetValue extension. A null
            // result skips the arrow and Enter navigation, but the event still reaches the F10
            // check and Onkeydown.
            double? lineNumber = eventColumn.Context.TryGetValue<double?>("LineNumber");
            if (lineNumber != null)
            {
                try
                {
                    switch (eventColumn.KeyboardEventArgs.Key)
                    {
                        case "ArrowDown":
                        case "Enter":
                            string nextItem = $"{Field}_{lineNumber + 1}";
                            await JSRuntime.InvokeVoidAsync("onTextFocus", nextItem);
                            break;
                        case "ArrowUp":
                            string previousItem = $"{Field}_{lineNumber - 1}";
                            await JSRuntime.InvokeVoidAsync("onTextFocus", previousItem);
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception)
                {
                }
            }

            // ProductId is found by reflection and must hold a boxed int; a missing property, a
            // null value or another type skips the dialog. F10 on a row with ProductId 12 opens
            // product 12, while ProductId 0 does nothing.
            if (eventColumn.Context.GetType().GetProperty("ProductId")?.GetValue(eventColumn.Context) is int productId)
            {
                if (productId != 0 && eventColumn.KeyboardEventArgs.Key == "F10")
                {
                    ProductMasterDetailsDialog.Open(productId);
                }
            }

            // The parent's Onkeydown is raised for every key, after any navigation or dialog
            // opening.
            await Onkeydown.InvokeAsync(eventColumn);
        }

        string GetFieldTxt(object context)
        {
            // Returns the empty string when the row has no property named Field or its value is
            // null; otherwise it returns the value's ToString().
            return context.GetType().GetProperty(Field)?.GetValue(context)?.ToString() ?? string.Empty;
        }

        private void SetColumnWidth()
        {
            // ProductName gets 280 and every other field gets 55. Width, MinWidth and MaxWidth are
            // all overwritten, replacing whatever the parent passed in before initialization.
            string width = "55";

            if (Field == "ProductName")
                width = "280";

            Width = width;
            MinWidth = width;
            MaxWidth = width;
        }

        private string GetColumnWidth()
        {
            // An empty Width falls back to ColumnsWidth.GetColumnWidth for this Field.
            if (string.IsNullOrEmpty(Width))
                return ColumnsWidth.GetColumnWidth(Field);
            return Width;
        }

        private string GetMaxWidth()
        {
            // Only the column headed # gets a maximum width, taken from ColumnsWidth; every other
            // column returns empty.
            if (HeaderText == "#")
                return ColumnsWidth.GetColumnWidth(Field);
            return string.Empty;
        }

        private bool GetAllowResizing()
        {
            // Resizing is allowed only when GetMaxWidth returns null or empty, so a # column with
            // a non-empty looked-up width cannot be resized.
            return string.IsNullOrEmpty(GetMaxWidth());
        }
    }
}
