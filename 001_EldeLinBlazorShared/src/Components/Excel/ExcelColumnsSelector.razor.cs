/*
 * Lets the user build the ordered list Values from ColumnsList so that it matches the column order
 * of an Excel sheet. Picking from the dropdown appends a column, the delete icon removes a
 * non-required one, and dragging one card onto another reorders the list. Values is a parameter
 * list changed in place, so a parent that passed its own list sees every change, and each of these
 * changes raises OnChange. Drag state lives in DragedExcelColumn, DragOverExcelColumn and Counter,
 * and HandleDrop reads all of it. The Skip button only adds options to ColumnsList and does not
 * raise OnChange.
 */
using Blazored.Toast.Services;
using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Components.Excel;

public class ExcelColumnsSelector<TItem> : ComponentBase
{
    [CascadingParameter]
    public Error Error { get; set; } = new Error();
    [Inject] public LanguageHelper _languageHelper { get; set; }
    [Parameter] public List<ExcelColumn<TItem>> ColumnsList { get; set; } = new List<ExcelColumn<TItem>>();
    [Parameter] public List<ExcelColumn<TItem>> Values { get; set; } = new List<ExcelColumn<TItem>>();
    [Parameter] public List<object> Uploadedlist { get; set; } = new List<object>();
    [Inject] public IToastService ToastService { get; set; }
    [Parameter] public object DataType { get; set; } = new object();
    [Parameter] public RenderFragment ChildContent { get; set; }
    [Parameter] public EventCallback OnChange { get; set; }

    /// <summary>
    /// A key missing from PDictionary yields null, so that text renders empty instead of throwing.
    /// </summary>
    public string TranslateTxt(string Txt) => PDictionary.GetValueOrDefault(Txt);
    [Parameter] public Dictionary<string, string> PDictionary { get; set; } = new Dictionary<string, string>();
    [Parameter] public EventCallback<bool> showChanged { get; set; }
    [Parameter] public EventCallback<List<object>> UploadedlistChanged { get; set; }
    public ExcelColumn<TItem> DragedExcelColumn { get; set; }
    public ExcelColumn<TItem> DragOverExcelColumn { get; set; }
    public bool dic { get; set; }
    protected override async Task OnParametersSetAsync()
    {
        try
        {
            dic = true;

        }
        catch (Exception ex)
        {
            await Error.ProcessError(ex, _languageHelper.IsRTL);
        }

    }
    /// <summary>
    /// The dropdown gives the chosen column object itself, so Values holds the same instances as
    /// ColumnsList. That is what lets the reference check on SKIP entries work.
    /// </summary>
    public void AddField(SelectEventArgs<ExcelColumn<TItem>> args)
    {
        Values.Add(args.ItemData);
        OnChange.InvokeAsync();
    }
    public void DeleteField(ExcelColumn<TItem> col)
    {
        Values.Remove(col);
        OnChange.InvokeAsync();
    }
    public int Counter { get; set; }
    /// <summary>
    /// Dragenter and dragleave also fire when moving across child elements, and Counter counts how
    /// deep the pointer is. Moving from card A to card B fires enter B (count 2) and then leave A
    /// (count 1), so B stays highlighted. Only leaving every card brings the count to 0 and clears
    /// the highlight.
    /// </summary>
    private void HandleDragLeave()
    {
        Counter--;

        if (Counter == 0)
        {
            DragOverExcelColumn = null;
        }
    }
    private void HandleDragEnter(ExcelColumn<TItem> col)
    {
        Counter++;

        DragOverExcelColumn = col;
    }

    /// <summary>
    /// A drop only acts when both a dragged column and a hovered target are known. The two are
    /// passed to ShiftObjects with the hovered one first, and the state is then cleared so the next
    /// drag starts fresh.
    /// </summary>
    private void HandleDrop()
    {
        if (DragedExcelColumn is null || DragOverExcelColumn is null) return;

        Values.ShiftObjects(DragOverExcelColumn, DragedExcelColumn);
        DragedExcelColumn = null;
        DragOverExcelColumn = null;
        OnChange.InvokeAsync();
    }

    /// <summary>
    /// Each click adds a new SKIP instance, so the same sheet can have several skipped columns. The
    /// new option shows in the dropdown on the next render, and Values is untouched until that
    /// option is picked.
    /// </summary>
    public void SkipColumn()
    {
        ColumnsList.Add(new ExcelColumn<TItem>()
        {
            Field = "SKIP",
            HeaderText = "SKIP",
            HeaderTextAR = "تخطي",
        });
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "parent flex-column");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "account-name");
        builder.OpenElement(4, "h4");
        builder.AddContent(5, TranslateTxt("Choose Data Fields in the Same Order as They Appear in the Excel Sheet"));
        builder.AddContent(6, " \u00A0\u00A0");
        builder.CloseElement();
        builder.CloseElement();
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "account-name");
        builder.OpenElement(9, "div");
        builder.OpenComponent<SfDropDownList<string, ExcelColumn<TItem>>>(10);
        // Fields already in Values are filtered out by Field, so each field can be chosen only
        // once; each SKIP option is filtered out only once that same option is chosen.
        builder.AddAttribute(11, "DataSource", ColumnsList.Where(c => !Values.Any(v => v.Field == c.Field && (c.Field != "SKIP" || ReferenceEquals(v, c)))));
        // The placeholder names the next slot to fill. With two columns already chosen it reads
        // "Column no. 3".
        builder.AddAttribute(12, "Placeholder", $"{TranslateTxt("Column no")}. {Values.Count + 1}");
        builder.AddAttribute(13, "ChildContent", (RenderFragment)(dropDown =>
        {
            dropDown.OpenComponent<DropDownListFieldSettings>(14);
            // The option value is Field, while the shown text uses the Arabic header when the
            // layout is right-to-left.
            dropDown.AddAttribute(15, "Value", "Field");
            dropDown.AddAttribute(16, "Text", _languageHelper.IsRTL ? "HeaderTextAR" : "HeaderText");
            dropDown.CloseComponent();
            dropDown.OpenComponent<DropDownListEvents<string, ExcelColumn<TItem>>>(17);
            dropDown.AddAttribute(18, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<ExcelColumn<TItem>>>(this, AddField));
            dropDown.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.OpenElement(19, "div");
        builder.OpenComponent<SfButton>(20);
        builder.AddAttribute(21, "id", "Skip");
        builder.AddAttribute(22, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SkipColumn));
        builder.AddAttribute(23, "ChildContent", (RenderFragment)(button => button.AddContent(24, TranslateTxt("Skip Column"))));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(25, "div");
        builder.AddAttribute(26, "class", "row");
        builder.AddAttribute(27, "style", "margin-bottom: 1rem;");
        builder.OpenElement(28, "div");
        builder.OpenElement(29, "div");
        builder.AddAttribute(30, "class", "DisplayFlexFlowWrap");
        // Entries are numbered from 1 in list order, so the numbers follow any reorder or delete.
        foreach (var entry in Values.Enumerate())
        {
            var col = entry.Item;
            builder.OpenElement(31, "div");
            // Only the card under the pointer gets the active class, which shows where a drop will
            // land.
            builder.AddAttribute(32, "class", "parent parent-style " + (DragOverExcelColumn == col ? "active" : ""));
            // Browsers only allow a drop on an element whose dragover default is prevented.
            // Without this line, ondrop would never fire.
            builder.AddAttribute(33, "ondragover", "event.preventDefault();");
            builder.AddAttribute(34, "draggable", "true");
            // Each lambda captures its own col, so every card reports itself as the drag source or
            // target.
            builder.AddAttribute(35, "ondragstart", EventCallback.Factory.Create<DragEventArgs>(this, () => DragedExcelColumn = col));
            builder.AddAttribute(36, "ondragenter", EventCallback.Factory.Create<DragEventArgs>(this, () => HandleDragEnter(col)));
            builder.AddAttribute(37, "ondragleave", EventCallback.Factory.Create<DragEventArgs>(this, HandleDragLeave));
            builder.AddAttribute(38, "ondrop", EventCallback.Factory.Create<DragEventArgs>(this, HandleDrop));
            builder.OpenElement(39, "div");
            builder.AddAttribute(40, "class", "account-name");
            builder.AddContent(41, entry.Index + 1);
            builder.AddContent(42, " . ");
            // Header language is chosen here by LangCode, while the dropdown text above uses
            // IsRTL.
            if (_languageHelper.LangCode == "ar")
            {
                builder.AddContent(43, col.HeaderTextAR);
            }
            else
            {
                builder.AddContent(44, col.HeaderText);
            }
            builder.CloseElement();
            // Required columns get no delete icon, so once added they can only be reordered, not
            // removed.
            if (!col.IsRequired)
            {
                builder.OpenElement(45, "div");
                builder.AddAttribute(46, "class", "DisplayFlexSpaceBetween");
                builder.OpenElement(47, "div");
                builder.AddAttribute(48, "class", "delete-icon");
                builder.AddAttribute(49, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteField(col)));
                builder.OpenComponent<DeleteIcon>(50);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        // Below 900px wide, .master-grid is forced to a single column.
        builder.AddMarkupContent(51, "<style media=\"only screen and (max-width: 900px)\">\n\t.master-grid {\n\t\tgrid-template-columns: repeat(1,1fr);\n\t}\n</style>");
    }
}
