// Stand-in for the game's server, which is not here. A small ASP.NET Core minimal API that keeps
// players, the refunds set for them, companies, chat messages, votes, mini-game scores, bankrupt
// lists and error reports in memory, and answers the paths that src/ApiUrls.cs builds (under /v1),
// each answer computed from what it was sent, and the server clock that ApiManager reads at start
// (/gameapi/v1/models/server.php). The game is pointed at it by the environment variable
// SECURITY_API_URL (e.g. http://127.0.0.1:5080). It listens on 127.0.0.1 only: the URL comes from --urls or
// ASPNETCORE_URLS, by default http://127.0.0.1:5080. Unknown paths answer 404.
//
// Tokens: /register gives a player an auth_token. A request acts for the player whose token it
// carries, as the game sends it: "Authorization: Bearer <token>" (GET) or "?access_token=<token>"
// (POST, PUT, DELETE; the game may append it after a '?' that is already there).
using System.Globalization;
using System.Text.Json.Nodes;

var builder = WebApplication.CreateBuilder(args);
var urls = builder.Configuration["urls"] ?? "http://127.0.0.1:5080";
foreach (var url in urls.Split(';', StringSplitOptions.RemoveEmptyEntries))
{
    if (new Uri(url).Host != "127.0.0.1")
    {
        Console.Error.WriteLine($"{url}: this stand-in listens on 127.0.0.1 only");
        return 1;
    }
}
builder.WebHost.UseUrls(urls);
var app = builder.Build();
var s = new Store();
var v1 = app.MapGroup("/v1");

// ---- time: the server's clock. "time" as SetServerTime parses it, "datetime" as
// DetectionOfCheating parses it (ParseDateTime.GetDate: DateTime.FromBinary of an Int64).
v1.MapGet("/time", () =>
{
    var now = DateTime.UtcNow;
    return J(new JsonObject
    {
        ["time"] = now.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture),
        ["datetime"] = now.ToBinary().ToString(CultureInfo.InvariantCulture),
    });
});

// ---- players
// {nick, migration}: migration 0 creates the nick ("already exists" if taken); migration 1 gives a
// new token to an existing nick ("does not exist" otherwise, upon which the game registers anew).
v1.MapPost("/register", async (HttpContext c) =>
{
    var b = await Body(c);
    var nick = Str(b, "nick");
    if (string.IsNullOrWhiteSpace(nick)) return Err(400, "nick is required");
    lock (s)
    {
        bool exists = s.Players.ContainsKey(nick), migration = Num(b, "migration") != 0;
        if (migration && !exists) return Err(404, $"nick {nick} does not exist");
        if (!migration && exists) return Err(409, $"nick {nick} already exists");
        if (!exists) s.Players[nick] = new JsonObject { ["nick"] = nick };
        foreach (var old in s.Tokens.Where(t => t.Value == nick).Select(t => t.Key).ToList()) s.Tokens.Remove(old);
        var token = Guid.NewGuid().ToString("N");
        s.Tokens[token] = nick;
        return J(new JsonObject { ["nick"] = nick, ["auth_token"] = token }, exists ? 200 : 201);
    }
});

v1.MapGet("/players/{nick}", (string nick) =>
{
    lock (s) return s.Players.TryGetValue(nick, out var p) ? J(p.DeepClone()) : Err(404, $"nick {nick} does not exist");
});

// Stores every field sent (country_code, crystals, fans, prestige, is_cheater, rank …); only the
// player's own token may write. nick and company_name are kept by the server.
v1.MapPut("/players/{nick}", async (HttpContext c, string nick) =>
{
    var b = await Body(c);
    if (b == null) return Err(400, "a JSON object is required");
    lock (s)
    {
        if (!s.Players.TryGetValue(nick, out var p)) return Err(404, $"nick {nick} does not exist");
        if (Caller(c) != nick) return Err(401, "invalid or missing token");
        foreach (var (k, v) in b)
            if (k != "nick" && k != "company_name") p[k] = v?.DeepClone();
        return J(p.DeepClone());
    }
});

// Refunds set by an administrator: a PUT sets fields of a player's overrides, in the shape RefundFromApi
// reads (money, crystals, prestige_level, highest_car_researched, highest_building_lvl, company_name);
// the owner of the token gets them once, then they are cleared, and an empty object (no refund) after.
v1.MapPut("/players/{nick}/admin_overrides", async (HttpContext c, string nick) =>
{
    var b = await Body(c);
    if (b == null) return Err(400, "a JSON object is required");
    lock (s)
    {
        if (!s.Players.ContainsKey(nick)) return Err(404, $"nick {nick} does not exist");
        var o = s.Overrides.TryGetValue(nick, out var set) ? set : s.Overrides[nick] = new JsonObject();
        foreach (var (k, v) in b) o[k] = v?.DeepClone();
        return J(o.DeepClone());
    }
});

v1.MapGet("/players/{nick}/admin_overrides", (HttpContext c, string nick) =>
{
    lock (s)
    {
        if (!s.Players.ContainsKey(nick)) return Err(404, $"nick {nick} does not exist");
        if (Caller(c) != nick) return Err(401, "invalid or missing token");
        return J(s.Overrides.Remove(nick, out var set) ? set : new JsonObject());
    }
});

v1.MapGet("/players/bankrupts/{company}", (string company) =>
    Read(company, co => new JsonObject { ["bankrupt_players"] = Arr(co.Bankrupts.Select(x => x.DeepClone())) }));

// Adds the caller (a member) to the company's bankrupts, with the date and what was sent.
v1.MapPost("/players/bankrupts/{company}", (HttpContext c, string company) => Act(c, company, false, (co, nick, b) =>
{
    var now = DateTime.UtcNow;
    var entry = new JsonObject
    {
        ["nick"] = nick,
        ["date"] = now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
        ["bankrupted_at"] = Str(b, "bankrupted_at") ?? now.ToString("o", CultureInfo.InvariantCulture),
    };
    co.Bankrupts.Add(entry);
    return J(entry.DeepClone(), 201);
}));

// ---- rankings, from the stored players (cheaters left out), by fans
v1.MapGet("/player_ranking/{cc}/{nick}", (string cc, string nick) =>
{
    lock (s)
    {
        var ladder = s.Players.Values.Where(p => Str(p, "country_code") == cc && !Bool(p, "is_cheater"))
            .OrderByDescending(p => Num(p, "fans")).ThenByDescending(p => Num(p, "money_earned"))
            .ThenBy(p => Str(p, "nick"), StringComparer.Ordinal).ToList();
        JsonObject Row(JsonObject p) => new()
        {
            ["nick"] = Str(p, "nick"), ["country_code"] = cc, ["money_earned"] = Num(p, "money_earned"), ["fans"] = Num(p, "fans"),
        };
        int i = ladder.FindIndex(p => Str(p, "nick") == nick);
        var current = i < 0 ? null : Row(ladder[i]);
        if (current != null) current["rank"] = i + 1;
        return J(new JsonObject { ["ladder"] = Arr(ladder.Select(Row)), ["current_player"] = current });
    }
});

// A company stands in the ranking of its owner's country; the caller's company is current_company.
v1.MapGet("/companies/ranking/{cc}", (HttpContext c, string cc) =>
{
    lock (s)
    {
        var ladder = s.Companies.Values.Where(co => Str(s.Players[co.Owner], "country_code") == cc)
            .Select(co =>
            {
                var members = co.Members.Select(m => s.Players[m]).Where(p => !Bool(p, "is_cheater")).ToList();
                return new JsonObject
                {
                    ["company_name"] = co.Name, ["non_cheater_members_count"] = members.Count, ["fans_sum"] = members.Sum(p => Num(p, "fans")),
                };
            })
            .OrderByDescending(r => (long)r["fans_sum"]).ThenBy(r => (string)r["company_name"], StringComparer.Ordinal).ToList();
        var caller = Caller(c);
        var mine = caller == null ? null : Str(s.Players[caller], "company_name");
        int i = ladder.FindIndex(r => (string)r["company_name"] == mine);
        var current = i < 0 ? null : (JsonObject)ladder[i].DeepClone();
        if (current != null) current["rank"] = i + 1;
        return J(new JsonObject { ["ladder"] = Arr(ladder), ["current_company"] = current });
    }
});

v1.MapGet("/countries", () =>
{
    lock (s)
        return J(Arr(s.Players.Values.Select(p => Str(p, "country_code")).Where(cc => !string.IsNullOrEmpty(cc))
            .GroupBy(cc => cc).OrderBy(g => g.Key, StringComparer.Ordinal)
            .Select(g => new JsonObject { ["country_code"] = g.Key, ["players_count"] = g.Count() })));
});

v1.MapGet("/countries/war_of_fans", () =>
{
    lock (s)
        return J(Arr(s.Players.Values.Where(p => !string.IsNullOrEmpty(Str(p, "country_code")) && !Bool(p, "is_cheater"))
            .GroupBy(p => Str(p, "country_code")).Select(g => (cc: g.Key, fans: g.Sum(p => Num(p, "fans"))))
            .OrderByDescending(x => x.fans).ThenBy(x => x.cc, StringComparer.Ordinal)
            .Select((x, i) => new JsonObject { ["country_code"] = x.cc, ["total_fans"] = x.fans, ["rank"] = i + 1 })));
});

// ---- companies
v1.MapGet("/companies", (HttpContext c) =>
{
    var q = Query(c);
    var search = q.GetValueOrDefault("search") ?? "";
    lock (s)
    {
        var list = s.Companies.Values.Where(co => co.Name.Contains(search, StringComparison.OrdinalIgnoreCase));
        list = q.GetValueOrDefault("random_order") == "true" ? list.OrderBy(_ => Random.Shared.Next()) : list.OrderBy(co => co.Name, StringComparer.Ordinal);
        return J(Arr(list.Select(CompanyJson)));
    }
});

// {company_name}: the caller founds a company and owns it.
v1.MapPost("/companies", async (HttpContext c) =>
{
    var name = Str(await Body(c), "company_name");
    if (string.IsNullOrWhiteSpace(name)) return Err(400, "company_name is required");
    lock (s)
    {
        var nick = Caller(c);
        if (nick == null) return Err(401, "invalid or missing token");
        if (s.Companies.ContainsKey(name)) return Err(409, $"company {name} already exists");
        if (Str(s.Players[nick], "company_name") is string other) return Err(409, $"{nick} is already a member of {other}");
        var co = s.Companies[name] = new Company { Name = name, Owner = nick };
        co.Members.Add(nick);
        s.Players[nick]["company_name"] = name;
        return J(CompanyJson(co), 201);
    }
});

v1.MapGet("/companies/{name}", (string name) => Read(name, CompanyJson));

// The owner sets what is sent (description, prestige, publicKey …).
v1.MapPut("/companies/{name}", (HttpContext c, string name) => Act(c, name, true, (co, _, b) =>
{
    foreach (var (k, v) in b) co.Data[k] = v?.DeepClone();
    return J(CompanyJson(co));
}));

// ?nick=<owner>: the owner dissolves the company; its members are left without one.
v1.MapDelete("/companies/{name}", (HttpContext c, string name) => Act(c, name, true, (co, nick, _) =>
{
    if (Query(c).GetValueOrDefault("nick") != nick) return Err(403, "only the owner may dissolve the company");
    foreach (var m in co.Members) s.Players[m].Remove("company_name");
    s.Companies.Remove(name);
    return J(new JsonObject { ["dissolved"] = name });
}));

v1.MapGet("/companies/{name}/password", (string name) => Read(name, co => new JsonObject { ["password_hash"] = co.PasswordHash }));

v1.MapPut("/companies/{name}/password", (HttpContext c, string name) => Act(c, name, true, (co, _, b) =>
{
    co.PasswordHash = Str(b, "password_hash");
    return J(new JsonObject { ["password_hash"] = co.PasswordHash });
}));

// {password_hash}: the caller joins, if he is in no company and the hash is the company's.
v1.MapPost("/companies/{name}/join", async (HttpContext c, string name) =>
{
    var hash = Str(await Body(c), "password_hash");
    lock (s)
    {
        var nick = Caller(c);
        if (nick == null) return Err(401, "invalid or missing token");
        if (!s.Companies.TryGetValue(name, out var co)) return Err(404, $"company {name} does not exist");
        if (Str(s.Players[nick], "company_name") is string other) return Err(409, $"{nick} is already a member of {other}");
        if (co.PasswordHash != null && hash != co.PasswordHash) return Err(403, "wrong password");
        co.Members.Add(nick);
        s.Players[nick]["company_name"] = name;
        return J(CompanyJson(co));
    }
});

// {nick}: the caller leaves. An owner who leaves hands the company to the next member; the last
// one to leave ends it.
v1.MapPost("/companies/{name}/leave", (HttpContext c, string name) => Act(c, name, false, (co, nick, b) =>
{
    if (Str(b, "nick") != nick) return Err(403, "a player may only leave for himself");
    co.Members.Remove(nick);
    s.Players[nick].Remove("company_name");
    if (co.Members.Count == 0) s.Companies.Remove(name);
    else if (co.Owner == nick) co.Owner = co.Members[0];
    return J(new JsonObject { ["left"] = name });
}));

// {kick: nick}: the owner removes a member.
v1.MapPost("/companies/{name}/kick", (HttpContext c, string name) => Act(c, name, true, (co, nick, b) =>
{
    var who = Str(b, "kick");
    if (who == nick || !co.Members.Contains(who)) return Err(404, $"{who} is not a member to kick");
    co.Members.Remove(who);
    s.Players[who].Remove("company_name");
    return J(CompanyJson(co));
}));

v1.MapGet("/companies/{name}/members", (string name) => Read(name, co => new JsonObject
{
    ["members"] = Arr(co.Members.Select(m => s.Players[m]).Select(p => new JsonObject
    {
        ["nick"] = Str(p, "nick"), ["owner"] = Str(p, "nick") == co.Owner, ["rank"] = Str(p, "rank"), ["country_code"] = Str(p, "country_code"),
        ["fans"] = Num(p, "fans"), ["prestige"] = Num(p, "prestige"), ["money_earned"] = Num(p, "money_earned"), ["is_cheater"] = Bool(p, "is_cheater"),
    })),
}));

v1.MapGet("/companies/{name}/upgrades", (string name) => Read(name, UpgradesJson));

// {upgrades: [{name, level}], company_points_to_subtract}: a member sets the levels; the points
// spent are added up.
v1.MapPost("/companies/{name}/upgrades", (HttpContext c, string name) => Act(c, name, false, (co, _, b) =>
{
    if (b["upgrades"] is not JsonArray ups) return Err(400, "upgrades is required");
    foreach (var u in ups.OfType<JsonObject>().Where(u => Str(u, "name") != null)) co.Upgrades[Str(u, "name")] = (int)Num(u, "level");
    co.PointsSpent += Num(b, "company_points_to_subtract");
    return J(UpgradesJson(co), 201);
}));

// {upgrade_name, upgrade_level, company_points_to_subtract}
v1.MapPut("/companies/{name}/upgrades/{id}", (HttpContext c, string name, string id) => Act(c, name, false, (co, _, b) =>
{
    if (b["upgrade_level"] == null) return Err(400, "upgrade_level is required");
    co.Upgrades[Str(b, "upgrade_name") ?? id] = (int)Num(b, "upgrade_level");
    co.PointsSpent += Num(b, "company_points_to_subtract");
    return J(UpgradesJson(co));
}));

v1.MapGet("/companies/{name}/messages", (string name) => Read(name, co => new JsonObject { ["messages"] = Arr(co.Messages.Select(m => m.DeepClone())) }));

v1.MapGet("/companies/{name}/messages/count", (string name) => Read(name, co => new JsonObject { ["count"] = co.Messages.Count }));

// {hash}: a member's chat message, kept as sent.
v1.MapPost("/companies/{name}/messages", (HttpContext c, string name) => Act(c, name, false, (co, nick, b) =>
{
    if (Str(b, "hash") is not string hash) return Err(400, "hash is required");
    co.Messages.Add(new JsonObject { ["nick"] = nick, ["hash"] = hash, ["time"] = DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture) });
    return J(new JsonObject { ["count"] = co.Messages.Count }, 201);
}));

// ?yesterday=true|false: each member's best score of that day (UTC), best first.
v1.MapGet("/companies/{name}/mini_game", (HttpContext c, string name) =>
{
    var day = DateTime.UtcNow.Date.AddDays(Query(c).GetValueOrDefault("yesterday") == "true" ? -1 : 0);
    return Read(name, co => new JsonObject
    {
        ["date"] = day.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
        ["results"] = Arr(co.Scores.Where(x => x.At.Date == day).GroupBy(x => x.Nick).Select(g => (nick: g.Key, score: g.Max(x => x.Score)))
            .OrderByDescending(x => x.score).ThenBy(x => x.nick, StringComparer.Ordinal)
            .Select((x, i) => new JsonObject { ["nick"] = x.nick, ["score"] = x.score, ["rank"] = i + 1 })),
    });
});

// {score}: a member's score, dated now.
v1.MapPost("/companies/{name}/mini_game", (HttpContext c, string name) => Act(c, name, false, (co, nick, b) =>
{
    if (b["score"] == null) return Err(400, "score is required");
    co.Scores.Add((nick, Num(b, "score"), DateTime.UtcNow));
    return J(new JsonObject { ["nick"] = nick, ["score"] = Num(b, "score") }, 201);
}));

// ---- voting inside a company: each member holds one vote
v1.MapGet("/voting/{company}/votes", (string company) => Read(company, co => new JsonObject
{
    ["votes"] = Arr(co.Votes.OrderBy(v => v.Key, StringComparer.Ordinal).Select(v => new JsonObject { ["nick"] = v.Key, ["vote"] = v.Value })),
}));

// {vote}
v1.MapPost("/voting/{company}/votes", (HttpContext c, string company) => Act(c, company, false, (co, nick, b) =>
{
    if (Str(b, "vote") is not string vote) return Err(400, "vote is required");
    co.Votes[nick] = vote;
    return J(new JsonObject { ["nick"] = nick, ["vote"] = vote }, 201);
}));

// Takes back the caller's vote.
v1.MapDelete("/voting/{company}/votes", (HttpContext c, string company) =>
    Act(c, company, false, (co, nick, _) => J(new JsonObject { ["deleted"] = co.Votes.Remove(nick) })));

v1.MapGet("/voting/{company}/results", (string company) => Read(company, co => new JsonObject
{
    ["total"] = co.Votes.Count,
    ["results"] = Arr(co.Votes.GroupBy(v => v.Value).OrderByDescending(g => g.Count()).ThenBy(g => g.Key, StringComparer.Ordinal)
        .Select(g => new JsonObject { ["vote"] = g.Key, ["count"] = g.Count() })),
}));

// ---- error reports {nick, description, data_dump, screenshot}: stored and acknowledged with their id.
v1.MapPost("/debug/error_reports", async (HttpContext c) =>
{
    var b = await Body(c);
    if (Str(b, "description") == null) return Err(400, "description is required");
    lock (s)
    {
        s.Reports.Add(b);
        b["id"] = s.Reports.Count;
        b["received_at"] = DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture);
        Console.WriteLine($"error report #{s.Reports.Count} from '{Str(b, "nick")}': {Str(b, "description")}");
        return J(new JsonObject { ["id"] = s.Reports.Count }, 201);
    }
});

// ---- the clock the game reads on every start (ApiManager.ServerTimeAndMail: ApiHost + ApiModel, ApiHost being the same setting),
// in the shape it parses: datetime "yyyy-MM-dd HH:mm:ss UTC", a Unix timestamp and the zone offset in hours.
app.MapGet("/gameapi/v1/models/server.php", () =>
{
    var now = DateTimeOffset.UtcNow;
    return J(new JsonObject
    {
        ["datetime"] = now.ToString("yyyy-MM-dd HH:mm:ss 'UTC'", CultureInfo.InvariantCulture),
        ["timestamp"] = now.ToUnixTimeSeconds(),
        ["timezone_offset"] = 0,
    });
});

app.Run();
return 0;

// ---- helpers
IResult J(JsonNode body, int status = 200) => Results.Text(body.ToJsonString(), "application/json", statusCode: status);

IResult Err(int status, string message) => J(new JsonObject { ["errors"] = message }, status);

JsonArray Arr(IEnumerable<JsonNode> items) => new(items.ToArray());

// The body as a JSON object: empty body → {}, anything else that is not an object → null.
async Task<JsonObject> Body(HttpContext c)
{
    var text = await new StreamReader(c.Request.Body).ReadToEndAsync();
    if (string.IsNullOrWhiteSpace(text)) return new JsonObject();
    try { return JsonNode.Parse(text) as JsonObject; } catch (System.Text.Json.JsonException) { return null; }
}

// The query, read by hand: the game may write "?a=b?access_token=t".
Dictionary<string, string> Query(HttpContext c)
{
    var d = new Dictionary<string, string>();
    foreach (var part in (c.Request.QueryString.Value ?? "").Split('?', '&'))
    {
        int i = part.IndexOf('=');
        if (i > 0) d[Uri.UnescapeDataString(part[..i])] = Uri.UnescapeDataString(part[(i + 1)..].Replace('+', ' '));
    }
    return d;
}

// The nick whose token the request carries, or null.
string Caller(HttpContext c)
{
    string auth = c.Request.Headers.Authorization;
    foreach (var token in new[] { auth != null && auth.StartsWith("Bearer ") ? auth[7..] : null, Query(c).GetValueOrDefault("access_token") })
        if (token != null && s.Tokens.TryGetValue(token, out var nick)) return nick;
    return null;
}

// A read of one company: its answer, or 404.
IResult Read(string name, Func<Company, JsonObject> answer)
{
    lock (s) return s.Companies.TryGetValue(name, out var co) ? J(answer(co)) : Err(404, $"company {name} does not exist");
}

// A change to one company by the caller, who must be a member (or its owner); f gets the company,
// the caller's nick and the body.
async Task<IResult> Act(HttpContext c, string name, bool ownerOnly, Func<Company, string, JsonObject, IResult> f)
{
    var b = await Body(c);
    if (b == null) return Err(400, "a JSON object is required");
    lock (s)
    {
        var nick = Caller(c);
        if (nick == null) return Err(401, "invalid or missing token");
        if (!s.Companies.TryGetValue(name, out var co)) return Err(404, $"company {name} does not exist");
        if (!co.Members.Contains(nick)) return Err(403, $"{nick} is not a member of {name}");
        if (ownerOnly && co.Owner != nick) return Err(403, $"{nick} is not the owner of {name}");
        return f(co, nick, b);
    }
}

JsonObject CompanyJson(Company co)
{
    var o = (JsonObject)co.Data.DeepClone();
    o["company_name"] = co.Name;
    o["owner"] = co.Owner;
    o["members_count"] = co.Members.Count;
    o["has_password"] = co.PasswordHash != null;
    return o;
}

JsonObject UpgradesJson(Company co) => new()
{
    ["upgrades"] = Arr(co.Upgrades.OrderBy(u => u.Key, StringComparer.Ordinal).Select(u => new JsonObject { ["name"] = u.Key, ["level"] = u.Value })),
    ["company_points_spent"] = co.PointsSpent,
};

static string Str(JsonObject o, string k) => o?[k] is JsonValue v && v.TryGetValue(out string t) ? t : null;

static bool Bool(JsonObject o, string k) => o?[k] is JsonValue v && v.TryGetValue(out bool x) && x;

static long Num(JsonObject o, string k) => o?[k] is not JsonValue v ? 0
    : v.TryGetValue(out long l) ? l
    : v.TryGetValue(out double d) ? (long)d
    : v.TryGetValue(out string t) && long.TryParse(t, out l) ? l : 0;

class Store
{
    public readonly Dictionary<string, JsonObject> Players = new();
    public readonly Dictionary<string, string> Tokens = new(); // token → nick
    public readonly Dictionary<string, JsonObject> Overrides = new(); // nick → refund not yet handed
    public readonly Dictionary<string, Company> Companies = new();
    public readonly List<JsonObject> Reports = new();
}

class Company
{
    public string Name, Owner, PasswordHash;
    public readonly JsonObject Data = new();
    public readonly List<string> Members = new();
    public readonly Dictionary<string, int> Upgrades = new();
    public long PointsSpent;
    public readonly List<JsonObject> Messages = new(), Bankrupts = new();
    public readonly List<(string Nick, long Score, DateTime At)> Scores = new();
    public readonly Dictionary<string, string> Votes = new();
}
