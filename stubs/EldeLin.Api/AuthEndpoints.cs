// Stand-in routes of sign-in and of what the signed-in user may see: api/Auth/*, api/Company/UserCompanies and ActiveCompany, api/UserLocationAccess/GetDefaultLocation, api/CRMAgents/Current, the screen dictionaries.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace EldeLin.Api;

public static class AuthEndpoints
{
    private const string BadLogin = "Invalid Email/UserName or Password";
    private const string NotApproved = "User has not been approved yet";

    public static void MapAuth(this WebApplication app)
    {
        var auth = app.MapGroup("api/Auth");
        auth.MapPost("Login", Login);
        auth.MapPost("Refresh", Refresh);
        auth.MapPost("Register", Register);
        auth.MapPost("ForgotPassword", ForgotPassword);
        auth.MapPost("ResetPassword", ResetPassword);
        auth.MapGet("IsAdmin", (HttpContext c, Accounts a) => Signed(c, a, user => StoreEndpoint.Json(JsonValue.Create(user.IsAdmin))));
        auth.MapGet("GetUserModules", (HttpContext c, Accounts a, JsonStore s) => Signed(c, a, user => StoreEndpoint.Json(Modules(c, s, user))));
        auth.MapGet("GetUserMenus", (HttpContext c, Accounts a, JsonStore s) => Signed(c, a, user => StoreEndpoint.Json(Menus(c, s, user))));
        auth.MapGet("GetUserScreens", (HttpContext c, Accounts a, JsonStore s, string? moduleCode) => Signed(c, a, user => StoreEndpoint.Json(Screens(s, user, moduleCode))));
        auth.MapGet("GetUserScreenPerms", (HttpContext c, Accounts a, JsonStore s, string? screenCode) => Signed(c, a, user => StoreEndpoint.Json(Perms(s, user))));

        // The companies the user is linked to ("Company/UserCompanies" list); all of them for a user with no links.
        app.MapGet("api/Company/UserCompanies", (HttpContext c, Accounts a, JsonStore s) => Signed(c, a, user =>
        {
            var links = JsonStore.Filter(s.All("Company/UserCompanies"), new[] { KeyValuePair.Create("UserId", user.Id.ToString()) })
                .Where(l => JsonStore.FieldName(l, "UserId") is not null)
                .Select(l => Text(l, "CompanyId")).ToHashSet();
            var companies = s.All("Company").Where(co => links.Count == 0 || links.Contains(Text(co, "Id"))).Cast<JsonNode>().ToArray();
            return StoreEndpoint.Json(new JsonArray(companies));
        }));
        app.MapGet("api/Company/ActiveCompany", (HttpContext c, Accounts a, JsonStore s) => Signed(c, a, user =>
        {
            string companyId = c.Request.Headers["CompanyId"].ToString();
            JsonObject? company = (companyId != "" ? s.Find("Company", companyId) : null) ?? s.All("Company").FirstOrDefault();
            return company is null ? Results.NotFound("The user has no company.") : StoreEndpoint.Json(company);
        }));
        // The words of a screen, each standing for itself: the ScreenWord record of that screen, or the shared one (screenId 0).
        app.MapGet("api/Dictionaries/ScreenDictionary/{screenId}", (JsonStore s, string screenId) =>
        {
            var all = s.All("ScreenWord");
            JsonObject? entry = JsonStore.Filter(all, new[] { KeyValuePair.Create("ScreenId", screenId) }).FirstOrDefault()
                ?? JsonStore.Filter(all, new[] { KeyValuePair.Create("ScreenId", "0") }).FirstOrDefault();
            var words = new JsonObject();
            foreach (JsonNode? word in (entry?["words"] as JsonArray) ?? new JsonArray())
            {
                words[word!.GetValue<string>()] = word.GetValue<string>();
            }
            return StoreEndpoint.Json(words);
        });
        // The support agent record of the signed-in user; none when the user is no agent.
        app.MapGet("api/CRMAgents/Current", (HttpContext c, Accounts a, JsonStore s) => Signed(c, a, user =>
            JsonStore.Filter(s.All("CRMAgents"), new[] { KeyValuePair.Create("UserId", user.Id.ToString()) }).FirstOrDefault() is JsonObject agent
                && JsonStore.FieldName(agent, "UserId") is not null ? StoreEndpoint.Json(agent) : Results.NoContent()));
        app.MapGet("api/UserLocationAccess/GetDefaultLocation", (HttpContext c, Accounts a, JsonStore s) => Signed(c, a, user =>
        {
            var mine = JsonStore.Filter(s.All("UserLocationAccess"), new[] { KeyValuePair.Create("UserId", user.Id.ToString()) }).ToList();
            JsonObject? access = JsonStore.Filter(mine, new[] { KeyValuePair.Create("IsDefault", "true") }).FirstOrDefault() ?? mine.FirstOrDefault();
            return access is null ? Results.NoContent() : StoreEndpoint.Json(access);
        }));
    }

    /// <summary>Runs the answer for the user of the request's "token" header (or bearer Authorization); 401 without a valid one.</summary>
    internal static IResult Signed(HttpContext context, Accounts accounts, Func<StandInUser, IResult> answer)
    {
        StandInUser? user = SignedUser(context, accounts);
        return user is null ? Results.Text("The token is missing, invalid or expired.", statusCode: StatusCodes.Status401Unauthorized) : answer(user);
    }

    /// <summary>The user of the request's "token" header (or bearer Authorization); null without a valid one.</summary>
    internal static StandInUser? SignedUser(HttpContext context, Accounts accounts)
    {
        string token = context.Request.Headers["token"].ToString();
        string authorization = context.Request.Headers.Authorization.ToString();
        if (token == "" && authorization.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
        {
            token = authorization["Bearer ".Length..];
        }
        return accounts.Read(token);
    }

    private static async Task<IResult> Login(HttpContext context, Accounts accounts)
    {
        JsonObject? request = await ReadObject(context);
        StandInUser? user = accounts.Find(Text(request, "Email") ?? Text(request, "UserName"));
        string password = Text(request, "Password") ?? "";
        if (user is null || password == "" || user.Password != password)
        {
            return Results.Text(BadLogin, statusCode: StatusCodes.Status400BadRequest);
        }
        if (!user.IsApproved)
        {
            return Results.Text(NotApproved, statusCode: StatusCodes.Status400BadRequest);
        }
        return Tokens(context, accounts, user);
    }

    private static async Task<IResult> Refresh(HttpContext context, Accounts accounts)
    {
        JsonObject? request = await ReadObject(context);
        StandInUser? user = accounts.Read(Text(request, "Token"), allowExpired: true);
        if (user is null || !accounts.Redeem(Text(request, "RefreshToken"), user))
        {
            return Results.Text("The refresh token is invalid.", statusCode: StatusCodes.Status400BadRequest);
        }
        return Tokens(context, accounts, user);
    }

    /// <summary>The token and refresh token go in the "token" and "refreshToken" headers, and in the body too.</summary>
    private static IResult Tokens(HttpContext context, Accounts accounts, StandInUser user)
    {
        var (token, refreshToken) = accounts.Issue(user);
        context.Response.Headers["token"] = token;
        context.Response.Headers["refreshToken"] = refreshToken;
        return StoreEndpoint.Json(new JsonObject
        {
            ["isSuccessfull"] = true,
            ["message"] = "",
            ["token"] = token,
            ["refreshToken"] = refreshToken,
            ["userId"] = user.Id,
            ["userName"] = user.UserName,
        });
    }

    private static async Task<IResult> Register(HttpContext context, Accounts accounts, JsonStore store)
    {
        JsonObject? request = await ReadObject(context);
        string email = Text(request, "Email") ?? "";
        string userName = Text(request, "UserName") ?? email;
        string password = Text(request, "Password") ?? "";
        string? confirm = Text(request, "ConfirmPassword");
        string? problem = email == "" || password == "" ? "Email and password are required"
            : confirm is not null && confirm != password ? "The passwords do not match"
            : accounts.Find(email) is not null || accounts.Find(userName) is not null ? "This email or user name is already registered"
            : null;
        if (problem is not null)
        {
            return Results.Json(new { isSuccessfull = false, message = problem }, statusCode: StatusCodes.Status400BadRequest);
        }
        string fullName = string.Join(' ', new[] { Text(request, "FirstName"), Text(request, "LastName") }.Where(n => !string.IsNullOrWhiteSpace(n)));
        StandInUser user = accounts.Register(userName, email, password, fullName == "" ? userName : fullName, NextUserId(store));
        store.Add("User", UserRecord(user));
        return Results.Json(new { isSuccessfull = true, message = "Registered; waiting for approval" });
    }

    /// <summary>Makes a reset link and writes it to the log, in place of the e-mail a real server sends.</summary>
    private static async Task<IResult> ForgotPassword(HttpContext context, Accounts accounts, ILogger<Accounts> log, string? fullUri)
    {
        string email = "";
        using (var reader = new StreamReader(context.Request.Body))
        {
            string text = await reader.ReadToEndAsync();
            try { email = JsonNode.Parse(text) is JsonValue v ? v.GetValue<string>() : Text(JsonNode.Parse(text) as JsonObject, "Email") ?? ""; }
            catch (JsonException) { email = text; }
        }
        if (accounts.Find(email) is StandInUser user)
        {
            string token = accounts.NewResetToken(user);
            string baseUri = string.IsNullOrEmpty(fullUri) ? $"{context.Request.Scheme}://{context.Request.Host}/" : fullUri;
            log.LogInformation("Password reset link for {Email}: {Link}", user.Email, $"{baseUri.TrimEnd('/')}/ResetPassword?Token={Uri.EscapeDataString(token)}");
        }
        return Results.Ok();
    }

    private static async Task<IResult> ResetPassword(HttpContext context, Accounts accounts)
    {
        JsonObject? request = await ReadObject(context);
        string password = Text(request, "Password") ?? "";
        string? resetToken = Text(request, "ResetToken") ?? Text(request, "Token");
        if (password == "" || !accounts.ResetPassword(resetToken is null ? null : Uri.UnescapeDataString(resetToken), password))
        {
            return Results.Text("The reset link is invalid or has been used.", statusCode: StatusCodes.Status500InternalServerError);
        }
        return Results.Ok();
    }

    /// <summary>Module code to module, names in Arabic when the request's LangCode is "ar".</summary>
    private static JsonObject Modules(HttpContext context, JsonStore store, StandInUser user)
    {
        bool arabic = context.Request.Headers["LangCode"].ToString().StartsWith("ar", StringComparison.OrdinalIgnoreCase);
        var result = new JsonObject();
        if (!user.IsAdmin)
        {
            return result;
        }
        foreach (JsonObject module in store.All("Module"))
        {
            if (arabic && Text(module, "ModuleForeignName") is string foreign && foreign != "")
            {
                module[JsonStore.FieldName(module, "ModuleName") ?? "moduleName"] = foreign;
            }
            result[Text(module, "ModuleCode") ?? ""] = module;
        }
        return result;
    }

    /// <summary>The menu records as a tree: each group with its entries under "userMenus".</summary>
    private static JsonArray Menus(HttpContext context, JsonStore store, StandInUser user)
    {
        bool arabic = context.Request.Headers["LangCode"].ToString().StartsWith("ar", StringComparison.OrdinalIgnoreCase);
        var modules = Modules(context, store, user).Select(m => m.Key).ToHashSet(StringComparer.OrdinalIgnoreCase);
        var menus = store.All("Menu")
            .Where(m => modules.Contains(Text(m, "ModuleCode") ?? ""))
            .OrderBy(m => m["order"]?.GetValue<int>() ?? 0)
            .ToList();
        JsonArray Children(string? parentId) => new(menus
            .Where(m => (Text(m, "ParentId") ?? "") == (parentId ?? ""))
            .Select(m =>
            {
                var menu = (JsonObject)m.DeepClone();
                if (arabic && Text(menu, "MenuForeignName") is string foreign && foreign != "")
                {
                    menu["menuName"] = foreign;
                }
                menu["userMenus"] = Children(Text(m, "Id"));
                return (JsonNode)menu;
            }).ToArray());
        return Children(null);
    }

    private static JsonObject Screens(JsonStore store, StandInUser user, string? moduleCode)
    {
        var result = new JsonObject();
        if (user.IsAdmin)
        {
            foreach (JsonObject screen in store.All("Screen"))
            {
                result[Text(screen, "ScreenCode") ?? ""] = Text(screen, "ScreenName") ?? "";
            }
        }
        return result;
    }

    private static JsonObject Perms(JsonStore store, StandInUser user)
    {
        var result = new JsonObject();
        if (user.IsAdmin)
        {
            foreach (JsonObject claim in store.All("Claim"))
            {
                string name = Text(claim, "ClaimName") ?? "";
                result[name] = name;
            }
        }
        return result;
    }

    /// <summary>The id after those of the users the store lists (seeded or added).</summary>
    public static int NextUserId(JsonStore store) =>
        store.All("User").Select(u => int.TryParse(JsonStore.IdText(u[JsonStore.IdName(u) ?? "id"]), out int id) ? id : 0).DefaultIfEmpty(0).Max() + 1;

    public static JsonObject UserRecord(StandInUser user) => new()
    {
        ["id"] = user.Id,
        ["userName"] = user.UserName,
        ["email"] = user.Email,
        ["displayName"] = user.FullName,
        ["isAdmin"] = user.IsAdmin,
        ["approved"] = user.IsApproved,
        ["active"] = true,
    };

    private static async Task<JsonObject?> ReadObject(HttpContext context)
    {
        try
        {
            return await JsonSerializer.DeserializeAsync<JsonObject>(context.Request.Body);
        }
        catch (JsonException)
        {
            return null;
        }
    }

    private static string? Text(JsonObject? record, string name)
    {
        if (record is null || JsonStore.FieldName(record, name) is not string field || record[field] is null)
        {
            return null;
        }
        return JsonStore.IdText(record[field]);
    }
}
