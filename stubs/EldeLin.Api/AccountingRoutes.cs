// Stand-in for the product's server: the accounting routes whose answer is not one stored list read as it stands (voucher lists, statements, references, assets).
using System.Globalization;
using System.Text.Json.Nodes;

namespace EldeLin.Api;

public static class AccountingRoutes
{
    /// <summary>The template the equity statement screen runs (ReportTemplateId=41).</summary>
    private const short EquityTemplate = 41;

    public static void MapAccounting(this WebApplication app)
    {
        // Payment and receipt vouchers are one list, so api/Disburesment/{id} opens either kind. The payment
        // vouchers' list and count take the document types their screen names (17 generated, 32 manual), the
        // receipt vouchers' list (api/DisburesmentSales) and count take 18 and 33.
        app.MapGet("api/{list:regex(^Disburesment(Sales)?$)}", (string list, HttpContext context, JsonStore data) =>
        {
            var query = context.Request.Query;
            var records = JsonStore.Filter(Vouchers(data, list.EndsWith("Sales")),
                query.Where(q => !q.Key.StartsWith('$')).Select(q => new KeyValuePair<string, string>(q.Key, q.Value.ToString()))).ToList();
            return StoreEndpoint.Json(DataManagerQuery.IsODataQuery(query) ? DataManagerQuery.ODataPage(records, query) : new JsonArray(records.ToArray<JsonNode>()));
        });
        app.MapGet("api/Disburesment/{count:regex(^(Purchase|Sale)Count$)}", (string count, JsonStore data) =>
        {
            var vouchers = Vouchers(data, count == "SaleCount");
            return StoreEndpoint.Json(new JsonObject
            {
                ["count"] = vouchers.Count,
                ["ints"] = new JsonArray(vouchers.Select(v => (JsonNode?)JsonValue.Create(Number(v, "id"))).ToArray()),
            });
        });

        // The statement screens run a template for a period: the lines of the template the query names, the
        // equity template's (api/EquityStatement) for 41, else the cash flow's own, in the cash flow line's form.
        // An equity line's amount is what its accounts moved in the ledger over the period, credit less debit.
        app.MapGet("api/CashFlowStatement/Report", (JsonStore data, short? ReportTemplateId, DateTime? DateFrom, DateTime? DateTo) =>
        {
            if (ReportTemplateId != EquityTemplate)
            {
                return StoreEndpoint.Json(new JsonArray(data.All("CashFlowStatement").ToArray<JsonNode>()));
            }
            var ledger = data.All("Ledger").Where(entry => DateTime.TryParse(Text(entry, "voucherDate"), CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)
                && (DateFrom is null || date >= DateFrom) && (DateTo is null || date.Date <= DateTo)).ToList();
            var lines = data.All("EquityStatement").Select(line =>
            {
                var accounts = (line[JsonStore.FieldName(line, "equityStatementAccounts") ?? ""] as JsonArray ?? new JsonArray()).OfType<JsonObject>().ToList();
                var ids = accounts.Select(a => Number(a, "accountId")).ToHashSet();
                return (JsonNode)new JsonObject
                {
                    ["id"] = Number(line, "id"),
                    ["cashFlowDescription"] = Text(line, "equityDescription"),
                    ["cashFlowDescriptionForeign"] = Text(line, "equityDescriptionForeign"),
                    ["isHeader"] = Text(line, "isHeader") == "true",
                    ["amount"] = ledger.Where(entry => ids.Contains(Number(entry, "accountId"))).Sum(entry => Number(entry, "credit") - Number(entry, "debit")),
                    ["cashFlowStatementsAccounts"] = new JsonArray(accounts.Select(a => a.DeepClone()).ToArray()),
                };
            });
            return StoreEndpoint.Json(new JsonArray(lines.ToArray()));
        });

        // The reconciliation's reference list: the point-of-sale invoices, each by its barcode and its amount.
        app.MapGet("api/PosConcil/Ref", (HttpContext context, JsonStore data, int? PageNumber, int? PageSize, string? SearchString) =>
        {
            var references = data.All("PosInvoices").Where(invoice => JsonStore.FieldName(invoice, "barcode") is not null)
                .Select(invoice => new JsonObject { ["id"] = Number(invoice, "id"), ["reference"] = Text(invoice, "barcode"), ["amount"] = Number(invoice, "amount") })
                .Where(r => string.IsNullOrEmpty(SearchString) || Text(r, "reference").Contains(SearchString, StringComparison.OrdinalIgnoreCase)).ToList();
            return StoreEndpoint.Json(StoreEndpoint.PageBody(references, Math.Max(PageNumber ?? 1, 1), PageSize > 0 ? PageSize.Value : 50));
        });

        // The asset form's depreciation types are the ones the depreciation types screen keeps.
        app.MapGet("api/FixedAssets/GetDepreciationTypes", (HttpContext context, JsonStore data) => StoreEndpoint.Handle(context, data, "FixedAssets/DepreciationTypes"));
        // A new asset is kept with the names of its category and depreciation type, which the assets' list shows.
        app.MapPost("api/FixedAssets", (JsonObject asset, JsonStore data) =>
        {
            var category = data.Find("AssetCategory", Text(asset, "assetCategoryId"));
            var type = data.Find("FixedAssets/DepreciationTypes", Text(asset, "depreciationTypeId"));
            asset["assetCategoryName"] = category is null ? null : Text(category, "categoryName");
            asset["depreciationTypeName"] = type is null ? null : Text(type, "typeName");
            asset["arabicDepreciationTypeName"] = type is null ? null : Text(type, "arabicTypeName");
            return StoreEndpoint.Json(data.Upsert("FixedAssets", asset));
        });
    }

    private static List<JsonObject> Vouchers(JsonStore data, bool receipts) =>
        data.All("Disburesment").Where(v => (receipts ? new[] { 18m, 33m } : new[] { 17m, 32m }).Contains(Number(v, "documentTypeId"))).ToList();

    private static string Text(JsonObject record, string name) => JsonStore.FieldName(record, name) is string field ? JsonStore.IdText(record[field]) : "";

    private static decimal Number(JsonObject record, string name) =>
        decimal.TryParse(Text(record, name), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value) ? value : 0;
}
