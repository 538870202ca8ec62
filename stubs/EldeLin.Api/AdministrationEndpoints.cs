// Stand-in routes of the administration screens that the store's generic answers don't give: the tenant's user limit, saving a tenant, adding a user, a role and its users,
// the users' and roles' permissions per screen, the lists of the screens page (api/Dictionaries), the company wizard and setup
// page and hiding a notification.
using System.Text.Json.Nodes;

namespace EldeLin.Api;

public static class AdministrationEndpoints
{
    /// <summary>The lists that the screens page reads and writes under api/Dictionaries and api/Screen.</summary>
    private static readonly (string Method, string Route, string List)[] ScreenLists =
    {
        ("GET", "api/Dictionaries/GetAllModules", "Module"),
        ("GET", "api/Dictionaries/GetScreenTypes", "ScreenType"),
        ("GET", "api/Dictionaries/GetAllScreenClaimTypes", "ScreenClaimType"),
        ("POST", "api/Dictionaries/AddNewScreenClaimType", "ScreenClaimType"),
        ("POST", "api/Dictionaries/AddNewScreen", "Screen"),
        ("PUT", "api/Dictionaries/updateScreen/{id}", "Screen"),
        ("POST", "api/Dictionaries/AddNewScreenClaim", "ScreenClaim"),
        ("PUT", "api/Screen/updateclaim", "ScreenClaim"),
        ("DELETE", "api/Dictionaries/DeleteScreenClaim/{id}", "ScreenClaim"),
        ("GET", "api/Screen/Claims", "ScreenClaim"),
    };

    public static void MapAdministration(this WebApplication app)
    {
        // The tenant's plan (its ClientArea record) allows NumberOfUsers active users; a negative number is unlimited on plan type 1.
        app.MapGet("api/User/AllowAddUsers", (JsonStore s) =>
        {
            JsonObject? tenant = s.All("ClientArea").FirstOrDefault();
            int limit = (int)Number(tenant, "NumberOfUsers");
            int active = s.All("User").Count(u => Text(u, "Active") == "true");
            return StoreEndpoint.Json(JsonValue.Create(tenant is not null && (limit < 0 && Number(tenant, "PlanTypeId") == 1 || active < limit)));
        });
        app.MapPost("api/User", AddUser);
        app.MapGet("api/User/UnApproved", (JsonStore s) => List(s.All("User").Where(u => Text(u, "Approved") != "true")));
        app.MapGet("api/User/Approved", (JsonStore s) => List(s.All("User").Where(u => Text(u, "Approved") == "true")));
        // A user's roles are the "UserRole" links ({userId, roleId}); the roles screen's pages and the dashboard's chart
        // count each role's stored users.
        app.MapGet("api/User/RoleCount", (JsonStore s) => List(Counted(s)));
        IResult PageOf(IEnumerable<JsonObject> rows, string? SearchString, int? PageNumber, int? PageSize) => StoreEndpoint.Json(StoreEndpoint.PageBody(
            JsonStore.Filter(rows, new[] { KeyValuePair.Create("SearchString", SearchString ?? "") }).ToList(), Math.Max(PageNumber ?? 1, 1), PageSize > 0 ? PageSize.Value : 50));
        app.MapGet("api/Role/DetailedRoles", (JsonStore s, string? SearchString, int? PageNumber, int? PageSize) => PageOf(Counted(s), SearchString, PageNumber, PageSize));
        // A role's users page lists the stored users that the user-role links give that role.
        app.MapGet("api/Role/{id}/Users", (JsonStore s, string id, string? SearchString, int? PageNumber, int? PageSize) =>
            PageOf(s.All("User").Where(u => UserRoles(s, Text(u, "Id")).Contains(id)), SearchString, PageNumber, PageSize));
        // The roles screen adds and renames a role as {roleId, roleName}; the role lists and the users' roles chart read {id, name}.
        app.MapMethods("api/Role", new[] { "POST", "PUT" }, (JsonObject role, JsonStore s) =>
        {
            role["id"] = role[JsonStore.FieldName(role, "RoleId") ?? "id"]?.DeepClone();
            role["name"] = role[JsonStore.FieldName(role, "RoleName") ?? "name"]?.DeepClone();
            return StoreEndpoint.Json(s.Upsert("Role", role));
        });
        app.MapGet("api/Role/GetUserRoles", (JsonStore s, string userId) => List(s.All("Role").Where(r => UserRoles(s, userId).Contains(Text(r, "Id")))));
        app.MapGet("api/Role/GetAllNonUserRoles/{userId}", (JsonStore s, string userId) => List(s.All("Role").Where(r => !UserRoles(s, userId).Contains(Text(r, "Id")))));
        app.MapPut("api/Role/AddRoleToUser", (JsonObject link, JsonStore s) => LinkRole(s, link, true));
        app.MapPut("api/Role/RemoveRoleFromUser", (JsonObject link, JsonStore s) => LinkRole(s, link, false));

        foreach (string owner in new[] { "User", "Role" })
        {
            app.MapGet($"api/Permission/{owner}PermSummary", (HttpContext c, JsonStore s, Accounts a) => Summary(c, Holder(c, s, a, owner)));
            app.MapGet($"api/Permission/{owner}Perms", (HttpContext c, JsonStore s, Accounts a) => Page(c, Holder(c, s, a, owner)));
            app.MapPut($"api/Permission/{owner}", (HttpContext c, JsonStore s, Accounts a) => Grant(Holder(c, s, a, owner), Claims(s, "", c.Request.Query["ClaimId"]), null, true));
            app.MapDelete($"api/Permission/{owner}", (HttpContext c, JsonStore s, Accounts a) => Grant(Holder(c, s, a, owner), Claims(s, "", c.Request.Query["ClaimId"]), null, false));
            app.MapPut($"api/Permission/{owner}/All", (HttpContext c, JsonStore s, Accounts a) => GrantAll(c, Holder(c, s, a, owner), true));
            app.MapPut($"api/Permission/{owner}/All/Remove", (HttpContext c, JsonStore s, Accounts a) => GrantAll(c, Holder(c, s, a, owner), false));
        }
        // A whole screen given to or taken from a user (api/Screen) or a role: the screen and all its claims.
        app.MapPost("api/Screen", (JsonObject body, JsonStore s, Accounts a) => GrantScreen(s, a, "User", body, true));
        app.MapPut("api/Screen/RemoveScreenFromUser", (JsonObject body, JsonStore s, Accounts a) => GrantScreen(s, a, "User", body, false));
        app.MapPut("api/Screen/AddScreenToRole", (JsonObject body, JsonStore s, Accounts a) => GrantScreen(s, a, "Role", body, true));
        app.MapPut("api/Screen/RemoveScreenFromRole", (JsonObject body, JsonStore s, Accounts a) => GrantScreen(s, a, "Role", body, false));

        // The screens, each with its claims.
        app.MapGet("api/Dictionaries/GetAllScreens", (JsonStore s) => List(s.All("Screen").Select(screen =>
        {
            screen["screenClaims"] = new JsonArray(Claims(s, Text(screen, "ScreenCode"), null).Cast<JsonNode>().ToArray());
            return screen;
        })));
        foreach (var (method, route, list) in ScreenLists)
        {
            app.MapMethods(route, new[] { method }, async (HttpContext c, JsonStore s) =>
            {
                string? id = c.Request.RouteValues["id"]?.ToString();
                if (method == "GET")
                {
                    var filters = c.Request.Query.Select(q => KeyValuePair.Create(q.Key, q.Value.ToString()));
                    return List(JsonStore.Filter(s.All(list), filters));
                }
                if (method == "DELETE")
                {
                    return StoreEndpoint.Json(id is null ? null : s.Delete(list, id));
                }
                var record = await c.Request.ReadFromJsonAsync<JsonObject>() ?? new JsonObject();
                if (id is not null)
                {
                    record[JsonStore.IdName(record) ?? "id"] = long.TryParse(id, out long number) ? number : id;
                }
                return StoreEndpoint.Json(s.Upsert(list, record));
            });
        }

        // A company made by the new-company wizard: its record carries the chosen language's code and master currency, and no logo yet.
        app.MapPost("api/Company", (JsonObject wizard, JsonStore s) =>
        {
            var company = (JsonObject)wizard.DeepClone();
            company["languageCode"] = Text(s.Find("Language", Text(wizard, "LanguageId")), "LangCulture").Split('-')[0];
            company["mainCurrencyId"] = Value(Text(wizard, "CurrencyId"));
            company["currencyName"] = Text(s.Find("Currency/MasterCurrencies", Text(wizard, "CurrencyId")), "Code");
            company["companyLogo"] = "";
            JsonObject stored = s.Add("Company", company);
            // The account picked per setup type in the wizard (by its code in the chart) is the company's account of that type.
            var picked = wizard[JsonStore.FieldName(wizard, "DefaultAccounts") ?? "defaultAccounts"] as JsonArray ?? new JsonArray();
            SaveCompanyAccounts(s, picked.OfType<JsonObject>().Select(a => new JsonObject
            {
                ["companyId"] = stored["id"]!.DeepClone(),
                ["accountSetupTypeId"] = Value(Text(a, "AccountTypeId")),
                ["accountId"] = s.All("ChartOfAccounts").FirstOrDefault(c => Text(c, "AccountCode") == Text(a, "AccountCode")) is JsonObject c ? Value(Text(c, "Id")) : null,
            }));
            return StoreEndpoint.Json(stored);
        });
        // A company's setup page: its account per setup type (one row per company and type, a save replacing the
        // type's row), the chart's accounts it picks from (those that are no group) and its logo (the company's one image, kept for
        // api/Company/Logo, its name on the company).
        app.MapPut("api/CompanyAccount", (JsonArray rows, JsonStore s) => List(SaveCompanyAccounts(s, rows.OfType<JsonObject>())));
        app.MapGet("api/ChartOfAccounts/LeavesByCompany", (JsonStore s) => List(s.All("ChartOfAccounts").Where(a => Text(a, "IsGroup") != "true")));
        // The wizard's accounts step picks from the same leaves.
        app.MapGet("api/ChartOfAccounts/GetChartTemplateLeaves", (JsonStore s) => List(s.All("ChartOfAccounts").Where(a => Text(a, "IsGroup") != "true")));
        app.MapPost("api/Company/SaveCompanyLogo/{id}", async (HttpContext c, JsonStore s, string id) =>
        {
            var form = await c.Request.ReadFormAsync();
            if (form.Files.FirstOrDefault() is not IFormFile file || s.Find("Company", id) is not JsonObject company)
            {
                return Results.BadRequest("No company or no image.");
            }
            using var image = new MemoryStream();
            await file.CopyToAsync(image);
            s.Upsert("Company/Logo", new JsonObject { ["id"] = Value(id), ["companyId"] = Value(id), ["path"] = file.FileName, ["base64"] = $"data:{file.ContentType};base64,{Convert.ToBase64String(image.ToArray())}" });
            company[JsonStore.FieldName(company, "CompanyLogo") ?? "companyLogo"] = file.FileName;
            s.Upsert("Company", company);
            return Results.Ok();
        });

        // The tenants screen's dialog saves a tenant through the wizard's route: its record in the tenants' list (ClientArea).
        app.MapPut("api/Wizard/UpdateTenant", (JsonObject tenant, JsonStore s) => StoreEndpoint.Json(s.Upsert("ClientArea", tenant)));

        // The notification bar's (x) puts to api/notification/{id} with no body: that notification is hidden.
        app.MapPut("api/notification/{id}", async (HttpContext c, JsonStore s, string id) =>
        {
            if (c.Request.ContentType is not null)
            {
                return await StoreEndpoint.Handle(c, s, "notification/" + id);
            }
            if (s.Find("notification", id) is not JsonObject notification)
            {
                return Results.NotFound($"No notification has id {id}.");
            }
            notification[JsonStore.FieldName(notification, "IsHidden") ?? "isHidden"] = true;
            s.Upsert("notification", notification);
            return Results.Ok();
        });
    }

    /// <summary>
    /// A user is made for an employee: the one with the same e-mail, or the one the request carries (the screen asks for it when
    /// none matches). Without either the answer is unsuccessful and nothing is stored.
    /// </summary>
    private static IResult AddUser(JsonObject request, JsonStore store, Accounts accounts)
    {
        string userName = Text(request, "UserName"), email = Text(request, "Email"), password = Text(request, "Password");
        if (userName == "" || email == "" || password == "")
        {
            return Results.Text("User name, e-mail and password are required", statusCode: StatusCodes.Status400BadRequest);
        }
        if (accounts.Find(email) is not null || accounts.Find(userName) is not null)
        {
            return Results.Text("This email or user name is already registered", statusCode: StatusCodes.Status400BadRequest);
        }
        bool known = store.All("Employee").Any(e => Text(e, "Email").Equals(email, StringComparison.OrdinalIgnoreCase));
        JsonObject? employee = JsonStore.FieldName(request, "Employee") is string field ? request[field] as JsonObject : null;
        if (!known && employee is null)
        {
            return StoreEndpoint.Json(new JsonObject { ["success"] = false, ["user"] = null });
        }
        if (!known)
        {
            employee = (JsonObject)employee!.DeepClone();
            if (Text(employee, "CompanyId") is "" or "0")
            {
                employee[JsonStore.FieldName(employee, "CompanyId") ?? "companyId"] = request[JsonStore.FieldName(request, "CompanyId") ?? "companyId"]?.DeepClone();
            }
            store.Add("Employee", employee);
        }
        StandInUser user = accounts.Register(userName, email, password, userName, AuthEndpoints.NextUserId(store));
        user.IsApproved = true;
        JsonObject record = AuthEndpoints.UserRecord(user);
        foreach (string name in new[] { "RoleId", "IsPosUser" })
        {
            if (JsonStore.FieldName(request, name) is string f)
            {
                record[f] = request[f]?.DeepClone();
            }
        }
        JsonObject stored = store.Add("User", record);
        if (Text(request, "RoleId") is { Length: > 0 } roleId)
        {
            LinkRole(store, new JsonObject { ["userId"] = user.Id, ["roleId"] = Value(roleId) }, true);
        }
        return StoreEndpoint.Json(new JsonObject { ["success"] = true, ["user"] = stored });
    }

    private static IEnumerable<JsonObject> Counted(JsonStore store) => store.All("Role").Select(role =>
    {
        role[JsonStore.FieldName(role, "UsersCount") ?? "usersCount"] = store.All("UserRole")
            .Count(l => Text(l, "RoleId") == Text(role, "Id") && store.Find("User", Text(l, "UserId")) is not null);
        return role;
    });

    private static HashSet<string> UserRoles(JsonStore store, string userId)
    {
        return store.All("UserRole").Where(l => Text(l, "UserId") == userId).Select(l => Text(l, "RoleId")).ToHashSet();
    }

    /// <summary>Links a user to a role, or unlinks them; the answer is the role.</summary>
    private static IResult LinkRole(JsonStore store, JsonObject link, bool add)
    {
        string userId = Text(link, "UserId"), roleId = Text(link, "RoleId");
        var existing = store.All("UserRole").Where(l => Text(l, "UserId") == userId && Text(l, "RoleId") == roleId).ToList();
        if (add && existing.Count == 0)
        {
            store.Add("UserRole", new JsonObject { ["userId"] = Value(userId), ["roleId"] = Value(roleId) });
        }
        foreach (JsonObject gone in add ? new List<JsonObject>() : existing)
        {
            store.Delete("UserRole", Text(gone, "Id"));
        }
        return StoreEndpoint.Json(store.Find("Role", roleId) ?? new JsonObject());
    }

    /// <summary>
    /// The user or role a permission route is about (its UserId/RoleId, or Id), and what it holds: the "Permission/User" or
    /// "Permission/Role" records, one per claim ({userId, claimId}) and one per screen ({userId, screenCode}). An
    /// administrator holds everything.
    /// </summary>
    private sealed class Permissions(JsonStore store, string list, string key, string id, bool all)
    {
        public JsonStore Store => store;
        public string List => list;
        public string Key => key;
        public string Id => id;
        public bool All => all;
        public List<JsonObject> Held { get; } = JsonStore.Filter(store.All(list), new[] { KeyValuePair.Create(key, id) })
            .Where(p => JsonStore.FieldName(p, key) is not null).ToList();
    }

    private static Permissions Holder(HttpContext context, JsonStore store, Accounts accounts, string owner)
    {
        var query = context.Request.Query;
        string id = query[owner + "Id"].ToString() is { Length: > 0 } named ? named : query["Id"].ToString();
        return new Permissions(store, "Permission/" + owner, owner + "Id", id, owner == "User" && accounts.Find(id) is { IsAdmin: true });
    }

    private static IResult Summary(HttpContext context, Permissions holder)
    {
        var claims = Claims(holder.Store, "", null, Module(holder.Store.All("Screen"), context.Request.Query["ModuleCode"])).ToList();
        var types = holder.Store.All("ScreenClaimType").Select(type =>
        {
            var ofType = claims.Where(c => Text(c, "ClaimTypeId") == Text(type, "Id")).ToList();
            return (JsonNode)new JsonObject
            {
                ["id"] = type[JsonStore.IdName(type) ?? "id"]?.DeepClone(),
                ["claimName"] = Text(type, "ClaimTypeName"),
                ["toolTip"] = Text(type, "ClaimTypeName"),
                ["hasPerm"] = holder.All || ofType.Count > 0 && ofType.All(c => Holds(holder, c)),
            };
        });
        return StoreEndpoint.Json(new JsonObject
        {
            ["hasAllPerms"] = holder.All || claims.Count > 0 && claims.All(c => Holds(holder, c)),
            ["types"] = new JsonArray(types.ToArray()),
        });
    }

    private static IResult Page(HttpContext context, Permissions holder)
    {
        var query = context.Request.Query;
        string search = query["SearchString"].ToString();
        var screens = Module(holder.Store.All("Screen"), query["ModuleCode"])
            .Where(s => search == "" || Text(s, "ScreenName").Contains(search, StringComparison.OrdinalIgnoreCase) || Text(s, "ScreenCode").Contains(search, StringComparison.OrdinalIgnoreCase))
            .Select(screen =>
            {
                var claims = Claims(holder.Store, Text(screen, "ScreenCode"), null).ToList();
                bool screenHeld = holder.All || holder.Held.Any(p => Text(p, "ScreenCode") == Text(screen, "ScreenCode"));
                return new JsonObject
                {
                    ["screenCode"] = Text(screen, "ScreenCode"),
                    ["screenName"] = Text(screen, "ScreenName"),
                    ["hasAllPerms"] = screenHeld && claims.All(c => Holds(holder, c)),
                    ["claims"] = new JsonArray(claims.Select(c => (JsonNode)new JsonObject
                    {
                        ["id"] = c[JsonStore.IdName(c) ?? "id"]?.DeepClone(),
                        ["claimType"] = Text(c, "ClaimType"),
                        ["tooltip"] = Text(c, "ClaimName"),
                        ["hasPerm"] = Holds(holder, c),
                    }).ToArray()),
                };
            }).ToList();
        int page = int.TryParse(query["PageNumber"], out int n) && n > 0 ? n : 1;
        int size = int.TryParse(query["PageSize"], out int z) && z > 0 ? z : 50;
        return StoreEndpoint.Json(StoreEndpoint.PageBody(screens, page, size));
    }

    /// <summary>Gives (or takes) the claims of the module's screens, of one claim type when ClaimTypeId names one; without a type, the screens too.</summary>
    private static IResult GrantAll(HttpContext context, Permissions holder, bool give)
    {
        string type = context.Request.Query["ClaimTypeId"].ToString();
        var screens = Module(holder.Store.All("Screen"), context.Request.Query["ModuleCode"]);
        var claims = Claims(holder.Store, "", null, screens).Where(c => type == "" || Text(c, "ClaimTypeId") == type).ToList();
        return Grant(holder, claims, type == "" ? screens.Select(s => Text(s, "ScreenCode")) : null, give);
    }

    private static IResult GrantScreen(JsonStore store, Accounts accounts, string owner, JsonObject body, bool give)
    {
        string id = Text(body, owner + "Id");
        var holder = new Permissions(store, "Permission/" + owner, owner + "Id", id, false);
        string code = Text(body, "ScreenCode");
        var claims = Claims(store, code, null).ToList();
        Grant(holder, claims, new[] { code }, give);
        return List(claims.Select(c => new JsonObject
        {
            ["id"] = c[JsonStore.IdName(c) ?? "id"]?.DeepClone(),
            ["claimType"] = Text(c, "ClaimType"),
            ["tooltip"] = Text(c, "ClaimName"),
            ["hasPerm"] = give,
        }));
    }

    private static IResult Grant(Permissions holder, IEnumerable<JsonObject> claims, IEnumerable<string>? screens, bool give)
    {
        var wanted = claims.Select(c => ("ClaimId", Text(c, "Id"))).Concat((screens ?? Enumerable.Empty<string>()).Select(s => ("ScreenCode", s)));
        var held = holder.Held;
        foreach (var (name, value) in wanted)
        {
            var existing = held.Where(p => Text(p, name) == value).ToList();
            if (give && existing.Count == 0)
            {
                holder.Store.Add(holder.List, new JsonObject { [Camel(holder.Key)] = Value(holder.Id), [Camel(name)] = Value(value) });
            }
            foreach (JsonObject gone in give ? new List<JsonObject>() : existing)
            {
                holder.Store.Delete(holder.List, Text(gone, "Id"));
            }
        }
        return StoreEndpoint.Json(JsonValue.Create(true));
    }

    private static List<JsonObject> SaveCompanyAccounts(JsonStore store, IEnumerable<JsonObject> rows) => rows.Select(row =>
    {
        var saved = (JsonObject)row.DeepClone();
        if (store.All("CompanyAccount").FirstOrDefault(r => Text(r, "CompanyId") == Text(row, "CompanyId") && Text(r, "AccountSetupTypeId") == Text(row, "AccountSetupTypeId")) is JsonObject same)
        {
            saved["id"] = same["id"]!.DeepClone();
        }
        return store.Upsert("CompanyAccount", saved);
    }).ToList();

    private static bool Holds(Permissions holder, JsonObject claim) => holder.All || holder.Held.Any(p => Text(p, "ClaimId") == Text(claim, "Id"));

    /// <summary>The claims of a screen (by code), the one claim with the given id, or the claims of the given screens.</summary>
    private static IEnumerable<JsonObject> Claims(JsonStore store, string screenCode, string? claimId, List<JsonObject>? screens = null)
    {
        var codes = screens?.Select(s => Text(s, "ScreenCode")).ToHashSet();
        return store.All("ScreenClaim").Where(c => claimId is not null ? Text(c, "Id") == claimId
            : codes is not null ? codes.Contains(Text(c, "ScreenCode"))
            : Text(c, "ScreenCode") == screenCode);
    }

    /// <summary>The screens of a module; all of them when no module is named.</summary>
    private static List<JsonObject> Module(List<JsonObject> screens, string? moduleCode)
    {
        return string.IsNullOrEmpty(moduleCode) ? screens : screens.Where(s => Text(s, "ModuleCode").Equals(moduleCode, StringComparison.OrdinalIgnoreCase)).ToList();
    }

    private static IResult List(IEnumerable<JsonObject> records) => StoreEndpoint.Json(new JsonArray(records.Cast<JsonNode>().ToArray()));

    private static string Text(JsonObject? record, string name) =>
        record is not null && JsonStore.FieldName(record, name) is string field ? JsonStore.IdText(record[field]) : "";

    private static decimal Number(JsonObject? record, string name) => decimal.TryParse(Text(record, name), out decimal n) ? n : 0;

    private static JsonNode Value(string text) => long.TryParse(text, out long n) ? JsonValue.Create(n) : JsonValue.Create(text);

    private static string Camel(string name) => char.ToLowerInvariant(name[0]) + name[1..];
}
