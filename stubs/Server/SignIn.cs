// Stand-in for the sign-in server: accounts in memory and the small OpenID Connect server (code flow
// with PKCE, id_token signed RS256) that the client's AddApiAuthorization talks to, plus the
// Identity/Account Register and Manage pages it opens.
#nullable enable
using System.Buffers.Text;
using System.Collections.Concurrent;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.WebUtilities;

namespace EcosystemMapGenerator.Server;

/// <summary>
/// Keeps accounts, login sessions, authorization codes and access tokens in memory and serves them
/// through the OpenID Connect endpoints that Map registers. Authorize gives a signed-in session a
/// five-minute code; otherwise it shows the login form, whose post starts a session and returns to
/// Authorize. Token trades a code and its PKCE verifier for an RS256-signed id_token and an opaque
/// access token, which UserOf later resolves.
/// </summary>
internal sealed record Account(string Id, string Name, byte[] Hash);

internal sealed class SignIn
{
    private const string Cookie = "EcosystemMapGenerator.Session";
    private const int Lifetime = 3600;

    private sealed record Grant(Account Account, string? ClientId, string? RedirectUri, string? Challenge,
        string? Nonce, string? Scope, DateTime Expires);

    private readonly RSA _key = RSA.Create(2048);
    private readonly string _kid = Guid.NewGuid().ToString("N");
    private readonly ConcurrentDictionary<string, Account> _accounts = new(StringComparer.OrdinalIgnoreCase);
    private readonly ConcurrentDictionary<string, Account> _sessions = new();
    private readonly ConcurrentDictionary<string, Grant> _codes = new();
    private readonly ConcurrentDictionary<string, (Account Account, DateTime Expires)> _tokens = new();

    private static string B64(byte[] bytes) => Base64Url.EncodeToString(bytes);
    private static string Random() => B64(RandomNumberGenerator.GetBytes(32));
    /// <summary>
    /// The hash is unsalted SHA-256 of the lower-cased name, a newline and the password, whereas
    /// ASP.NET Core Identity's password hasher uses PBKDF2 with a random salt for each hash.
    /// </summary>
    private static byte[] Hash(string name, string password) => SHA256.HashData(Encoding.UTF8.GetBytes(name.ToLowerInvariant() + "\n" + password));

    /// <summary>The issuer and authority: the app's address without a trailing slash, the same string everywhere.</summary>
    internal static string Issuer(HttpRequest r) => $"{r.Scheme}://{r.Host}{r.PathBase}";
    private static string Path(HttpRequest r, string path) => $"{r.PathBase}/{path}";

    /// <summary>The account a request's bearer token was issued to.</summary>
    internal Account? UserOf(HttpContext c)
    {
        var header = c.Request.Headers.Authorization.ToString();
        return header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase)
               && _tokens.TryGetValue(header[7..].Trim(), out var t) && t.Expires > DateTime.UtcNow ? t.Account : null;
    }

    private Account? Session(HttpContext c) =>
        c.Request.Cookies[Cookie] is { } sid && _sessions.TryGetValue(sid, out var a) ? a : null;

    private void StartSession(HttpContext c, Account a)
    {
        var sid = Random();
        _sessions[sid] = a;
        c.Response.Cookies.Append(Cookie, sid, new CookieOptions
        { HttpOnly = true, SameSite = SameSiteMode.Lax, Secure = c.Request.IsHttps, Path = Path(c.Request, "") });
    }

    private Account? Check(string name, string password) =>
        _accounts.TryGetValue(name, out var a) && CryptographicOperations.FixedTimeEquals(a.Hash, Hash(name, password)) ? a : null;

    private string Jwt(Dictionary<string, object> claims)
    {
        var head = B64(JsonSerializer.SerializeToUtf8Bytes(new { alg = "RS256", typ = "JWT", kid = _kid }));
        var body = B64(JsonSerializer.SerializeToUtf8Bytes(claims));
        var signature = _key.SignData(Encoding.ASCII.GetBytes(head + "." + body), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        return head + "." + body + "." + B64(signature);
    }

    private static async Task<IFormCollection> Form(HttpRequest r) => r.HasFormContentType ? await r.ReadFormAsync() : FormCollection.Empty;

    private static IResult Page(string title, string body) => Results.Content(
        $"<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>{title}</title></head>" +
        $"<body style=\"font-family:sans-serif;max-width:28em;margin:3em auto\"><h1>{title}</h1>{body}</body></html>",
        "text/html; charset=utf-8");

    private static string E(string? s) => WebUtility.HtmlEncode(s ?? "");

    private static string AccountForm(string action, string button, string hiddenName, string hiddenValue, string? message) =>
        (message is null ? "" : $"<p style=\"color:#b00\">{E(message)}</p>") +
        $"<form method=\"post\" action=\"{E(action)}\"><input type=\"hidden\" name=\"{hiddenName}\" value=\"{E(hiddenValue)}\">" +
        "<p><label>User name<br><input name=\"username\" autofocus></label></p>" +
        "<p><label>Password<br><input name=\"password\" type=\"password\"></label></p>" +
        $"<p><button type=\"submit\">{button}</button></p></form>";

    private static IResult LoginPage(HttpRequest r, string query, string? message) => Page("Log in",
        AccountForm(Path(r, "connect/authorize"), "Log in", "query", query, message) +
        $"<p><a href=\"{E(Path(r, "Identity/Account/Register") + "?returnUrl=" + Uri.EscapeDataString(Path(r, "connect/authorize") + "?" + query))}\">Register as a new user</a></p>");

    private static IResult RegisterPage(HttpRequest r, string returnUrl, string? message) =>
        Page("Register", AccountForm(Path(r, "Identity/Account/Register"), "Register", "returnUrl", returnUrl, message));

    private static string WithQuery(string uri, Dictionary<string, string?> values) =>
        QueryHelpers.AddQueryString(uri, values.Where(p => p.Value is not null));

    /// <summary>GET connect/authorize: an existing session gets a code at once, otherwise the login form.</summary>
    private IResult Authorize(HttpContext c)
    {
        var q = c.Request.Query;
        string? redirect = q["redirect_uri"], state = q["state"], prompt = q["prompt"];
        if (string.IsNullOrEmpty(redirect)) return Results.BadRequest("redirect_uri is missing");
        if (q["response_type"] != "code")
            return Results.Redirect(WithQuery(redirect, new() { ["error"] = "unsupported_response_type", ["state"] = state }));
        var account = prompt == "login" ? null : Session(c);
        if (account is null)
            return prompt == "none"
                ? Results.Redirect(WithQuery(redirect, new() { ["error"] = "login_required", ["state"] = state }))
                : LoginPage(c.Request, c.Request.QueryString.Value?.TrimStart('?') ?? "", null);
        var code = Random();
        string? method = q["code_challenge_method"];
        // A missing method is treated as S256, whereas RFC 7636 defaults it to plain. With "plain"
        // the challenge is dropped, so Token later answers invalid_grant, whereas RFC 7636 lets a
        // server accept plain.
        _codes[code] = new Grant(account, q["client_id"], redirect, method is null or "S256" ? (string?)q["code_challenge"] : null,
            q["nonce"], q["scope"], DateTime.UtcNow.AddMinutes(5));
        return Results.Redirect(WithQuery(redirect, new() { ["code"] = code, ["state"] = state }));
    }

    /// <summary>POST connect/authorize: the login form; success starts a session and goes back to authorize.</summary>
    private async Task<IResult> Login(HttpRequest request)
    {
        // A handler taking HttpContext and returning a Task would bind as a RequestDelegate and drop its result.
        var c = request.HttpContext;
        var f = await Form(c.Request);
        string query = f["query"].ToString(), name = f["username"].ToString().Trim();
        if (Check(name, f["password"].ToString()) is not { } account)
            return LoginPage(c.Request, query, "Wrong user name or password.");
        StartSession(c, account);
        return Results.Redirect(Path(c.Request, "connect/authorize") + "?" + query);
    }

    private static IResult TokenError(string error) => Results.Json(new { error }, statusCode: 400);

    /// <summary>POST connect/token: an authorization code (with its PKCE verifier) for an id_token and an access token.</summary>
    private async Task<IResult> Token(HttpRequest request)
    {
        var c = request.HttpContext;
        var f = await Form(c.Request);
        if (f["grant_type"] != "authorization_code") return TokenError("unsupported_grant_type");
        string? verifier = f["code_verifier"];
        if (!_codes.TryRemove(f["code"].ToString(), out var g) || g.Expires < DateTime.UtcNow
            || g.ClientId != f["client_id"] || g.RedirectUri != f["redirect_uri"] || g.Challenge is null || verifier is null
            || B64(SHA256.HashData(Encoding.ASCII.GetBytes(verifier))) != g.Challenge)
            return TokenError("invalid_grant");
        var access = Random();
        _tokens[access] = (g.Account, DateTime.UtcNow.AddSeconds(Lifetime));
        var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        var claims = new Dictionary<string, object>
        {
            ["iss"] = Issuer(c.Request), ["aud"] = g.ClientId ?? "", ["sub"] = g.Account.Id,
            ["name"] = g.Account.Name, ["preferred_username"] = g.Account.Name,
            ["iat"] = now, ["nbf"] = now, ["exp"] = now + Lifetime, ["auth_time"] = now,
            ["at_hash"] = B64(SHA256.HashData(Encoding.ASCII.GetBytes(access))[..16]),
        };
        if (g.Nonce is not null) claims["nonce"] = g.Nonce;
        c.Response.Headers.CacheControl = "no-store";
        return Results.Json(new
        {
            id_token = Jwt(claims), access_token = access, token_type = "Bearer", expires_in = Lifetime,
            scope = g.Scope ?? "openid"
        });
    }

    private IResult UserInfo(HttpContext c) => UserOf(c) is { } a
        ? Results.Json(new { sub = a.Id, name = a.Name, preferred_username = a.Name })
        : Results.Unauthorized();

    private IResult EndSession(HttpContext c)
    {
        if (c.Request.Cookies[Cookie] is { } sid) _sessions.TryRemove(sid, out _);
        c.Response.Cookies.Delete(Cookie, new CookieOptions { Path = Path(c.Request, "") });
        string? back = c.Request.Query["post_logout_redirect_uri"];
        return Results.Redirect(string.IsNullOrEmpty(back) ? Path(c.Request, "") : WithQuery(back, new() { ["state"] = c.Request.Query["state"] }));
    }

    private async Task<IResult> Register(HttpRequest request)
    {
        var c = request.HttpContext;
        var f = await Form(c.Request);
        string name = f["username"].ToString().Trim(), password = f["password"].ToString(), returnUrl = f["returnUrl"].ToString();
        // Any non-empty password is accepted, whereas ASP.NET Core Identity by default requires at
        // least six characters with a digit, an upper-case and a lower-case letter, and a
        // non-alphanumeric character.
        if (name.Length == 0 || password.Length == 0) return RegisterPage(c.Request, returnUrl, "Enter a user name and a password.");
        var account = new Account(Guid.NewGuid().ToString(), name, Hash(name, password));
        if (!_accounts.TryAdd(name, account)) return RegisterPage(c.Request, returnUrl, $"The user name '{name}' is taken.");
        StartSession(c, account);
        return Results.Redirect(string.IsNullOrEmpty(returnUrl) ? Path(c.Request, "") : returnUrl);
    }

    /// <summary>
    /// The page only shows the signed-in name, whereas the ASP.NET Core Identity Manage pages also
    /// let the user change profile data and the password.
    /// </summary>
    private IResult Manage(HttpContext c) => Session(c) is { } a
        ? Page("Your account", $"<p>Signed in as <b>{E(a.Name)}</b>.</p><p><a href=\"{E(Path(c.Request, ""))}\">Back to the app</a></p>")
        : Page("Your account", $"<p>You are not signed in.</p><p><a href=\"{E(Path(c.Request, "authentication/login"))}\">Log in</a></p>");

    private object Discovery(HttpRequest r)
    {
        var iss = Issuer(r);
        return new Dictionary<string, object>
        {
            ["issuer"] = iss,
            ["authorization_endpoint"] = iss + "/connect/authorize",
            ["token_endpoint"] = iss + "/connect/token",
            ["userinfo_endpoint"] = iss + "/connect/userinfo",
            ["end_session_endpoint"] = iss + "/connect/endsession",
            ["jwks_uri"] = iss + "/jwks",
            ["response_types_supported"] = new[] { "code" },
            ["response_modes_supported"] = new[] { "query" },
            ["subject_types_supported"] = new[] { "public" },
            ["id_token_signing_alg_values_supported"] = new[] { "RS256" },
            ["code_challenge_methods_supported"] = new[] { "S256" },
            ["scopes_supported"] = new[] { "openid", "profile", "EcosystemMapGenerator.ServerAPI" },
            ["grant_types_supported"] = new[] { "authorization_code" },
            ["token_endpoint_auth_methods_supported"] = new[] { "none" },
            ["claims_supported"] = new[] { "sub", "name", "preferred_username" },
        };
    }

    private object Jwks()
    {
        var p = _key.ExportParameters(false);
        return new { keys = new[] { new { kty = "RSA", use = "sig", alg = "RS256", kid = _kid, n = B64(p.Modulus!), e = B64(p.Exponent!) } } };
    }

    internal void Map(WebApplication app)
    {
        app.MapGet("_configuration/{clientId}", (string clientId, HttpRequest r) =>
        {
            var iss = Issuer(r);
            return Results.Json(new Dictionary<string, string>
            {
                ["authority"] = iss, ["client_id"] = clientId,
                ["redirect_uri"] = iss + "/authentication/login-callback",
                ["post_logout_redirect_uri"] = iss + "/authentication/logout-callback",
                ["response_type"] = "code", ["scope"] = "openid profile EcosystemMapGenerator.ServerAPI",
            });
        });
        app.MapGet(".well-known/openid-configuration", (HttpRequest r) => Results.Json(Discovery(r)));
        app.MapGet("jwks", () => Results.Json(Jwks()));
        app.MapGet("connect/authorize", Authorize);
        app.MapPost("connect/authorize", Login);
        app.MapPost("connect/token", Token);
        app.MapMethods("connect/userinfo", ["GET", "POST"], UserInfo);
        app.MapGet("connect/endsession", EndSession);
        app.MapGet("Identity/Account/Register", (HttpRequest r) => RegisterPage(r, r.Query["returnUrl"].ToString(), null));
        app.MapPost("Identity/Account/Register", Register);
        app.MapGet("Identity/Account/Manage", Manage);
    }
}

internal static class SignInEndpoints
{
    internal static void MapSignIn(this WebApplication app) => app.Services.GetRequiredService<SignIn>().Map(app);
}
