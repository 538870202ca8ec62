using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Inventory_Pages.DataImport.ExcelImportComponents;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.InventoryImports;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Popups;
using System.Globalization;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.ImportExcel
{
    /// <summary>
    /// Imports the lines of a transaction from an Excel sheet: a button opens the sheet import, whose
    /// rows (TRow, one string per column) become lines (TDetail) handed back to the page.
    /// </summary>
    public abstract class ImportGridBase<TRow, TDetail> : ComponentBase
    {
        [Parameter] public bool Enabled { get; set; } = true;
        [Parameter] public string HeaderText { get; set; }
        [Parameter] public Dictionary<string, string> PDictionary { get; set; }
        [Parameter] public EventCallback<IEnumerable<TDetail>> NewExcelStockDetail { get; set; }
        [Inject] public IToastService ToastService { get; set; }

        private bool DialogVisible { get; set; }

        protected abstract List<ExcelDataField> Columns();

        protected abstract TDetail ToDetail(TRow row);

        /// <summary>
        /// Hands the imported lines to the page.
        /// </summary>
        protected virtual Task Deliver(IEnumerable<TDetail> details) => NewExcelStockDetail.InvokeAsync(details);

        protected string TranslateTxt(string text) => PDictionary?.GetValueOrDefault(text) ?? text;

        /// <summary>
        /// A blank cell gives null; a cell that is not a number fails the whole import.
        /// </summary>
        protected static double? Number(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }
            if (double.TryParse(text.Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out double value))
            {
                return value;
            }
            throw new FormatException($"'{text}' is not a number");
        }

        protected static bool? YesNo(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }
            string value = text.Trim().ToLowerInvariant();
            return value is "1" or "true" or "yes" or "y" or "نعم";
        }

        protected static ExcelDataField Column(string field, string header, string headerAr, bool required = false)
            => new ExcelDataField { Field = field, HeaderText = header, HeaderTextAR = headerAr, IsRequired = required };

        /// <summary>
        /// The columns; the required ones, which the sheet selection starts with, take the sheet's first
        /// columns in their order.
        /// </summary>
        private List<ExcelDataField> SheetColumns()
        {
            var columns = Columns();
            var required = columns.Where(c => c.IsRequired).ToList();
            required.ForEach(c => c.Index = required.IndexOf(c));
            return columns;
        }

        /// <summary>
        /// A sheet whose rows leave a required column empty (a sheet without that column), or with a cell that
        /// is not a number, is refused with a warning, and the import stays open.
        /// </summary>
        private async Task Save(List<TRow> rows)
        {
            var missing = SheetColumns().FirstOrDefault(c => c.IsRequired && rows.Any(r => string.IsNullOrWhiteSpace(typeof(TRow).GetProperty(c.Field)?.GetValue(r) as string)));
            if (missing != null)
            {
                ToastService.ShowWarning($"{TranslateTxt("Missing column")}: {TranslateTxt(missing.HeaderText)}");
                return;
            }
            List<TDetail> details;
            try
            {
                details = rows.Select(ToDetail).ToList();
            }
            catch (FormatException ex)
            {
                ToastService.ShowWarning(ex.Message);
                return;
            }
            DialogVisible = false;
            await Deliver(details);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MdButton>(0);
            builder.AddAttribute(1, "IconClass", "fa-solid fa-file-excel");
            builder.AddAttribute(2, "IsDisabled", !Enabled);
            builder.AddAttribute(3, "OnClick", EventCallback.Factory.Create(this, () => DialogVisible = true));
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(content => content.AddContent(5, HeaderText ?? TranslateTxt("Import Excel"))));
            builder.CloseComponent();
            builder.OpenComponent<SfDialog>(6);
            builder.AddAttribute(7, "IsModal", true);
            builder.AddAttribute(8, "ShowCloseIcon", true);
            builder.AddAttribute(9, "Width", "900px");
            builder.AddAttribute(10, "Visible", DialogVisible);
            builder.AddAttribute(11, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => DialogVisible = value));
            builder.AddAttribute(12, "ChildContent", (RenderFragment)(dialog =>
            {
                if (DialogVisible)
                {
                    dialog.OpenComponent<InventoryExcelImport<TRow>>(13);
                    dialog.AddAttribute(14, "ColumnsList", SheetColumns());
                    dialog.AddAttribute(15, "OnSave", EventCallback.Factory.Create<List<TRow>>(this, Save));
                    dialog.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }
    }
}
