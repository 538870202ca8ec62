/*
 * Lets the user map spreadsheet columns to data fields by building an ordered list over
 * ColumnsList. A DataField whose index is null is still offered in a dropdown, and a non-null
 * index is its zero-based position among the chosen columns. Picking from the dropdown or pressing
 * the skip button appends at the next free position, the arrows swap neighbours, and the delete
 * icon releases an entry and closes the gap. While only these handlers change indices, the chosen
 * ones stay 0..n-1 with no holes. State lives on the DataField objects themselves, which the
 * handlers mutate in place and the render tree reads back on each render.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.DropDowns;
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.Components;
using Syncfusion.Blazor.Buttons;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.InventoryImports;

namespace EldeLin.Blazor.Shared.Inventory_Pages.DataImport
{
    /// <summary>
    /// Only authorized users reach this component at /SelectDataFields, and it renders inside
    /// InventoryLayout.
    /// </summary>
    [Authorize]
    [Layout(typeof(InventoryLayout))]
    [Route("/SelectDataFields")]

    public class SelectDataFields : ComponentBase
    {

        [CascadingParameter]
        public Error Error { get; set; } = new();
        [Inject]
        public LanguageHelper _languageHelper { get; set; }
        [Inject]
        public IToastService ToastService { get; set; }
        [Parameter]
        public List<DataField> ColumnsList { get; set; } = new();
        [Parameter]
        public List<object> Uploadedlist { get; set; } = new();
        [Parameter]
        public object DataType { get; set; } = new();
        [Parameter]
        public RenderFragment ChildContent { get; set; }
        [Parameter]
        public bool show { get; set; }

        [Parameter]
        public Dictionary<string, string> PDictionary { get; set; } = new();
        /// <summary>
        /// A key missing from PDictionary yields null, not the key itself, so untranslated headings
        /// and labels render as empty text.
        /// </summary>
        public string TranslateTxt(string Txt)
        {
            return PDictionary.GetValueOrDefault(Txt);
        }

        [Parameter]
        public EventCallback<bool> showChanged { get; set; }
        [Parameter]
        public EventCallback<List<DataField>> ColumnsListChanged { get; set; }
        [Parameter]
        public EventCallback<List<object>> UploadedlistChanged { get; set; }
        public bool dic { get; set; }

        /// <summary>
        /// Runs whenever the parent supplies parameters, so every entry's FieldAR, including SKIP
        /// entries, is overwritten by the lookup of its Field each time. Any exception is passed to
        /// the cascaded Error handler together with the current text direction.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            try
            {
                ColumnsList.ForEach(p => {p.FieldAR=TranslateTxt(p.Field); });
                dic = true;
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }

        /// <summary>
        /// Appends the picked field at the end: its index becomes the count of already chosen
        /// entries. For example, with indices 0, 1 and 2 taken, the pick gets 3 and is shown as
        /// column 4.
        /// </summary>
        public void AddField(SelectEventArgs<DataField> args)
        {
            int n = ColumnsList.Where(c => c.index != null).Count();
            args.ItemData.index = n;
            show = false;
        }

        /// <summary>
        /// SKIP entries are only placeholders, so they are dropped from the list, while real fields
        /// go back to the dropdown with a null index. Either way the later positions shift down by
        /// one. For example, deleting index 1 out of 0..3 nulls it and turns 2 into 1 and 3 into 2.
        /// </summary>
        public void DeleteField(DataField col)
        {
            if (col.Field == "SKIP") //skip column should be removed from list
            {
                ColumnsList.Remove(col);
            }
            // Read after Remove on purpose: the removed object still holds its old index, so the
            // loop below can close the gap even though it no longer finds that entry.
            int? index = col.index;

            foreach (var item in ColumnsList)
            {
                if (item.index == index)
                {
                    item.index = null;
                }
                else if (item.index > index)
                {
                    item.index = item.index - 1;
                }
            }
            show = false;
            StateHasChanged();
        }

        /// <summary>
        /// Both neighbours are looked up before either index changes, so the swap cannot pick up
        /// the entry it just moved. For example, ShiftDown(1) turns 1 into 2 and 2 into 1. On the
        /// last position there is no index+1 entry and nothing changes.
        /// </summary>
        public void ShiftDown(int? index)
        {
            DataField itm1 = ColumnsList.FirstOrDefault(x => x.index == index);
            DataField itm2 = ColumnsList.FirstOrDefault(x => x.index == index + 1);

            if (itm1 != null && itm2 != null)
            {
                itm1.index = itm1.index + 1;
                itm2.index = itm2.index - 1;
            }
            show = false;
        }
        /// <summary>
        /// Mirror of ShiftDown: ShiftUp(2) turns 2 into 1 and 1 into 2. At position 0 nothing is
        /// found at -1, so nothing moves.
        /// </summary>
        public void ShiftUp(int? index)
        {
            DataField itm1 = ColumnsList.FirstOrDefault(x => x.index == index);
            DataField itm2 = ColumnsList.FirstOrDefault(x => x.index == index - 1);

            if (itm1 != null && itm2 != null)
            {
                itm1.index = itm1.index - 1;
                itm2.index = itm2.index + 1;
            }
            show = false;
        }

        /// <summary>
        /// Creates a new placeholder with a fixed label at the given position. The skip button
        /// passes the current chosen count, so the placeholder lands at the end, and several SKIP
        /// entries can coexist.
        /// </summary>
        public void SkipColumn(int index)
        {
            var col = new DataField() { Field = "SKIP", FieldAR = "تخطي", index = index };
            ColumnsList.Add(col);
        }

        /// <summary>
        /// The sequence numbers are fixed constants per call site and repeat on every loop pass,
        /// which is what Blazor's diff uses to match elements between renders. Any new element
        /// needs its own number.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "master-grid parent-style");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "account-name");
            builder.OpenElement(4, "h4");
            // The heading text comes from PDictionary and is followed by two non-breaking spaces.
            builder.AddContent(5, TranslateTxt("Choose Data Fields in the Same Order as They Appear in the Excel Sheet"));
            builder.AddContent(6, " \u00A0\u00A0");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "account-name");

            builder.OpenElement(9, "div");
            builder.OpenComponent<SfDropDownList<string, DataField>>(10);
            // Only unchosen fields are offered. The placeholder gives the 1-based number of the
            // next column: with two chosen it reads the translated "Column no" followed by ". 3".
            builder.AddAttribute(11, "DataSource", ColumnsList.Where(c => c.index == null).ToList());
            builder.AddAttribute(12, "Placeholder", $"{TranslateTxt("Column no")}. {ColumnsList.Where(c => c.index != null).Count() + 1}");
            builder.AddAttribute(13, "ChildContent", (RenderFragment)(fieldsBuilder =>
            {
                fieldsBuilder.OpenComponent<DropDownListFieldSettings>(14);
                // The dropdown keys items by Field but displays FieldAR, the translated name
                // filled in when parameters were set.
                fieldsBuilder.AddAttribute(15, "Value", "Field");
                fieldsBuilder.AddAttribute(16, "Text", "FieldAR");
                fieldsBuilder.CloseComponent();
                fieldsBuilder.OpenComponent<DropDownListEvents<string, DataField>>(17);
                fieldsBuilder.AddAttribute(18, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<DataField>>(this, AddField));
                fieldsBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(19, "div");
            builder.OpenComponent<SfButton>(20);
            builder.AddAttribute(21, "id", "Skip");
            // The count is evaluated inside the lambda, so it reflects the list at click time, not
            // at render time.
            builder.AddAttribute(22, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SkipColumn(ColumnsList.Where(c => c.index != null).Count())));
            builder.AddAttribute(23, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(24, TranslateTxt("Skip Column"))));
            builder.CloseComponent();
            builder.CloseElement();

            // Closes the field-picker row, then the outer grid div.
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "row");
            builder.AddAttribute(27, "style", "margin-bottom: 1rem;");
            builder.OpenElement(28, "div");
            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "DisplayFlexFlowWrap");

            // In right-to-left layouts the arrow icons are swapped so "next" still points in the
            // reading direction.
            string nextArrowClass = "fa-solid fa-right-long";
            string previousArrowClass = "fa-solid fa-left-long";
            if (_languageHelper.IsRTL)
            {
                nextArrowClass = "fa-solid fa-left-long";
                previousArrowClass = "fa-solid fa-right-long";
            }

            // Only chosen entries are listed, in index order, and each card shows its index plus
            // one.
            foreach (var col in ColumnsList.Where(c => c.index != null).OrderBy(c => c.index))
            {
                builder.OpenElement(31, "div");
                builder.AddAttribute(32, "class", "parent parent-style");

                builder.OpenElement(33, "div");
                builder.AddAttribute(34, "class", "account-name");
                builder.AddContent(35, col.index + 1);
                builder.AddContent(36, " . ");
                // Arabic shows the translated FieldAR. Every other language shows the raw Field
                // value.
                if (_languageHelper.LangCode == "ar")
                {
                    builder.AddContent(37, col.FieldAR);
                }
                else
                {
                    builder.AddContent(38, col.Field);
                }
                builder.CloseElement();

                builder.AddMarkupContent(39, "<div style=\" width: 3rem;\"></div>");

                builder.OpenElement(40, "div");
                builder.AddAttribute(41, "class", "DisplayFlexSpaceBetween");
                builder.OpenElement(42, "div");
                builder.AddAttribute(43, "class", "DisplayFlexDirCol");

                // Computed from the chosen count, e.g. 3 chosen gives 2. The last card gets no
                // next arrow and the first no previous arrow, so the shift handlers are not
                // offered at the ends.
                int lastIndex = ColumnsList.Where(c => c.index != null).Count() - 1;
                if (col.index != lastIndex)
                {
                    builder.OpenElement(44, "span");
                    builder.AddAttribute(45, "class", "arrow");
                    // col is a fresh variable on each iteration, and col.index is read when
                    // clicked, so each arrow acts on its own card's current position.
                    builder.AddAttribute(46, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShiftDown(col.index)));
                    builder.OpenElement(47, "i");
                    builder.AddAttribute(48, "class", nextArrowClass);
                    builder.CloseElement();
                    builder.CloseElement();
                }
                if (col.index != 0)
                {
                    builder.OpenElement(49, "span");
                    builder.AddAttribute(50, "class", "arrow");
                    builder.AddAttribute(51, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShiftUp(col.index)));
                    builder.OpenElement(52, "i");
                    builder.AddAttribute(53, "class", previousArrowClass);
                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.CloseElement();

                builder.AddMarkupContent(54, " \n                        &nbsp;&nbsp;\n");

                // Required fields get no delete icon, so they can only be reordered, never
                // returned to the dropdown.
                if (!col.isrequired)
                {
                    builder.OpenElement(55, "div");
                    builder.AddAttribute(56, "class", "delete-icon");
                    builder.AddAttribute(57, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteField(col)));
                    builder.OpenComponent<DeleteIcon>(58);
                    builder.CloseComponent();
                    builder.CloseElement();
                }
                builder.CloseElement();

                builder.CloseElement();
            }

            // Closes the inner wrappers and then the row div opened for the card list.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Both style blocks are emitted on every render. The second one switches the grid to a
            // single column on screens up to 900px wide.
            builder.AddMarkupContent(59, "<style>\n    .DisplayFlex{\n        display: flex;\n        justify-content: flex-start;\n    }\n\n    .DisplayFlexFlowWrap{\n        display: flex;\n        flex-flow: wrap;\n    }\n\n    .DisplayFlexSpaceBetween{\n        display: flex;\n        justify-content: space-between;\n        align-items: center;\n    }\n\n    .DisplayFlexDirCol {\n        display: flex;\n        flex-direction: column;\n        align-items: center;\n    }\n\n    .parent {\n        display: flex;\n    }\n\n    .parent-style{\n        align-items: center;\n        justify-content: space-between;\n        padding: 0.5rem 1rem;\n        background-color: white;\n        box-shadow: 0px 0px 6px #00000029;\n        border: 1px solid #BCE0FD;\n        border-radius: 7px;\n        margin-bottom: 0.5rem;\n        font-size: 1.2rem;\n        font-weight: bold;\n        color: black;\n        width: fit-content;\n    }\n\n    .account-name {\n        display: flex;\n        align-items: center;\n        gap: 1rem;\n    }\n\n    #Skip.e-btn, .e-css.e-btn {\n        cursor: pointer;\n        border-radius: 10px;\n        font-size: 1.5rem;\n        margin: 10px;\n    }\n\n    .arrow {\n        display: flex;\n        align-items: center;\n        justify-content: center;\n        border-radius: 50%;\n        width: 2rem;\n        transition: 0.2s ease-in-out;\n    }\n\n        .arrow:hover {\n            background-color: #BCE0FD;\n        }\n\n    .bottomBorder {\n        margin: 1rem;\n        border-bottom: 1px solid #BCE0FD;\n    }\n\n    .FlexStart {\n        align-items: center;\n        display: flex;\n        justify-content: flex-start;\n    }\n\n    .FlexEnd {\n        align-items: center;\n        display: flex;\n        justify-content: flex-end;\n    }\n\n    input[type=\"file\"] {\n        display: none;\n    }\n\n    .custom-file-upload {\n        border: 1px solid #2699FB;\n        padding: 10px 20px;\n        cursor: pointer;\n        border-radius: 10px;\n        background-color: #2699FB;\n        color: white;\n        font-size: 1.5rem;\n        margin: 10px;\n    }\n\n    .master-grid {\n        white-space: nowrap;\n        display: grid;\n        grid-template-columns: repeat(2,minmax(min-content,350px));\n        gap: 0 1rem;\n    }\n</style>\n\n");
            builder.AddMarkupContent(60, "<style media=\"only screen and (max-width: 900px)\">\n    .master-grid {\n        grid-template-columns: repeat(1,1fr);\n    }\n</style>");
        }
    }
}
