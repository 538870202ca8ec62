// Stand-in routes of the inventory screens that work across lists: the Excel imports (the rows become suppliers, categories and products), the product merge, the product page, the product pickers, the product movement and aging reports, the stock document lists with the transfers, the quick transfer's drafts and products, posting a goods received note or asset receipt, and the asset search and asset stock of the asset documents.
using System.Text.Json.Nodes;

namespace EldeLin.Api;

public static class InventoryRoutes
{
    public static void MapInventory(this WebApplication app)
    {
        // A product stored through api/Product or the import is one the product pickers find too.
        var store = app.Services.GetRequiredService<JsonStore>();
        store.Changed += (resource, record) =>
        {
            if (JsonStore.Key(resource).Equals("Product", StringComparison.OrdinalIgnoreCase))
            {
                Searchable(store, record);
            }
        };
        // The imports answer { message, status } (1: done), as ImportingResultVM reads it.
        app.MapPost("api/InventoryImports/Suppliers", (JsonArray rows, JsonStore data) =>
        {
            foreach (JsonObject row in rows.OfType<JsonObject>())
            {
                // The row's id is its sheet row; the supplier gets a new one.
                var supplier = new JsonObject { ["isActive"] = true };
                foreach (string field in new[] { "supplierName", "supplierName2", "phone", "email", "address", "taxNumber" })
                {
                    supplier[field] = Text(row, field);
                }
                data.Add("Supplier", supplier);
            }
            return Done($"{rows.Count} suppliers created");
        });
        app.MapPost("api/InventoryImports/Categories", (JsonArray rows, JsonStore data) =>
        {
            foreach (JsonObject row in rows.OfType<JsonObject>())
            {
                // A parent is named by its name, among the stored categories and those of the rows before.
                string? parentName = Text(row, "ParentCategory");
                JsonObject? parent = string.IsNullOrEmpty(parentName) ? null
                    : data.All("Categories").FirstOrDefault(c => string.Equals(Text(c, "categoryName"), parentName, StringComparison.OrdinalIgnoreCase));
                string? name = Text(row, "CategoryName");
                data.Add("Categories", new JsonObject
                {
                    ["categoryName"] = name,
                    ["foreignCategoryName"] = Text(row, "CategoryForeignName"),
                    ["categoryCode"] = Text(row, "CategoryCode"),
                    ["displayName"] = parent is null ? name : $"{Text(parent, "categoryName")} / {name}",
                    ["categoryLevel"] = parent is null ? 1 : (parent["categoryLevel"]?.GetValue<int>() ?? 1) + 1,
                    ["parentId"] = parent?["id"]?.DeepClone(),
                    ["parentName"] = parent is null ? "" : Text(parent, "categoryName"),
                    ["pricingMethodId"] = 1,
                    ["stockMovementTypeId"] = 1,
                });
            }
            return Done($"{rows.Count} categories created");
        });
        app.MapPost("api/InventoryImports/Products", (JsonObject request, JsonStore data) =>
        {
            var rows = request[JsonStore.FieldName(request, "products") ?? "products"] as JsonArray ?? new JsonArray();
            var mapping = request[JsonStore.FieldName(request, "unitsMapping") ?? "unitsMapping"] as JsonObject ?? new JsonObject();
            string defaultUnit = JsonStore.IdText(request[JsonStore.FieldName(request, "defaultUnit") ?? "defaultUnit"]);
            var categories = data.All("Categories");
            var units = data.All("UnitsOfMeasure");
            foreach (JsonObject row in rows.OfType<JsonObject>())
            {
                // The sheet names the category and unit; the unit goes through the mapping the user checked.
                JsonObject? category = categories.FirstOrDefault(c => string.Equals(Text(c, "categoryName"), Text(row, "CategoryName"), StringComparison.OrdinalIgnoreCase));
                string unitName = Text(row, "UnitName") ?? "";
                string unitId = mapping[unitName] is JsonNode mapped ? JsonStore.IdText(mapped) : defaultUnit;
                JsonObject? unit = units.FirstOrDefault(u => JsonStore.IdText(u["id"]) == unitId);
                var product = new JsonObject
                {
                    ["productTitle"] = Text(row, "ProductName"),
                    ["productTitle2"] = Text(row, "ProductName2"),
                    ["productName"] = Text(row, "ProductName"),
                    ["productName2"] = Text(row, "ProductName2"),
                    ["productReference"] = Text(row, "ProductReference"),
                    ["barcode"] = Text(row, "barcode"),
                    ["categoryId"] = category?["id"]?.DeepClone(),
                    ["categoryName"] = category is null ? Text(row, "CategoryName") : Text(category, "categoryName"),
                    ["productTypeId"] = 1,
                    ["unitOfMeasureId"] = unit?["id"]?.DeepClone(),
                    ["unitName"] = unit is null ? null : Text(unit, "unitName"),
                    ["unitCategoryId"] = unit?["unitCategoryId"]?.DeepClone(),
                    ["unitCategoryName"] = unit is null ? null : Text(unit, "unitCategoryName"),
                    ["packUnit"] = Value(row, "PackUnit"),
                    ["supplierCode"] = Text(row, "Supplier"),
                    ["stock"] = Value(row, "Stock") ?? 0,
                    ["cost"] = Value(row, "Cost") ?? 0,
                    ["price"] = Value(row, "Price"),
                    ["imagePath"] = Text(row, "ImagePath"),
                    ["disabled"] = false,
                };
                JsonObject stored = data.Add("Product", product);
                stored["productMasterId"] = stored["id"]!.DeepClone();
                data.Upsert("Product", stored);
            }
            return Done($"{rows.Count} products imported");
        });
        // The product pickers page through the products the product search gives.
        app.MapGet("api/Helper/SearchProductV2", (HttpContext context, JsonStore data) => StoreEndpoint.Handle(context, data, SearchList));
        // The product details card reads one of them, with its units and their barcodes.
        app.MapGet("api/Product/ForSearch/{productId}", (string productId, JsonStore data) =>
            data.Find(SearchList, productId) is JsonObject product ? StoreEndpoint.Json(product) : Results.NoContent());
        // The quick transfer looks a product up by barcode (or by id) among them too.
        app.MapGet("api/Transfer/Products", async (HttpContext context, JsonStore data, int? productId) => productId is null
            ? await StoreEndpoint.Handle(context, data, SearchList)
            : StoreEndpoint.Json(new JsonArray(data.All(SearchList).Where(p => Text(p, "id") == productId.ToString()).Cast<JsonNode>().ToArray())));
        // A product with no stock summary stored (a new one) has no stock, costs or prices yet.
        app.MapGet("api/Grn/GetProductStockSummary", (HttpContext context, JsonStore data, int productId) => StoreEndpoint.Json(JsonStore.Filter(data.All("Grn/GetProductStockSummary"),
            context.Request.Query.Select(q => KeyValuePair.Create(q.Key, q.Value.ToString()))).FirstOrDefault() ?? new JsonObject { ["productId"] = productId }));
        // So has a product with no stock detail stored at the location: its latest one is empty.
        app.MapGet("api/Grn/GetLatestStockDetail", (HttpContext context, JsonStore data, int productId, int locationId) => StoreEndpoint.Json(JsonStore.Filter(data.All("Grn/GetLatestStockDetail"),
            context.Request.Query.Select(q => KeyValuePair.Create(q.Key, q.Value.ToString()))).FirstOrDefault() ?? new JsonObject { ["productId"] = productId, ["locationId"] = locationId }));
        // An asset's stock at a location is the quantity its latest stock line there holds.
        app.MapGet("api/AssetsGrn/GetOldStock", (HttpContext context, JsonStore data) => StoreEndpoint.Json(JsonStore.Filter(data.All("AssetsGrn/GetLatestStockDetail"),
            context.Request.Query.Select(q => KeyValuePair.Create(q.Key, q.Value.ToString()))).Select(line => Value(line, "stockQuantity")).FirstOrDefault() ?? 0));
        // The product page reads a master with its products, each with its units: those the master holds, or else
        // the stored products of that master (a product stored alone is its own) with the units stored for each.
        app.MapGet("api/Product/Details/{masterId}", (string masterId, JsonStore data) =>
        {
            if (data.Find("Product", masterId) is not JsonObject master)
            {
                return Results.NoContent();
            }
            if (Field(master, "products") is not JsonArray { Count: > 0 })
            {
                var units = data.All("Product/GetProductUnitsById").Concat(data.All("Product/Units")).ToList();
                master["products"] = new JsonArray(data.All("Product").Where(p => Text(p, "productMasterId") == masterId).Select(product =>
                {
                    product["stockQuantity"] = Value(product, "stockQuantity") ?? Value(product, "stock");
                    product["productUnits"] = Value(product, "productUnits") ?? new JsonArray(units.Where(u => Text(u, "productId") == Text(product, "id")).Select(u => (JsonNode)u).ToArray());
                    return (JsonNode)product;
                }).ToArray());
            }
            return StoreEndpoint.Json(master);
        });
        // A product's movements in the report's period (DateFrom to DateTo, whole days); Date, the day the report
        // is asked on, bounds nothing more.
        app.MapGet("api/InventoryReports/ProductMovementReportDetails", (HttpContext context, JsonStore data, DateTime? DateFrom, DateTime? DateTo) =>
            Report(context, data, "ProductMovementReportDetails", row => DateTime.TryParse(Text(row, "transactionDate"), out var day)
                && (DateFrom is null || day.Date >= DateFrom.Value.Date) && (DateTo is null || day.Date <= DateTo.Value.Date)));
        // The aging report and a product's receipts in it, as stored: their Date and Period name no field of theirs.
        foreach (string report in new[] { "DeterminationOfProductAging", "DeterminationOfProductAgingDetails" })
        {
            app.MapGet($"api/InventoryReports/{report}", (HttpContext context, JsonStore data) => Report(context, data, report, row => true));
        }
        app.MapGet("api/ProductOperations/Variants/{masterId}", (string masterId, JsonStore data) =>
            StoreEndpoint.Json(new JsonArray(data.All(SearchList).Where(p => Text(p, "productMasterId") == masterId).Cast<JsonNode>().ToArray())));
        app.MapPost("api/ProductOperations/Merge", (JsonObject merge, JsonStore data) =>
            Merge(data, merge) ? StoreEndpoint.Json(JsonValue.Create(true)) : Results.NotFound("The main product is not stored."));
        // Products with variants: each variant of the main master takes the matching variants of the
        // others, and the variants left over move under the main master.
        app.MapPost("api/ProductOperations/MergeWithVariants", (JsonObject merge, JsonStore data) =>
        {
            foreach (JsonObject view in (Field(merge, "productsToMerge") as JsonArray ?? new JsonArray()).OfType<JsonObject>())
            {
                Merge(data, view);
            }
            foreach (JsonNode? id in Field(merge, "variantsToUpdateMaster") as JsonArray ?? new JsonArray())
            {
                foreach (string list in new[] { SearchList, "Product" })
                {
                    if (data.Find(list, JsonStore.IdText(id)) is JsonObject variant)
                    {
                        variant[JsonStore.FieldName(variant, "productMasterId") ?? "productMasterId"] = Field(merge, "productMasterId")?.DeepClone();
                        data.Upsert(list, variant);
                    }
                }
            }
            return StoreEndpoint.Json(JsonValue.Create(true));
        });
        // The stock document lists hold the transfers saved through api/Transfer too, and the quick transfer
        // reads today's drafts among them, in the form of a stock document.
        app.MapGet("api/Grn/ListDocumentHeaders", (HttpContext context, JsonStore data) =>
        {
            var query = context.Request.Query.Where(q => !q.Key.StartsWith('$')).Select(q => KeyValuePair.Create(q.Key, q.Value.ToString()));
            var records = data.All("Grn").Concat(data.All("Transfer").Select(t => AsStockDocument(data, t)));
            return StoreEndpoint.Json(DataManagerQuery.ODataPage(JsonStore.Filter(records, query).ToList(), context.Request.Query));
        });
        // A transfer made as a stock document (/NewAddNew, from a delivery order) is stored among the transfers, which
        // its page reads: it leaves its location for the one standing where a supplier would.
        app.MapPost("api/Grn/v2", async (HttpContext context, JsonStore data) =>
        {
            context.Request.EnableBuffering();
            var header = await JsonNode.ParseAsync(context.Request.Body) as JsonObject;
            context.Request.Body.Position = 0;
            if (header is null || Text(header, "documentTypeId") != "11")
            {
                return await StoreEndpoint.Handle(context, data, "Grn/v2");
            }
            header["sourceId"] = Value(header, "targetLocationId");
            header["destinationId"] = Value(header, "supplierId");
            // The transfer's page numbers its lines and reads no empty value into its numbers.
            var lines = (Field(header, "stockDetails") as JsonArray ?? new JsonArray()).OfType<JsonObject>().ToList();
            foreach (JsonObject record in lines.Prepend(header))
            {
                Plain(record);
            }
            for (int i = 0; i < lines.Count; i++)
            {
                lines[i]["lineNumber"] = i + 1;
            }
            JsonObject saved = data.Upsert("Transfer", header);
            return StoreEndpoint.Json(data.Upsert("Transfer", Records.Complete(data, "Transfer", saved)));
        });
        // Posting a goods received note or an asset receipt (only its id is sent) marks it posted (8), which its page and
        // its voucher read; unposting takes it back to a draft (1).
        foreach (var (route, list) in new[] { ("Grn/V2", "Grn"), ("AssetGrn/V2", "AssetsGrn") })
        {
            app.MapPut($"api/{route}/{{action:regex(^(Post|UnPost)$)}}", (JsonStore data, string action, int Id) =>
            {
                if (data.Find(list, Id.ToString()) is not JsonObject header)
                {
                    return Results.NotFound($"No {list} record has id {Id}.");
                }
                bool post = action == "Post";
                header[JsonStore.FieldName(header, "documentStatusId") ?? "documentStatusId"] = post ? 8 : 1;
                header[JsonStore.FieldName(header, "isPosted") ?? "isPosted"] = post;
                header[JsonStore.FieldName(header, "postingDate") ?? "postingDate"] = post ? DateTime.Now.ToString("s") : null;
                return StoreEndpoint.Json(data.Upsert(list, header));
            });
        }
        app.MapGet("api/Transfer/TodaysDrafts", (JsonStore data) => StoreEndpoint.Json(new JsonArray(data.All("Transfer")
            .Where(t => Text(t, "documentTypeId") == "11" && Text(t, "documentStatusId") == "1" && JsonStore.Matches(t["documentDate"], DateTime.Today.ToString("yyyy-MM-dd")))
            .Select(t => (JsonNode)AsStockDocument(data, t)).ToArray())));
        // The asset documents look assets up by code (and the search dialog by name) among the assets
        // the assets screen lists.
        app.MapGet("api/Helper/SearchAssets", (string? AssetCode, string? AssetName, JsonStore data) =>
            StoreEndpoint.Json(new JsonArray(data.All("FixedAssets")
                .Where(a => string.IsNullOrEmpty(AssetCode) || string.Equals(Text(a, "assetCode"), AssetCode, StringComparison.OrdinalIgnoreCase))
                .Where(a => string.IsNullOrEmpty(AssetName) || (Text(a, "assetMasterName") ?? "").Contains(AssetName, StringComparison.OrdinalIgnoreCase))
                .Cast<JsonNode>().ToArray())));
    }

    /// <summary>A page (or OData page) of a report's stored rows that the query's values other than its dates, period and page match, and that it keeps.</summary>
    private static IResult Report(HttpContext context, JsonStore data, string report, Func<JsonObject, bool> keep)
    {
        var query = context.Request.Query.Where(q => !q.Key.StartsWith("Date") && !q.Key.StartsWith('$') && q.Key is not ("Period" or "PageNumber" or "PageSize"))
            .Select(q => KeyValuePair.Create(q.Key, q.Value.ToString()));
        var rows = JsonStore.Filter(data.All($"InventoryReports/{report}"), query).Where(keep).ToList();
        if (DataManagerQuery.IsODataQuery(context.Request.Query))
        {
            return StoreEndpoint.Json(DataManagerQuery.ODataPage(rows, context.Request.Query));
        }
        int.TryParse(context.Request.Query["PageNumber"], out int page);
        int.TryParse(context.Request.Query["PageSize"], out int size);
        return StoreEndpoint.Json(StoreEndpoint.PageBody(rows, Math.Max(page, 1), size > 0 ? size : 50));
    }

    private const string SearchList = "Helper/SearchProduct";

    /// <summary>
    /// Stores the products of a stored product master (or an imported product, which is its own) among the
    /// products the pickers search, in the form of a search record: its units carry their unit of measure.
    /// </summary>
    private static void Searchable(JsonStore data, JsonObject master)
    {
        var products = Field(master, "products") is JsonArray list ? list.OfType<JsonObject>()
            : Field(master, "unitOfMeasureId") is not null ? new[] { master } : Enumerable.Empty<JsonObject>();
        foreach (JsonObject product in products.Where(p => Text(p, "id") is not (null or "0")))
        {
            var units = Field(product, "productUnits") as JsonArray ?? new JsonArray(new JsonObject
            {
                ["unitOfMeasureId"] = Value(product, "unitOfMeasureId"),
                ["packUnits"] = Value(product, "packUnit") ?? 1,
                ["productBarcodes"] = new JsonArray(new JsonObject { ["barcode"] = Value(product, "barcode") }),
            });
            string? categoryId = Text(master, "categoryId");
            JsonObject? unitOfMeasure = null;
            var searchUnits = new JsonArray();
            foreach (JsonObject unit in units.OfType<JsonObject>())
            {
                unitOfMeasure = Field(unit, "unitOfMeasure") as JsonObject ?? data.Find("UnitsOfMeasure", Text(unit, "unitOfMeasureId") ?? "");
                searchUnits.Add(Plain(new JsonObject
                {
                    ["id"] = Value(unit, "id") ?? 0,
                    ["unitOfMeasureId"] = Value(unit, "unitOfMeasureId"),
                    ["packUnits"] = Value(unit, "packUnits") ?? 1,
                    ["retails"] = Value(unit, "productRetails") ?? Value(unit, "retails") ?? new JsonArray(),
                    ["unitOfMeasure"] = unitOfMeasure?.DeepClone(),
                    ["productBarcodes"] = Value(unit, "productBarcodes") ?? new JsonArray(),
                }));
            }
            string? barcode = Text(product, "barcode") ?? searchUnits.OfType<JsonObject>().SelectMany(u => ((JsonArray)u["productBarcodes"]!).OfType<JsonObject>()).Select(b => Text(b, "barcode")).FirstOrDefault();
            data.Upsert(SearchList, Plain(new JsonObject
            {
                ["id"] = Value(product, "id"),
                ["productMasterId"] = Value(product, "productMasterId") ?? Value(master, "id"),
                ["sku"] = Value(product, "sku"),
                ["poductSku"] = Value(product, "sku"),
                ["barcode"] = barcode,
                ["productReference"] = Value(product, "productReference"),
                ["productRefrence"] = Value(product, "productReference"),
                ["productName"] = Value(product, "productName") ?? Value(master, "productTitle"),
                ["productName2"] = Value(product, "productName2") ?? Value(master, "productTitle2"),
                ["hasVariants"] = Value(master, "hasVariants"),
                ["expires"] = Value(master, "expires"),
                ["productTypeId"] = Value(master, "productTypeId"),
                ["unitCategoryId"] = Value(master, "unitCategoryId") ?? unitOfMeasure?["unitCategoryId"]?.DeepClone(),
                ["unitCategoryName"] = Value(master, "unitCategoryName") ?? unitOfMeasure?["unitCategoryName"]?.DeepClone(),
                ["categoryId"] = Value(master, "categoryId"),
                ["categoryName"] = Value(master, "categoryName") ?? (categoryId is null ? null : data.Find("Categories", categoryId)?["categoryName"]?.DeepClone()),
                ["disabled"] = Value(master, "disabled"),
                ["stock"] = Value(product, "stockQuantity") ?? Value(product, "stock"),
                ["cost"] = Value(product, "cost"),
                ["productSupplierReferences"] = Value(product, "productSupplierReferences") ?? new JsonArray(),
                ["productUnits"] = searchUnits,
            }));
        }
    }

    /// <summary>A record without its empty fields, which the numbers of a search record or a transfer read as none.</summary>
    private static JsonObject Plain(JsonObject record)
    {
        foreach (string empty in record.Where(p => p.Value is null).Select(p => p.Key).ToList())
        {
            record.Remove(empty);
        }
        return record;
    }

    /// <summary>
    /// Merges the other products of a MergeProductViewModel into its main product: they are disabled,
    /// and the main one takes their units (new ones whole, the barcodes and prices of the units it
    /// has) and supplier references.
    /// </summary>
    private static bool Merge(JsonStore data, JsonObject merge)
    {
        string mainId = Field(merge, "mainProduct") is JsonObject mainProduct ? Text(mainProduct, "productId") ?? "" : "";
        if (data.Find(SearchList, mainId) is not JsonObject main)
        {
            return false;
        }
        foreach (JsonObject merged in (Field(merge, "mergeProducts") as JsonArray ?? new JsonArray()).OfType<JsonObject>())
        {
            foreach (string list in new[] { SearchList, "Product" })
            {
                if (data.Find(list, Text(merged, "productId") ?? "") is JsonObject product)
                {
                    product[JsonStore.FieldName(product, "disabled") ?? "disabled"] = true;
                    data.Upsert(list, product);
                }
            }
        }
        var units = Field(main, "productUnits") as JsonArray ?? new JsonArray();
        foreach (JsonObject edited in (Field(merge, "editedUnits") as JsonArray ?? new JsonArray()).OfType<JsonObject>())
        {
            if (units.OfType<JsonObject>().FirstOrDefault(u => Text(u, "id") == Text(edited, "id")) is JsonObject unit)
            {
                foreach (JsonNode? barcode in Field(edited, "productBarcodes") as JsonArray ?? new JsonArray())
                {
                    (Field(unit, "productBarcodes") as JsonArray)?.Add(barcode?.DeepClone());
                }
                unit[JsonStore.FieldName(unit, "retails") ?? "retails"] = Field(edited, "retails")?.DeepClone();
            }
        }
        foreach (JsonNode? unit in Field(merge, "newUnits") as JsonArray ?? new JsonArray())
        {
            units.Add(unit?.DeepClone());
        }
        main[JsonStore.FieldName(main, "productUnits") ?? "productUnits"] = units.DeepClone();
        var references = Field(main, "productSupplierReferences") as JsonArray ?? new JsonArray();
        foreach (JsonNode? reference in Field(merge, "newReferences") as JsonArray ?? new JsonArray())
        {
            references.Add(reference?.DeepClone());
        }
        main[JsonStore.FieldName(main, "productSupplierReferences") ?? "productSupplierReferences"] = references.DeepClone();
        data.Upsert(SearchList, main);
        return true;
    }

    /// <summary>
    /// A transfer as a stock document: its location is the one the goods leave (a transfer sent or returned) or
    /// reach (a transfer received), and the other location stands where a supplier would.
    /// </summary>
    private static JsonObject AsStockDocument(JsonStore data, JsonObject transfer)
    {
        bool received = Text(transfer, "documentTypeId") is "15" or "16";
        string here = received ? "destinationId" : "sourceId";
        transfer["targetLocationId"] = Value(transfer, here);
        transfer["supplierId"] = Value(transfer, received ? "sourceId" : "destinationId");
        transfer["targetLocationName"] = data.Find("Location", Text(transfer, here) ?? "") is JsonObject location ? Text(location, "locationName") : null;
        return transfer;
    }

    private static JsonNode? Field(JsonObject record, string name) => JsonStore.FieldName(record, name) is string field ? record[field] : null;

    private static IResult Done(string message) => StoreEndpoint.Json(new JsonObject { ["message"] = message, ["status"] = 1 });

    private static string? Text(JsonObject record, string name) =>
        JsonStore.FieldName(record, name) is string field && record[field] is JsonNode value ? JsonStore.IdText(value) : null;

    private static JsonNode? Value(JsonObject record, string name) =>
        JsonStore.FieldName(record, name) is string field ? record[field]?.DeepClone() : null;
}
