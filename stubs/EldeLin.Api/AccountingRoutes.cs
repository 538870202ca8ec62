// Stand-in for the product's server: the accounting routes whose answer is not one stored list read as it stands (voucher lists, the vouchers made from receipts and their lines, statements and reports, the dashboard, references, assets, attendance records).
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
        // A cash flow line's is what its accounts moved over the period (a closing balance line: their balance at
        // its end), debit less credit on a debit line, credit less debit on the others; a header's sums its lines.
        app.MapGet("api/CashFlowStatement/Report", (JsonStore data, short? ReportTemplateId, DateTime? DateFrom, DateTime? DateTo) =>
        {
            if (ReportTemplateId != EquityTemplate)
            {
                var cashFlow = data.All("CashFlowStatement").ToList();
                var moved = Movements(data, DateFrom, DateTo, null);
                var closing = Movements(data, null, DateTo, null);
                decimal Amount(JsonObject line)
                {
                    if (Text(line, "isHeader") == "true")
                    {
                        return cashFlow.Where(child => Text(child, "parentId") == Text(line, "id")).Sum(Amount);
                    }
                    var ids = (line[JsonStore.FieldName(line, "cashFlowStatementsAccounts") ?? ""] as JsonArray ?? new JsonArray())
                        .OfType<JsonObject>().Select(a => Number(a, "accountId")).ToHashSet();
                    decimal net = (Text(line, "cashFlowBalanceTypeId") == "2" ? closing : moved)
                        .Where(entry => ids.Contains(Number(entry, "accountId"))).Sum(entry => Number(entry, "debit") - Number(entry, "credit"));
                    return Text(line, "isDebit") == "true" ? net : -net;
                }
                return StoreEndpoint.Json(new JsonArray(cashFlow.Select(line =>
                {
                    var copy = (JsonObject)line.DeepClone();
                    copy["amount"] = Amount(line);
                    return (JsonNode)copy;
                }).ToArray()));
            }
            var ledger = Movements(data, DateFrom, DateTo, null);
            var lines = data.All("EquityStatement").Select(line =>
            {
                var ids = (line[JsonStore.FieldName(line, "equityStatementAccounts") ?? ""] as JsonArray ?? new JsonArray()).OfType<JsonObject>().Select(a => Number(a, "accountId")).ToHashSet();
                return (JsonNode)new JsonObject
                {
                    ["id"] = Number(line, "id"),
                    ["cashFlowDescription"] = Text(line, "equityDescription"),
                    ["cashFlowDescriptionForeign"] = Text(line, "equityDescriptionForeign"),
                    ["isHeader"] = Text(line, "isHeader") == "true",
                    ["amount"] = ledger.Where(entry => ids.Contains(Number(entry, "accountId"))).Sum(entry => Number(entry, "credit") - Number(entry, "debit")),
                };
            });
            return StoreEndpoint.Json(new JsonArray(lines.ToArray()));
        });

        // The ledger as /ReportsGeneralLedger and the reports' ledger pop-ups ask for it: the rows of an account and those
        // under it (accountId, or SearchAccount on the all-accounts ledger, accountId=0), of the period, cost centre and
        // partner asked for, in date order, each with its balance; with the opening asked for, each account's balance
        // before the period comes first as a transferred balance (voucher "OB"). A print request brings the PDF of the rows.
        // The screen sends every value, those it leaves unset empty.
        app.MapGet("api/Ledger", (HttpContext context, JsonStore data) =>
        {
            var query = context.Request.Query;
            int Id(string name) => int.TryParse(query[name], out int id) ? id : 0;
            bool Flag(string name) => bool.TryParse(query[name], out bool flag) && flag;
            DateTime? Day(string name) => DateTime.TryParse(query[name], CultureInfo.InvariantCulture, DateTimeStyles.None, out var day) ? day : null;
            DateTime? from = Day("DateFrom"), to = Day("DateTo");
            int asked = Id("accountId") > 0 ? Id("accountId") : Id("SearchAccount");
            var accounts = asked > 0 ? Tree(data).Where(a => Number(a.Account, "id") == asked).SelectMany(a => a.Ids).ToHashSet() : null;
            string? partner = Id("PartnerId") > 0 ? data.Find("Partner", Id("PartnerId").ToString(CultureInfo.InvariantCulture)) is JsonObject found ? Text(found, "partnerName") : "" : null;
            var rows = Movements(data, null, to, Id("CostCentreId") is > 0 and var centre ? centre : null).Where(entry => (accounts is null || accounts.Contains(Number(entry, "accountId")))
                && (partner is null || Text(entry, "partner").Equals(partner, StringComparison.OrdinalIgnoreCase))).OrderBy(Date).ToList();
            var earlier = rows.Where(entry => Set(from) && Date(entry) < from!.Value.Date).ToList();
            var opening = !Flag("IncludeOpening") ? Enumerable.Empty<JsonObject>() : earlier.GroupBy(entry => Number(entry, "accountId")).Select(account =>
            {
                decimal net = account.Sum(entry => Number(entry, "debit") - Number(entry, "credit"));
                return new JsonObject
                {
                    ["id"] = -account.Key,
                    ["accountId"] = account.Key,
                    ["codeAndName"] = Text(account.First(), "codeAndName"),
                    ["voucherNumber"] = "OB",
                    ["voucherDetailsDiscription"] = "transferred Balance",
                    ["voucherDate"] = from!.Value.Date,
                    ["debit"] = Math.Max(net, 0),
                    ["credit"] = Math.Max(-net, 0),
                };
            });
            var lines = opening.Concat(rows.Except(earlier)).Select(entry =>
            {
                entry["balance"] = Number(entry, "debit") - Number(entry, "credit");
                return entry;
            }).ToList();
            return StoreEndpoint.Json(Flag("PrintReport") || Flag("IsPrint") ? JsonValue.Create(Convert.ToBase64String(SimplePdf.Of("General Ledger", lines))) : new JsonArray(lines.ToArray<JsonNode>()));
        });

        // The trial balance of the chart of accounts (api/FinancialReports/TrialBalance): each account's net balance
        // before the period (opening), its debits and credits within it (current) and its net balance at its end
        // (closing), from the ledger rows of the cost centre asked for; a group sums the accounts under it. An account
        // with no figure is left out unless zero balances are asked for. A print request brings the PDF as well.
        app.MapGet("api/FinancialReports/TrialBalance", (JsonStore data, DateTime? DateFrom, DateTime? DateTo, int? CostCentreId, bool? IncludeZeroBalances, bool? PrintReport) =>
        {
            var ledger = Movements(data, null, DateTo, CostCentreId);
            var opening = ledger.Where(entry => Set(DateFrom) && Date(entry) < DateFrom).ToList();
            var current = ledger.Except(opening).ToList();
            var lines = new List<JsonObject>();
            foreach (var (account, ids) in Tree(data))
            {
                var (openingDebit, openingCredit) = Sums(opening, ids);
                var (debit, credit) = Sums(current, ids);
                decimal before = openingDebit - openingCredit, after = before + debit - credit;
                if (IncludeZeroBalances != true && before == 0 && debit == 0 && credit == 0)
                {
                    continue;
                }
                lines.Add(new JsonObject
                {
                    ["id"] = Number(account, "id"),
                    ["accountName"] = Text(account, "accountName"),
                    ["accountName2"] = Text(account, "accountName2"),
                    ["codeAndName"] = Text(account, "codeAndName"),
                    ["isGroup"] = Text(account, "isGroup") == "true",
                    ["debitOpening"] = Math.Max(before, 0),
                    ["creditOpening"] = Math.Max(-before, 0),
                    ["debitCurrent"] = debit,
                    ["creditCurrent"] = credit,
                    ["debitClosing"] = Math.Max(after, 0),
                    ["creditClosing"] = Math.Max(-after, 0),
                });
            }
            return StoreEndpoint.Json(Report(data, "Trial Balance", lines, PrintReport == true));
        });

        // The balance sheet or the income statement (api/FinancialReports/FinancialReport), each account's debits,
        // credits and balance on its own side, from the ledger rows of the cost centre asked for. The balance sheet
        // holds the accounts of the roots below revenue (assets, liabilities, equity) as of the period's end, and the
        // profit that revenue and expense accounts made until then as an equity line, so that both sides balance; the
        // income statement holds the revenue and expense accounts' movement within the period.
        app.MapGet("api/FinancialReports/FinancialReport", (JsonStore data, string? FinancialReportType, DateTime? DateFrom, DateTime? DateTo, int? CostCentreId, bool? IncludeZeroBalances, bool? PrintReport) =>
        {
            bool income = FinancialReportType is "1" or "IncomeStatement";
            var ledger = Movements(data, income ? DateFrom : null, DateTo, CostCentreId);
            var lines = new List<JsonObject>();
            foreach (var (account, ids) in Tree(data).Where(a => (Number(a.Account, "rootAccountId") >= RevenueRoot) == income))
            {
                var (debit, credit) = Sums(ledger, ids);
                if (IncludeZeroBalances != true && debit == 0 && credit == 0)
                {
                    continue;
                }
                lines.Add(FinancialLine(account, debit, credit));
            }
            if (!income)
            {
                var results = Tree(data).Where(a => Number(a.Account, "rootAccountId") >= RevenueRoot).SelectMany(a => a.Ids).ToHashSet();
                var (debit, credit) = Sums(ledger, results);
                lines.Add(FinancialLine(new JsonObject
                {
                    ["id"] = 0,
                    ["accountName"] = "Profit for the period",
                    ["accountName2"] = "ربح الفترة",
                    ["codeAndName"] = "Profit for the period",
                    ["rootAccountId"] = EquityRoot,
                    ["isDebitAccount"] = false,
                }, debit, credit));
            }
            return StoreEndpoint.Json(Report(data, income ? "Income Statement" : "Balance Sheet", lines, PrintReport == true));
        });

        // The accounting dashboard's cards: the balances of the cash funds' and bank accounts' ledger accounts, and of
        // the receivable and payable accounts (the account types its cards open VoucherDetails with, 3 and 9) with the
        // number of vouchers posted to them; and what the stored invoices and bills that are overdue still owe, and how
        // many they are: those posted and not (or partly) paid whose due date is before today, each its total less what was paid.
        app.MapGet("api/AccDashboard/Cards", (JsonStore data) =>
        {
            var ledger = data.All("Ledger");
            decimal Balance(IEnumerable<decimal> accounts)
            {
                var (debit, credit) = Sums(ledger, accounts.ToHashSet());
                return debit - credit;
            }
            int Posted(byte type) => ledger.Where(entry => OfType(data, type).Contains(Number(entry, "accountId"))).Select(entry => Text(entry, "voucherHeaderId")).Distinct().Count();
            List<decimal> Overdue(string list) => data.All(list)
                .Where(document => Number(document, "statusId") is PostedStatus or PartlyPaidStatus
                    && DateTime.TryParse(Text(document, "dueDate"), CultureInfo.InvariantCulture, DateTimeStyles.None, out var due) && due.Date < DateTime.Today)
                .Select(document => Number(document, "total") - Number(document, "amountPaid")).Where(owed => owed > 0).ToList();
            var (receivablesDue, payablesDue) = (Overdue("Invoice"), Overdue("Bill"));
            var (currency, format) = Currency(data);
            return StoreEndpoint.Json(new JsonObject
            {
                ["cash"] = Balance(data.All("CashFund").Select(fund => Number(fund, "accountId"))),
                ["bank"] = Balance(data.All("BankAcc").Select(account => Number(account, "accountId"))),
                ["currency"] = currency,
                ["currencyFormat"] = format,
                ["receivables"] = Balance(OfType(data, ReceivableType)),
                ["receivablesCount"] = Posted(ReceivableType),
                ["payables"] = -Balance(OfType(data, PayableType)),
                ["payablesCount"] = Posted(PayableType),
                ["receivablesDue"] = receivablesDue.Sum(),
                ["receivablesDueCount"] = receivablesDue.Count,
                ["payablesDue"] = payablesDue.Sum(),
                ["payablesDueCount"] = payablesDue.Count,
            });
        });

        // The dashboard's chart: for each month of the active company's financial year, what the revenue accounts
        // earned and the expense accounts cost in the ledger, and the profit between them.
        app.MapGet("api/AccDashboard/Chart", (JsonStore data) =>
        {
            var company = data.All("Company").FirstOrDefault() ?? new JsonObject();
            DateTime start = DateTime.TryParse(Text(company, "startDate"), CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : new DateTime(DateTime.Today.Year, 1, 1);
            var months = Enumerable.Range(0, 12).Select(i => start.AddMonths(i)).Select(month =>
            {
                var (revenues, expenses) = Results(data, month, month.AddMonths(1).AddDays(-1));
                return (JsonNode)new JsonObject
                {
                    ["month"] = month.ToString("MMM", CultureInfo.InvariantCulture),
                    ["fullNameMonth"] = month.ToString("MMMM", CultureInfo.InvariantCulture),
                    ["expenses"] = expenses,
                    ["revenues"] = revenues,
                    ["profit"] = revenues - expenses,
                };
            });
            return StoreEndpoint.Json(new JsonArray(months.ToArray()));
        });

        // A card's details (api/AccDashboard/VoucherDetails?Type=3): the ledger rows of the accounts of that type, a page at a time.
        app.MapGet("api/AccDashboard/VoucherDetails", (JsonStore data, byte? Type, int? PageNumber, int? PageSize, string? SearchString) =>
        {
            var accounts = data.All("ChartOfAccounts").Where(account => Number(account, "accountTypeId") == Type).ToDictionary(account => Number(account, "id"));
            string currency = Currency(data).Name;
            var details = data.All("Ledger").Where(entry => accounts.ContainsKey(Number(entry, "accountId"))).Select(entry => new JsonObject
            {
                ["id"] = Number(entry, "id"),
                ["account"] = Text(accounts[Number(entry, "accountId")], "accountName"),
                ["date"] = Text(entry, "voucherDate"),
                ["partnerName"] = Text(entry, "partner"),
                ["description"] = Text(entry, "voucherDetailsDiscription"),
                ["debit"] = Number(entry, "debit"),
                ["credit"] = Number(entry, "credit"),
                ["currencyName"] = currency,
                ["fxAmount"] = Number(entry, "debit") + Number(entry, "credit"),
            });
            return Page(details, PageNumber, PageSize, SearchString);
        });

        // The dashboard's recent transactions: the stored invoices and bills of the status asked for, newest first, a page
        // at a time; its status list holds the statuses they are in, and its pie charts count them per status.
        app.MapGet("api/AccDashboard/RecentTransactions", (JsonStore data, byte? StatusId, int? PageNumber, int? PageSize, string? SearchString) =>
        {
            return Page(Transactions(data).Where(t => StatusId is null || Number(t, "statusId") == StatusId), PageNumber, PageSize, SearchString);
        });
        app.MapGet("api/AccDashboard/Status", (JsonStore data) => StoreEndpoint.Json(new JsonArray(Transactions(data)
            .GroupBy(t => Number(t, "statusId")).OrderBy(status => status.Key)
            .Select(status => (JsonNode)new JsonObject { ["id"] = status.Key, ["statusName"] = Text(status.First(), "status") }).ToArray())));
        app.MapGet("api/AccDashboard/PieChart", (JsonStore data) =>
        {
            var transactions = Transactions(data);
            JsonArray Count(decimal type) => new(transactions.Where(t => Number(t, "typeId") == type).GroupBy(t => Text(t, "status"))
                .Select(status => (JsonNode)new JsonObject { ["status"] = status.Key, ["count"] = status.Count() }).ToArray());
            return StoreEndpoint.Json(new JsonObject { ["bills"] = Count(BillType), ["invoices"] = Count(InvoiceType) });
        });

        // The small business dashboard's cards: what revenue earned, expenses cost and the profit between them this month,
        // and what customers owe (the receivable accounts' balance) at its end, each beside the same for last month.
        app.MapGet("api/SMBDashboard/DataCards", (JsonStore data) =>
        {
            var start = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            var (revenues, expenses) = Results(data, start, start.AddMonths(1).AddDays(-1));
            var (revenuesBefore, expensesBefore) = Results(data, start.AddMonths(-1), start.AddDays(-1));
            decimal Owed(DateTime until)
            {
                var (debit, credit) = Sums(Movements(data, null, until, null), OfType(data, ReceivableType));
                return debit - credit;
            }
            JsonObject Card(decimal amount, decimal before) => new() { ["amount"] = amount, ["amountBefore"] = before };
            return StoreEndpoint.Json(new JsonObject
            {
                ["currencyName"] = Currency(data).Name,
                ["sales"] = Card(revenues, revenuesBefore),
                ["balanceNotPaid"] = Card(Owed(start.AddMonths(1).AddDays(-1)), Owed(start.AddDays(-1))),
                ["expenses"] = Card(expenses, expensesBefore),
                ["profit"] = Card(revenues - expenses, revenuesBefore - expensesBefore),
            });
        });

        // The categories most sold (the delivery notes' lines) and bought (the goods received notes'): the quantities of
        // the stored documents' lines, per the category of their product, most first.
        app.MapGet("api/SMBDashboard/{top:regex(^TopCategory(Sales|Purchase)$)}", (string top, JsonStore data) =>
        {
            var categories = Products(data).ToLookup(product => Number(product, "id"), product => Category(data, product));
            var lines = data.All("Grn").Where(document => Number(document, "documentTypeId") == (top.EndsWith("Sales") ? DeliveryNoteType : ReceivedType))
                .SelectMany(document => Records.Lines(document).SelectMany(list => list.OfType<JsonObject>()));
            return StoreEndpoint.Json(new JsonArray(lines.GroupBy(line => categories[Number(line, "productId")].FirstOrDefault() ?? "").Where(category => category.Key != "")
                .Select(category => new JsonObject { ["categoryName"] = category.Key, ["count"] = category.Sum(line => Number(line, "qty")) })
                .OrderByDescending(category => Number(category, "count")).ToArray<JsonNode>()));
        });

        // The products out of stock, or at or below the least quantity an active reorder setting keeps of them; and the
        // products whose expiry date has come. Each a page at a time.
        app.MapGet("api/SMBDashboard/{list:regex(^(ProductLowQty|ExpiredProduct)$)}", (string list, JsonStore data, int? PageNumber, int? PageSize, string? SearchString) =>
        {
            var reorder = data.All("ProductReorder").Where(setting => Text(setting, "isActive") != "false").ToLookup(setting => Number(setting, "productId"), setting => Number(setting, "minQty"));
            DateTime? Expiry(JsonObject product) => DateTime.TryParse(Text(product, "expiryDate"), CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : null;
            var rows = data.All("Product").Where(product => list == "ExpiredProduct" ? Expiry(product) <= DateTime.Today
                    : Number(product, "stock") <= reorder[Number(product, "id")].DefaultIfEmpty(0).Max())
                .Select(product => new JsonObject
                {
                    ["productName"] = Text(product, "productName"),
                    ["productBarcode"] = new[] { "barcode", "sku", "productCode" }.Select(field => Text(product, field)).FirstOrDefault(code => code != "") ?? "",
                    ["qty"] = Number(product, "stock"),
                    ["expireDate"] = Expiry(product),
                });
            return Page(rows, PageNumber, PageSize, SearchString);
        });

        // The reconciliation's reference list: the point-of-sale invoices, each by its barcode and its amount.
        app.MapGet("api/PosConcil/Ref", (JsonStore data, int? PageNumber, int? PageSize, string? SearchString) =>
        {
            var references = data.All("PosInvoices").Where(invoice => JsonStore.FieldName(invoice, "barcode") is not null)
                .Select(invoice => new JsonObject { ["id"] = Number(invoice, "id"), ["reference"] = Text(invoice, "barcode"), ["amount"] = Number(invoice, "amount") });
            return Page(references, PageNumber, PageSize, SearchString);
        });

        // The voucher made from a goods received note (a bill of branch 2), an asset receipt (an asset bill of branch 3), a
        // delivery note (an invoice of branch 4) or an asset delivery note (an asset invoice of branch 3), an invoice whichever type
        // its caller sends: a draft for the receipt's partner (a delivery note's customer stands where a supplier would), currency,
        // date and the net its page shows, which the receipt points at; made again, the same one.
        foreach (var (receipts, action, vouchers, branch, type) in new (string, string, string, int, decimal?)[]
            { ("Grn", "CreateGrnVoucher", "Bill", 2, null), ("AssetsGrn", "CreateGrnVoucher", "AssetBill", 3, null), ("Grn", "CreateDeliveryNoteVoucher", "Invoice", 4, InvoiceType),
              ("AssetsGrn", "CreateDeliveryNoteVoucher", "AssetInvoice", 3, InvoiceType) })
        {
            app.MapGet($"api/{receipts}/{action}", (JsonStore data, int headerId, byte? voucherDocumentTypeId) =>
            {
                if (data.Find(receipts, headerId.ToString(CultureInfo.InvariantCulture)) is not JsonObject receipt)
                {
                    return Microsoft.AspNetCore.Http.Results.NotFound($"No {receipts} record has id {headerId}.");
                }
                var currency = data.Find("Currency", Text(receipt, "currencyId")) ?? new JsonObject();
                var voucher = new JsonObject
                {
                    ["id"] = data.Find(vouchers, Text(receipt, "voucherRefId")) is not null ? Number(receipt, "voucherRefId") : 0,
                    ["documentTypeId"] = type ?? voucherDocumentTypeId ?? BillType,
                    ["documentBranchId"] = branch,
                    ["statusId"] = 1,
                    ["statusName"] = "Draft",
                    ["voucherDate"] = Text(receipt, "documentDate"),
                    ["dueDate"] = Text(receipt, "documentDate"),
                    ["voucherReference"] = Text(receipt, "referenceNumber"),
                    ["partnerId"] = Number(receipt, "supplierId"),
                    ["partnerName"] = Text(receipt, "supplierName") is var name && name != "" ? name : Text(data.Find("Supplier", Text(receipt, "supplierId")) ?? new JsonObject(), "supplierName"),
                    ["currencyId"] = Number(receipt, "currencyId"),
                    ["currencyName"] = Text(currency, "currencyName"),
                    ["decimalPlaces"] = Number(currency, "decimalPlaces"),
                    ["rate"] = Number(receipt, "currencyRate") is var rate && rate != 0 ? rate : Number(currency, "rate"),
                    ["total"] = (Number(receipt, "totalAmount") is var total && total != 0 ? total : Number(receipt, "totalAmountForList"))
                        + Number(receipt, "additionalCharges") + Number(receipt, "serviceSum") * (rate != 0 ? rate : Number(currency, "rate")),
                    ["externalDetailsCount"] = (receipt[JsonStore.FieldName(receipt, "stockDetails") ?? ""] as JsonArray)?.Count ?? 0,
                    ["voucherItems"] = new JsonArray(),
                    ["voucherDetails"] = new JsonArray(),
                };
                // Stored once for its id, then with the reference its list shows as its code.
                var saved = data.Upsert(vouchers, Records.Complete(data, vouchers, data.Upsert(vouchers, voucher)));
                receipt[JsonStore.FieldName(receipt, "voucherRefId") ?? "voucherRefId"] = Number(saved, "id");
                receipt[JsonStore.FieldName(receipt, "voucherRefCode") ?? "voucherRefCode"] = Text(saved, "voucherCode");
                receipt[JsonStore.FieldName(receipt, "voucherStatusId") ?? "voucherStatusId"] = 1;
                data.Upsert(receipts, receipt);
                return StoreEndpoint.Json(JsonValue.Create(Number(saved, "id")));
            });
        }
        // Such a voucher's lines are those of the receipt it was made from (its id names one voucher: see JsonStore.VoucherLists):
        // its stock, service and additional cost lines, an asset receipt's asset lines, in the line form of the voucher's grids,
        // a page of them or (Count=true) their number.
        app.MapGet("api/AdvancedVoucher/{id}/{lines:regex(^(StockDetails|StockServiceDetails|AdditionalCost|AssetDetails)$)}",
            (JsonStore data, string id, string lines, bool? Count, int? PageNumber, int? PageSize) =>
        {
            string receipts = lines == "AssetDetails" ? "AssetsGrn" : "Grn";
            var receipt = data.All(receipts).FirstOrDefault(r => Text(r, "voucherRefId") == id) ?? new JsonObject();
            string field = lines switch { "StockServiceDetails" => "stockServiceDetails", "AdditionalCost" => "additionalCosts", _ => "stockDetails" };
            var rows = (receipt[JsonStore.FieldName(receipt, field) ?? ""] as JsonArray ?? new JsonArray()).OfType<JsonObject>()
                .Select(line => field == "stockDetails" ? VoucherStockLine(line) : (JsonObject)line.DeepClone()).ToList();
            return Count == true ? StoreEndpoint.Json(JsonValue.Create(rows.Count))
                : StoreEndpoint.Json(StoreEndpoint.PageBody(rows, Math.Max(PageNumber ?? 1, 1), PageSize > 0 ? PageSize.Value : 50));
        });
        // An added or edited account is stored with its code before each of its names, as the tree shows the seeded ones
        // ("1101 - Main Cash Box").
        app.MapMethods("api/ChartOfAccounts/{id:long?}", new[] { "POST", "PUT" }, (long? id, JsonObject account, JsonStore data) =>
        {
            if (id is long given)
            {
                account[JsonStore.IdName(account) ?? "id"] = given;
            }
            var stored = data.Upsert("ChartOfAccounts", account);
            string code = Text(stored, "accountCode");
            stored[JsonStore.FieldName(stored, "codeAndName") ?? "codeAndName"] = $"{code} - {Text(stored, "accountName")}";
            stored[JsonStore.FieldName(stored, "codeAndName2") ?? "codeAndName2"] = $"{code} - {Text(stored, "accountName2")}";
            return StoreEndpoint.Json(data.Upsert("ChartOfAccounts", stored));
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
        // The asset pickers page through the assets by name (VoucherAsset: id, assetName).
        app.MapGet("api/FixedAssets/V2", (JsonStore data, int? PageNumber, int? PageSize, string? SearchString) =>
            Page(data.All("FixedAssets").Select(asset => new JsonObject { ["id"] = Number(asset, "id"), ["assetName"] = Text(asset, "assetMasterName") }),
                PageNumber, PageSize, SearchString));
        // The report for one asset: its stored record, with its assets' rows.
        app.MapGet("api/FixedAssets/GetAssetMaster/{assetId}", (JsonStore data, string assetId) =>
            data.Find("FixedAssets", assetId) is JsonObject asset ? StoreEndpoint.Json(asset) : Microsoft.AspNetCore.Http.Results.NotFound($"No asset has id {assetId}."));
        // The asset bill and asset invoice screens save a bill (document type 8) or an invoice (17), and a bill's or invoice's page
        // makes its return (23, 24), through the shared advanced-voucher route: each is kept where its list and page read it (the
        // asset bills, which the purchase summary reads too, the asset invoices, the bill returns, the invoice returns); other
        // vouchers stay under AdvancedVoucher.
        // Its empty fields are left out, as the list reads them as none (an unpaid bill's amountPaid is 0). A return is sent as a
        // copy of its bill or invoice: made, it is a new voucher (its own id and code), not posted till it is.
        app.MapMethods("api/AdvancedVoucher/{id:int?}", new[] { "POST", "PUT" }, async (HttpContext context, JsonStore data, int? id) =>
        {
            var voucher = await context.Request.ReadFromJsonAsync<JsonObject>() ?? new JsonObject();
            foreach (string made in new[] { "id", "voucherCode", "isPosted" }.Where(_ => id is null))
            {
                voucher[JsonStore.FieldName(voucher, made) ?? made] = null;
            }
            foreach (string empty in voucher.Where(p => p.Value is null).Select(p => p.Key).ToList())
            {
                voucher.Remove(empty);
            }
            context.Request.Body = new MemoryStream(System.Text.Json.JsonSerializer.SerializeToUtf8Bytes(voucher));
            string list = Number(voucher, "documentTypeId") switch { BillType => "AssetBill", InvoiceType => "AssetInvoice", 23m => "BillReturn", 24m => "InvoiceReturn", _ => "AdvancedVoucher" };
            return await StoreEndpoint.Handle(context, data, id is null ? list : $"{list}/{id}");
        });
        // A voucher posted from its page is posted, and unposted a draft again, in whichever list it is kept (its id names one
        // voucher); the page reads its status, code and total back.
        foreach (var (route, status, name) in new[] { ("AdvancedVoucher/Post", PostedStatus, "Posted"), ("Voucher/UnPost", 1m, "Draft") })
        {
            app.MapPut($"api/{route}/{{id:int}}", (JsonStore data, int id) =>
                JsonStore.VoucherLists.FirstOrDefault(list => data.Find(list, id.ToString(CultureInfo.InvariantCulture)) is not null) is string list
                    ? StoreEndpoint.Json(data.Upsert(list, new JsonObject { ["id"] = id, ["statusId"] = status, ["statusName"] = name, ["isPosted"] = status == PostedStatus }))
                    : Microsoft.AspNetCore.Http.Results.NotFound($"No voucher has id {id}."));
        }
        // A voucher list's footer (its data route + "/Totals"): what its stored vouchers come to, those posted (and partly or
        // fully paid), those not (drafts, approved) and all of them but the deleted.
        app.MapGet("api/{list}/Totals", (string list, JsonStore data) =>
        {
            var vouchers = data.All(list).Where(v => Number(v, "statusId") != 0).ToList();
            decimal Sum(bool posted) => vouchers.Where(v => (Number(v, "statusId") is PostedStatus or PartlyPaidStatus or 4m) == posted).Sum(v => Number(v, "total"));
            return StoreEndpoint.Json(new JsonObject { ["sumPosted"] = Sum(true), ["sumUnPosted"] = Sum(false), ["sumTotal"] = Sum(true) + Sum(false) });
        });
        // An asset's purchase summary, from the stored asset bills whose lines hold it (oldest first); with none, null.
        app.MapGet("api/FixedAssets/PurchaseInformation/{assetId}", (JsonStore data, string assetId) =>
        {
            var bought = data.All("AssetBill").SelectMany(bill => (bill[JsonStore.FieldName(bill, "voucherItems") ?? ""] as JsonArray ?? new JsonArray())
                    .OfType<JsonObject>().Where(line => Text(line, "productId") == assetId).Select(line => (Bill: bill, Line: line)))
                .OrderBy(item => Date(item.Bill)).ThenBy(item => Number(item.Bill, "id")).ToList();
            if (bought.Count == 0)
            {
                return StoreEndpoint.Json(null);
            }
            var (first, latest) = (bought[0], bought[^1]);
            return StoreEndpoint.Json(new JsonObject
            {
                ["firstPurchaseCost"] = Number(first.Line, "unitCost"),
                ["firstPurchaseDate"] = Text(first.Bill, "voucherDate"),
                ["latestBillNumber"] = Number(latest.Bill, "id"),
                ["latestPurchaseCost"] = Number(latest.Line, "unitCost"),
                ["latestPurchaseDate"] = Text(latest.Bill, "voucherDate"),
                ["latestSupplier"] = Text(latest.Bill, "partnerName"),
                ["purchasedQuantity"] = bought.Sum(item => Number(item.Line, "qty")),
            });
        });

        // An attendance record is added, edited and given a status (0 deleted, 1 draft, 2 posted) through these routes,
        // and kept as its pages read it back: see Attendance.
        app.MapPost("api/Attendance", (JsonObject record, JsonStore data) => StoreEndpoint.Json(Attendance(data, record)));
        app.MapPut("api/Attendance/{id:int}", (int id, JsonObject record, JsonStore data) =>
        {
            record["id"] = id;
            return StoreEndpoint.Json(Attendance(data, record));
        });
        app.MapPut("api/Attendance/{id:int}/Status", (int id, byte statusId, JsonStore data) =>
            data.Find("Attendance", id.ToString(CultureInfo.InvariantCulture)) is not null
                ? StoreEndpoint.Json(Attendance(data, new JsonObject { ["id"] = id, ["statusId"] = statusId, ["statusName"] = null }))
                : Microsoft.AspNetCore.Http.Results.NotFound($"No attendance record has id {id}."));
    }

    private static readonly string[] AttendanceStatuses = { "Deleted", "Draft", "Posted" };

    /// <summary>
    /// Stores an attendance record with what its list and page read besides what was sent: a code (ATT- and its number),
    /// the name of its status (a new one a draft) and of its cost centre, the day it was made, and on each line the
    /// employee's code, name, job and day's hours from the employees' attendance rows.
    /// </summary>
    private static JsonObject Attendance(JsonStore data, JsonObject record)
    {
        JsonObject saved = Records.Complete(data, "Attendance", data.Upsert("Attendance", record));
        byte status = byte.TryParse(Text(saved, "statusId"), out byte sent) && sent < AttendanceStatuses.Length ? sent : (byte)1;
        saved["statusId"] = status;
        saved["statusName"] = AttendanceStatuses[status];
        if (Text(saved, "attendanceCode") is "" or "null")
        {
            saved["attendanceCode"] = $"ATT-{Text(saved, "id").PadLeft(5, '0')}";
        }
        saved["costCentreName"] = data.Find("CostCenter", Text(saved, "costCentreId")) is JsonObject centre ? Text(centre, "costCentreName") : null;
        if (!Set(DateTime.TryParse(Text(saved, "date"), CultureInfo.InvariantCulture, DateTimeStyles.None, out var made) ? made : null))
        {
            saved["date"] = DateTime.Today.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);
        }
        var employees = data.All("EmployeeAttendance");
        foreach (JsonObject line in (saved[JsonStore.FieldName(saved, "attendanceDetails") ?? ""] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
        {
            var employee = employees.FirstOrDefault(row => Text(row, "employeeId") == Text(line, "employeeId"));
            foreach (string field in new[] { "partnerCode", "employeeName", "jobName", "dayWorkHours" }.Where(f => employee is not null && Text(line, f) is "" or "null"))
            {
                line[field] = employee![JsonStore.FieldName(employee, field) ?? field]?.DeepClone();
            }
        }
        return data.Upsert("Attendance", saved);
    }

    /// <summary>The root of the revenue accounts, the first of the income statement's; the roots below it are the balance sheet's.</summary>
    private const decimal RevenueRoot = 4;
    /// <summary>The root of the equity accounts, where the balance sheet shows the period's profit.</summary>
    private const byte EquityRoot = 3;
    /// <summary>The account types of the receivable and payable accounts (the dashboard's VoucherDetails?Type=3 and 9).</summary>
    private const byte ReceivableType = 3, PayableType = 9;
    /// <summary>The statuses of a posted voucher, and of one partly paid (the voucher status list's 2 and 3).</summary>
    private const decimal PostedStatus = 2, PartlyPaidStatus = 3;

    /// <summary>The document types of invoices and bills (the dashboard opens a bill, type 8, on /BillEntries), of delivery notes and of goods received notes.</summary>
    private const decimal InvoiceType = 17, BillType = 8, DeliveryNoteType = 27, ReceivedType = 3;

    /// <summary>
    /// The stored invoices and bills as the dashboard lists them, newest first: their code (else the stand-in's reference,
    /// else the one typed in), party, status and total (else what their journal lines debit).
    /// </summary>
    private static List<JsonObject> Transactions(JsonStore data) => new (string List, string Name, decimal Type)[] { ("Invoice", "Invoice", InvoiceType), ("Bill", "Bills", BillType) }
        .SelectMany(kind => data.All(kind.List).Select(document => (Kind: kind, Document: document)).Reverse())
        .OrderByDescending(pair => Date(pair.Document)).Select(pair => new JsonObject
        {
            ["id"] = Number(pair.Document, "id"),
            ["typeId"] = pair.Kind.Type,
            ["type"] = pair.Kind.Name,
            ["date"] = Text(pair.Document, "voucherDate"),
            ["referenceNumber"] = new[] { "voucherCode", "referenceNumber", "voucherReference" }.Select(field => Text(pair.Document, field)).FirstOrDefault(code => code != "") ?? "",
            ["party"] = Text(pair.Document, "partnerName"),
            ["statusId"] = Number(pair.Document, "statusId"),
            ["status"] = Text(pair.Document, "statusName") is var status && status != "" ? status : "Draft",
            ["total"] = Number(pair.Document, "total") is var total && total != 0 ? total
                : (pair.Document[JsonStore.FieldName(pair.Document, "voucherDetails") ?? ""] as JsonArray ?? new JsonArray()).OfType<JsonObject>().Sum(line => Number(line, "debit")),
        }).ToList();

    /// <summary>What the revenue accounts earned and the expense accounts cost in the ledger over the period.</summary>
    private static (decimal Revenues, decimal Expenses) Results(JsonStore data, DateTime from, DateTime to)
    {
        var roots = data.All("ChartOfAccounts").ToDictionary(account => Number(account, "id"), account => Number(account, "rootAccountId"));
        var ledger = Movements(data, from, to, null);
        decimal Earned(Func<decimal, bool> root) => ledger.Where(entry => root(roots.GetValueOrDefault(Number(entry, "accountId")))).Sum(entry => Number(entry, "credit") - Number(entry, "debit"));
        return (Earned(root => root == RevenueRoot), -Earned(root => root > RevenueRoot));
    }

    /// <summary>The stored products, and those a product master holds in its list, each with the master's fields it lacks.</summary>
    private static IEnumerable<JsonObject> Products(JsonStore data) => data.All("Product").SelectMany(master =>
        (master[JsonStore.FieldName(master, "products") ?? ""] as JsonArray)?.OfType<JsonObject>().Select(product => Records.WithFieldsOf(product, master))
            .Append(master) ?? new[] { master });

    /// <summary>The rows whose text holds the search, a page of them (the first, of 50, when the screen sends none).</summary>
    private static IResult Page(IEnumerable<JsonObject> rows, int? pageNumber, int? pageSize, string? searchString)
    {
        var found = JsonStore.Filter(rows, new[] { new KeyValuePair<string, string>("SearchString", searchString ?? "") }).ToList();
        return StoreEndpoint.Json(StoreEndpoint.PageBody(found, Math.Max(pageNumber ?? 1, 1), pageSize > 0 ? pageSize.Value : 50));
    }

    /// <summary>The name of a product's category: its own field, or the category its id points at.</summary>
    private static string Category(JsonStore data, JsonObject product) => Text(product, "categoryName") is var name && name != "" ? name
        : data.Find("Categories", Text(product, "categoryId")) is JsonObject category ? Text(category, "categoryName") : "";

    /// <summary>A date the screen leaves unset (absent, or the year 1 of a default DateTime) bounds nothing.</summary>
    private static bool Set(DateTime? date) => date is DateTime day && day.Year > 1;

    private static DateTime Date(JsonObject entry) =>
        DateTime.TryParse(Text(entry, "voucherDate"), CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : DateTime.MinValue;

    /// <summary>The ledger rows dated within the period (its first and last days whole) and, when one is asked for, posted to that cost centre (by its id or its name).</summary>
    private static List<JsonObject> Movements(JsonStore data, DateTime? from, DateTime? to, int? costCentreId)
    {
        string? centre = costCentreId is int id ? data.Find("CostCenter", id.ToString(CultureInfo.InvariantCulture)) is JsonObject found ? Text(found, "costCentreName") : "" : null;
        return data.All("Ledger").Where(entry => (!Set(from) || Date(entry) >= from!.Value.Date) && (!Set(to) || Date(entry).Date <= to)
            && (centre is null || Text(entry, "costCentreId") == costCentreId.ToString()
                || centre != "" && Text(entry, "costCentre").Equals(centre, StringComparison.OrdinalIgnoreCase))).ToList();
    }

    /// <summary>The chart of accounts in tree order (an account, then those under it by code), each with the ids of itself and every account under it.</summary>
    private static List<(JsonObject Account, HashSet<decimal> Ids)> Tree(JsonStore data)
    {
        var accounts = data.All("ChartOfAccounts");
        var known = accounts.Select(account => Text(account, "id")).ToHashSet();
        var children = accounts.ToLookup(account => Text(account, "parentId"));
        var tree = new List<(JsonObject, HashSet<decimal>)>();
        HashSet<decimal> Walk(JsonObject account)
        {
            var ids = new HashSet<decimal> { Number(account, "id") };
            tree.Add((account, ids));
            foreach (var child in children[Text(account, "id")].OrderBy(child => Text(child, "accountCode"), StringComparer.Ordinal))
            {
                ids.UnionWith(Walk(child));
            }
            return ids;
        }
        foreach (var root in accounts.Where(account => !known.Contains(Text(account, "parentId"))).OrderBy(root => Text(root, "accountCode"), StringComparer.Ordinal))
        {
            Walk(root);
        }
        return tree;
    }

    private static (decimal Debit, decimal Credit) Sums(IEnumerable<JsonObject> ledger, HashSet<decimal> accounts)
    {
        var rows = ledger.Where(entry => accounts.Contains(Number(entry, "accountId"))).ToList();
        return (rows.Sum(entry => Number(entry, "debit")), rows.Sum(entry => Number(entry, "credit")));
    }

    private static HashSet<decimal> OfType(JsonStore data, byte type) =>
        data.All("ChartOfAccounts").Where(account => Number(account, "accountTypeId") == type).Select(account => Number(account, "id")).ToHashSet();

    /// <summary>A balance sheet or income statement line; its balance is on the account's own side (debit for a debit account).</summary>
    private static JsonObject FinancialLine(JsonObject account, decimal debit, decimal credit) => new()
    {
        ["id"] = Number(account, "id"),
        ["accountCode"] = Text(account, "accountCode"),
        ["accountName"] = Text(account, "accountName"),
        ["accountName2"] = Text(account, "accountName2"),
        ["codeAndName"] = Text(account, "codeAndName"),
        ["isGroup"] = Text(account, "isGroup") == "true",
        ["rootAccountId"] = Number(account, "rootAccountId"),
        ["debit"] = debit,
        ["credit"] = credit,
        ["balance"] = Text(account, "isDebitAccount") == "true" ? debit - credit : credit - debit,
    };

    /// <summary>The active company's currency and its amount format (N and its decimal places).</summary>
    private static (string Name, string Format) Currency(JsonStore data)
    {
        var company = data.All("Company").FirstOrDefault() ?? new JsonObject();
        return (Text(company, "currencyName"), "N" + (Text(company, "decimalPlaces") is var places && places != "" ? places : "2"));
    }

    /// <summary>A report as its screen reads it: the currency, the lines and, for a print request, the PDF of the lines.</summary>
    private static JsonObject Report(JsonStore data, string title, List<JsonObject> lines, bool print)
    {
        var (currency, format) = Currency(data);
        return new JsonObject
        {
            ["currencyName"] = currency,
            ["currencyFormat"] = format,
            ["lines"] = new JsonArray(lines.ToArray<JsonNode>()),
            ["pdfBase64"] = print ? Convert.ToBase64String(SimplePdf.Of(title, lines)) : "",
        };
    }

    /// <summary>A receipt's stock line as a voucher's stock and asset grids read it: its unit's name, unit cost (a delivery note's: its price) and net (else its quantity at that cost or price).</summary>
    private static JsonObject VoucherStockLine(JsonObject line) => new()
    {
        ["productId"] = Number(line, "productId"),
        ["productName"] = Text(line, "productName"),
        ["qty"] = Number(line, "qty"),
        ["unitOfMeasureName"] = Text(line, "unitName"),
        ["actualPriceOfUnit"] = Number(line, "unitCost") is var cost && cost != 0 ? cost : Number(line, "price"),
        ["discountAmount"] = Number(line, "discountAmount"),
        ["taxAmount"] = Number(line, "taxAmount"),
        ["fxNet"] = new[] { Number(line, "fxNet"), Number(line, "amount"), Number(line, "qty") * (Number(line, "unitCost") is var unit && unit != 0 ? unit : Number(line, "price")) }.FirstOrDefault(net => net != 0),
    };

    private static List<JsonObject> Vouchers(JsonStore data, bool receipts) =>
        data.All("Disburesment").Where(v => (receipts ? new[] { 18m, 33m } : new[] { 17m, 32m }).Contains(Number(v, "documentTypeId"))).ToList();

    private static string Text(JsonObject record, string name) => JsonStore.FieldName(record, name) is string field ? JsonStore.IdText(record[field]) : "";

    private static decimal Number(JsonObject record, string name) =>
        decimal.TryParse(Text(record, name), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value) ? value : 0;
}
