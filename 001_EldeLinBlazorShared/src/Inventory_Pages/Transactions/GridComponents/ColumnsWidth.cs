/*
 * Supplies grid column widths as strings, looked up by field name through reflection over the
 * public constants.
 */
using System.Reflection;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;

public class ColumnsWidth
{
    public const string LineNumber = "55";
    public const string ProductName = "280";
    public const string ProductCode = "172";
    public const string CategoryName = "190";
    public const string UnitOfMeasuresId = "170";
    public const string UnitName = "170";
    public static string GetColumnWidth(string field)
    {
        foreach (var prop in typeof(ColumnsWidth).GetFields(BindingFlags.Static | BindingFlags.Public))
        {
            // The name must match exactly and case-sensitively: "UnitName" gives "170", while
            // "unitname" or any unknown field gives "50".
            if (prop.Name == field)
                return prop.GetValue(null)?.ToString() ?? "50";
        }
        return "50";
    }
}
