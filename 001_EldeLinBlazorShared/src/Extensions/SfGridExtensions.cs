using System;
using System.Collections.Generic;
using System.Globalization;
using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared;

using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.Extensions;

public static class SfGridExtensions
{
    /// <summary>
    /// Builds an OData-style "$filter=...&amp;" fragment, the expression URL-encoded, from the grid's
    /// current filter columns. A null delegate gives an empty string; a grid with no filters still
    /// gives "$filter=&amp;".
    /// </summary>
    public static string GetFilterString<TValue>(this Func<SfGrid<TValue>> GetGrid)
    {
        if (GetGrid == null)
            return string.Empty;

        var grid = GetGrid();
        String Predicate = String.Empty;
        var Columns = grid?.FilterSettings?.Columns ?? new List<GridFilterColumn>();

        foreach (var item in Columns)
        {
            var Cond = item.Operator.ToString();
            // A text value is quoted with its own quotes doubled and keeps its case; a number or
            // flag stays bare, written in the invariant culture.
            var Value = item.Value is string ? $"'{item.Value.ToString().Replace("'", "''")}'" : Convert.ToString(item.Value, CultureInfo.InvariantCulture)?.ToLower();
            // A DateTime filter value is shifted back one day and written as an OData datetime
            // literal. The column's stored Value is left as it is.
            if(item.Value is DateTime)
            {
                DateTime dateTime = (DateTime)item.Value;
                DateTime modifiedDateTime = dateTime.AddDays(-1);

                string formattedDateTime = modifiedDateTime.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);
                Value = $"datetime'{formattedDateTime}'";
            }
            // Only the six comparison operators are mapped to short codes; any other operator
            // keeps its enum name as Cond.
            switch (item.Operator.ToString())
            {
                case "Equal": Cond = "eq"; break;
                case "NotEqual": Cond = "ne"; break;
                case "LessThan": Cond = "lt"; break;
                case "LessThanOrEqual": Cond = "le"; break;
                case "GreaterThan": Cond = "gt"; break;
                case "GreaterThanOrEqual": Cond = "ge"; break;
            }

            // Each column after the first is joined with its own Predicate value, such as "and" or
            // "or".
            if (!Predicate.IsNullOrEmpty())
            {
                Predicate+= $" {item.Predicate} ";
            }
            // Text operators lower-case both the field and the value so the match ignores case.
            // With field Name and value "Ab", StartsWith gives "(startswith(tolower(Name),'ab'))".
            if (item.Operator.ToString() == "StartsWith" || item.Operator.ToString() == "EndsWith")
                Predicate += $"({item.Operator.ToString().ToLower()}(tolower({item.Field}),'{item.Value?.ToString()?.ToLower()?.Replace("'", "''")}'))";
            
            else if (item.Operator.ToString() == "Contains")
                Predicate += $"(substringof('{item.Value?.ToString()?.ToLower()?.Replace("'", "''")}',tolower({item.Field})))";
            
            else
                Predicate += $"({item.Field} {Cond} {Value})";
        }

        return $"$filter={Uri.EscapeDataString(Predicate)}&";
    }
}
