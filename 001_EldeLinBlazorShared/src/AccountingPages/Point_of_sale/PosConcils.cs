/*
 * Lists POS reconciliation headers in a paged grid by hosting the generic PagedListTemplate for
 * PosConcilHeader. The template receives a title, a screen code and id, the page and data routes,
 * and a column builder. PlGridColumns turns a language dictionary into a fragment that adds four
 * columns through AddColumn.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.Accounting;

namespace EldeLin.Blazor.Shared.AccountingPages.Point_of_sale
{
    /// <summary>
    /// Unlike the other pages here, this route sits outside the
    /// /Acc prefix.
    /// </summary>
    [Authorize]
    [Layout(typeof(AccountsLayout))]
    [Route("/PosConcil")]
    public class PosConcils : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PagedListTemplate<PosConcilHeader>>(0);
            builder.AddAttribute(1, "Title", "Pos Concilation");
            builder.AddAttribute(2, "ScreenCode", "JVR");
            builder.AddAttribute(3, "ScreenId", 123);
            builder.AddAttribute(4, "AllowPagination", true);
            builder.AddAttribute(5, "Route", "PosConcil");
            builder.AddAttribute(6, "DataRoute", "api/PosConcil");
            // The method group is converted to RenderFragment<Dictionary<string, string>> so that
            // the template can invoke it with its dictionary and get the column markup back.
            builder.AddAttribute(7, "PlGridColumns", (RenderFragment<Dictionary<string, string>>)PlGridColumns);
            builder.CloseComponent();
        }

        private RenderFragment PlGridColumns(Dictionary<string, string> langDictionary) => columns =>
        {
            // nameof ties each Field to the PosConcilHeader property, so renaming a property keeps
            // the column bound to it. Header texts are read from the dictionary by key.
            AddColumn(columns, 0, nameof(PosConcilHeader.VoucherCode), DictionaryExtension.GetValueOrDefault(langDictionary, "Vode"));
            AddColumn(columns, 3, nameof(PosConcilHeader.ExternalCode), DictionaryExtension.GetValueOrDefault(langDictionary, "Reference"));
            AddColumn(columns, 6, nameof(PosConcilHeader.Amount), DictionaryExtension.GetValueOrDefault(langDictionary, "Amount"));
            AddColumn(columns, 9, nameof(PosConcilHeader.Date), DictionaryExtension.GetValueOrDefault(langDictionary, "Date"));
        };

        /// <summary>
        /// Each call uses three consecutive sequence numbers starting at sequence, which is why the
        /// callers step by three (0–2, 3–5, 6–8, 9–11) and no two entries share a number.
        /// </summary>
        private static void AddColumn(RenderTreeBuilder columns, int sequence, string field, string headerText)
        {
            columns.OpenComponent<GridColumn>(sequence);
            columns.AddAttribute(sequence + 1, "Field", field);
            columns.AddAttribute(sequence + 2, "HeaderText", headerText);
            columns.CloseComponent();
        }
    }
}
