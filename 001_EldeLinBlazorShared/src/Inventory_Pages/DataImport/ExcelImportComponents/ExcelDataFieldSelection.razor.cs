/*
 * Renders a picker in which the user builds an ordered list of data fields that matches the column
 * order of an Excel sheet. The dropdown offers only fields not yet chosen. Picking one, or
 * pressing skip, appends an entry whose Index is the current count, which is the next position.
 * Arrow buttons swap an entry's Index with its neighbour's, and the delete icon removes a
 * non-required entry and closes the gap. Every change goes through RefreshSelectedColumns, which
 * hands the list back through SelectedColumnsListChanged and then fires OnChange.
 */
using EldeLin.Blazor.Shared.Services.InventoryServices;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.XlsIO;
using System.Text.Json;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.InventoryImports;

namespace EldeLin.Blazor.Shared.Inventory_Pages.DataImport.ExcelImportComponents;

public class ExcelDataFieldSelection : ComponentBase
{
    #region Properties
    /// <summary>
    /// IsRTL selects the Arabic or English texts and the arrow directions. LangCode "ar" selects
    /// which header text each chosen entry shows.
    /// </summary>
    [Inject] public LanguageHelper _languageHelper { get; set; } = null!;
    /// <summary>
    /// All fields that can be mapped. Entries with IsRequired are preselected on init and are
    /// rendered without a delete icon.
    /// </summary>
    [Parameter] public List<ExcelDataField> ColumnsList { get; set; } = new List<ExcelDataField>();
    /// <summary>
    /// Changed in place by the handlers below. Each entry's Index is its zero-based sheet position,
    /// and rendering sorts by Index rather than by list order.
    /// </summary>
    [Parameter] public List<ExcelDataField> SelectedColumnsList { get; set; } = new List<ExcelDataField>();
    [Parameter] public EventCallback<List<ExcelDataField>> SelectedColumnsListChanged { get; set; }
    [Parameter] public EventCallback OnChange { get; set; }
    #endregion

    #region Render
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex gap-2 flex-wrap align-items-center");
        builder.OpenElement(2, "div");
        builder.OpenElement(3, "h4");
        builder.OpenElement(4, "b");
        builder.AddContent(5, _languageHelper.IsRTL ? "حدد ترتيب حقول البيانات كما تظهر في ملف الاكسيل" : "Choose Data Fields in the Same Order as They Appear in the Excel Sheet");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(6, "\n    ");
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "d-flex");
        builder.OpenComponent<SfDropDownList<string, ExcelDataField>>(9);
        // Fields are matched by Field value, not by reference, so a field already in the selection
        // cannot be picked again.
        builder.AddAttribute(10, "DataSource", ColumnsList.Where(c => !SelectedColumnsList.Any(s => s.Field == c.Field)));
        // Shows the number of the next column, e.g. with 3 entries already chosen it reads "Column
        // no. 4".
        builder.AddAttribute(11, "Placeholder", $"{(_languageHelper.IsRTL ? "رقم الحقل" : "Column no")}. {SelectedColumnsList.Count() + 1}");
        builder.AddAttribute(12, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<DropDownListFieldSettings>(13);
            content.AddAttribute(14, "Value", "Field");
            // The item value is bound to Field, and the shown text is HeaderTextAR in RTL mode and
            // HeaderText otherwise.
            content.AddAttribute(15, "Text", _languageHelper.IsRTL ? "HeaderTextAR" : "HeaderText");
            content.CloseComponent();
            content.AddMarkupContent(16, "\n            ");
            content.OpenComponent<DropDownListEvents<string, ExcelDataField>>(17);
            // Choosing an item calls AddField instead of binding a value, so the dropdown works as
            // an "append" action.
            content.AddAttribute(18, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<ExcelDataField>>(this, AddField));
            content.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(19, "\n    ");
        builder.OpenElement(20, "div");
        builder.OpenComponent<MdButton>(21);
        builder.AddAttribute(22, "OnClick", EventCallback.Factory.Create(this, SkipColumn));
        builder.AddAttribute(23, "ChildContent", (RenderFragment)(content =>
            content.AddContent(24, _languageHelper.IsRTL ? "تخطي" : "SKIP")));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(25, "\n\n\n");

        builder.OpenElement(26, "div");
        builder.AddAttribute(27, "class", "m-4");
        builder.OpenElement(28, "div");
        builder.AddAttribute(29, "class", "d-flex gap-3 flex-wrap");
        // The icons swap in RTL so that "down" (toward a later column) points in the reading
        // direction: right in LTR, left in RTL.
        var shiftDownIcon = _languageHelper.IsRTL ? "fa-solid fa-left-long" : "fa-solid fa-right-long";
        var shiftUpIcon = _languageHelper.IsRTL ? "fa-solid fa-right-long" : "fa-solid fa-left-long";
        foreach (var column in SelectedColumnsList.OrderBy(c => c.Index))
        {
            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "d-flex gap-1 field-style");
            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "d-flex gap-2");
            // Index is zero-based, so it is shown plus one, e.g. Index 0 appears as "1 . ".
            builder.AddContent(34, column.Index + 1);
            builder.AddContent(35, " . ");
            if (_languageHelper.LangCode == "ar")
                builder.AddContent(36, column.HeaderTextAR);
            else
                builder.AddContent(37, column.HeaderText);
            builder.CloseElement();
            builder.AddMarkupContent(38, "\n                ");
            builder.OpenElement(39, "div");
            builder.AddAttribute(40, "class", "d-flex flex-column align-items-center");
            // The last position gets no shift-down arrow and position 0 gets no shift-up arrow,
            // e.g. with 3 entries Index 2 has only the up arrow.
            if (column.Index != SelectedColumnsList.Count() - 1)
            {
                builder.OpenElement(41, "span");
                builder.AddAttribute(42, "class", "arrow");
                // The lambda reads column.Index when clicked, so the arrow acts on that entry's
                // position at that moment.
                builder.AddAttribute(43, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShiftDown(column.Index)));
                builder.OpenElement(44, "i");
                builder.AddAttribute(45, "class", shiftDownIcon);
                builder.CloseElement();
                builder.CloseElement();
            }
            if (column.Index != 0)
            {
                builder.OpenElement(46, "span");
                builder.AddAttribute(47, "class", "arrow");
                builder.AddAttribute(48, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShiftUp(column.Index)));
                builder.OpenElement(49, "i");
                builder.AddAttribute(50, "class", shiftUpIcon);
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.AddMarkupContent(51, "\n                ");
            builder.OpenElement(52, "div");
            // Required fields get no delete icon, so they can only be reordered.
            if (!column.IsRequired)
            {
                builder.OpenElement(53, "div");
                builder.AddAttribute(54, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteField(column)));
                builder.OpenComponent<DeleteIcon>(55);
                builder.CloseComponent();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(56, "\n\n");
        // Line endings are normalized to "\n" so the style markup is the same whichever line
        // endings the source has.
        builder.AddMarkupContent(57, @"<style>
    .field-style {
        align-items: center;
        padding: 0.6rem 1rem;
        background-color: white;
        box-shadow: 0px 0px 6px #00000029;
        border: 1px solid #BCE0FD;
        border-radius: 7px;
        font-size: 1.2rem;
        width: fit-content;
    }

    .arrow {
        display: flex;
        align-items: center;
        justify-content: center;
        border-radius: 50%;
        width: 2rem;
        transition: 0.2s ease-in-out;
    }

        .arrow:hover {
            background-color: #BCE0FD;
        }
</style>".Replace("\r\n", "\n"));
    }
    #endregion

    #region LifeCycle
    protected override void OnInitialized()
    {
        try
        {
            Console.WriteLine("OnInitial");
            // When any field is required, SelectedColumnsList is replaced by a new list of only
            // the required fields, dropping what the parent passed in. The list is then reported
            // to the parent in either case.
            if (ColumnsList.Any(c => c.IsRequired))
                SelectedColumnsList = ColumnsList.Where(c => c.IsRequired).ToList();
            SelectedColumnsListChanged.InvokeAsync(SelectedColumnsList);
        }
        catch (Exception)
        {

            throw;
        }
    }

    protected override void OnParametersSet()
    {


    }
    #endregion
    #region functions
    /// <summary>
    /// Appends the chosen item with Index set to the count before adding, e.g. with 2 entries the
    /// new one gets Index 2.
    /// </summary>
    public void AddField(SelectEventArgs<ExcelDataField> args)
    {
        args.ItemData.Index = SelectedColumnsList.Count();
        SelectedColumnsList.Add(args.ItemData);
        RefreshSelectedColumns();
    }
    /// <summary>
    /// Adds a placeholder entry with Field "SKIP" that takes up a sheet column. It does not go
    /// through the dropdown filter, so several can be added.
    /// </summary>
    public void SkipColumn()
    {
        SelectedColumnsList.Add(new ExcelDataField { Field = "SKIP", HeaderText = "SKIP", HeaderTextAR="تخطي", Index = SelectedColumnsList.Count() });
        RefreshSelectedColumns();
    }
    /// <summary>
    /// Swaps Index with the entry at index + 1, e.g. A at 1 and B at 2 become A at 2 and B at 1. If
    /// either entry is missing, nothing moves, but the refresh still fires.
    /// </summary>
    public void ShiftDown(int? index)
    {
        var currentObject = SelectedColumnsList.FirstOrDefault(x => x.Index == index);
        var nextObject = SelectedColumnsList.FirstOrDefault(x => x.Index == index + 1);
        if (currentObject != null && nextObject != null)
        {
            currentObject.Index = currentObject.Index + 1;
            nextObject.Index = nextObject.Index - 1;
        }
        RefreshSelectedColumns();
    }
    /// <summary>
    /// Mirror of ShiftDown: swaps Index with the entry at index - 1 when both entries exist.
    /// </summary>
    public void ShiftUp(int? index)
    {
        var currentObject = SelectedColumnsList.FirstOrDefault(x => x.Index == index);
        var prevObject = SelectedColumnsList.FirstOrDefault(x => x.Index == index - 1);
        if (currentObject != null && prevObject != null)
        {
            currentObject.Index = currentObject.Index - 1;
            prevObject.Index = prevObject.Index + 1;
        }
        RefreshSelectedColumns();
    }
    /// <summary>
    /// Removes by reference, then lowers every higher Index by one, e.g. deleting 1 from 0,1,2,3
    /// leaves 0,1,2. Any other entry that shared the removed Index has its Index set to null.
    /// </summary>
    public void DeleteField(ExcelDataField col)
    {
        SelectedColumnsList.Remove(col);
        var oldindex = col.Index;
        foreach (var item in SelectedColumnsList)
        {
            if (item.Index == oldindex)
            {
                item.Index = null;
            }
            else if (item.Index > oldindex)
            {
                item.Index = item.Index - 1;
            }

        }
        RefreshSelectedColumns();
    }
    /// <summary>
    /// Neither callback is awaited; the parent gets the same list instance that the component keeps
    /// changing.
    /// </summary>
    public void RefreshSelectedColumns()
    {
        SelectedColumnsListChanged.InvokeAsync(SelectedColumnsList);
        OnChange.InvokeAsync();
    }
    #endregion
}
