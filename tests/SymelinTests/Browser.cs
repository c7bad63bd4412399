/*
 * Test helpers that drive the web application over HTTP and read or change its PostgreSQL data
 * directly. Browser wraps an HttpClient with a cookie container, so the session from SignIn
 * carries into every later call. Each Get or Post ends in Send, which stores the final URL and
 * body in Url and Page and fails the test on a non-success status. Post needs an earlier request,
 * because it resubmits to Url with the hidden inputs scraped from Page. Db opens a new connection
 * for each statement, and tests run one at a time because they share the same rows.
 */
global using Xunit;
using System.Net;
using System.Text.RegularExpressions;
using Npgsql;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A browser: keeps cookies, follows redirects, posts a page's form with its hidden fields.</summary>
public class Browser
{
    public static readonly string Root = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("HTTP_PORT") ?? "8080") + "/symelin/common/";
    readonly HttpClient http;
    public string Page = "";
    /// <summary>
    /// Url stays null until the first request, so Post must follow a Get or another Post.
    /// </summary>
    public Uri Url;

    public Browser(string logonUser = null)
    {
        http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
        // When a user name is given, every request from this client carries it in the X-Logon-User
        // header.
        if (logonUser != null) http.DefaultRequestHeaders.Add("X-Logon-User", logonUser);
    }

    /// <summary>
    /// Loads the login page, posts the credentials over its hidden fields, and requires the answer
    /// to mention topPage.aspx before the signed-in browser is returned.
    /// </summary>
    public static Browser SignIn(string user = "admin", string password = "admin123")
    {
        var b = new Browser();
        b.Get("login/home.aspx");
        b.Post(("username", user), ("password", password));
        Assert.Contains("topPage.aspx", b.Page);
        return b;
    }

    public string Get(string path) => Send(new HttpRequestMessage(HttpMethod.Get, Root + path));

    /// <summary>Posts the current page's form: its hidden fields, with these values over them.</summary>
    public string Post(params (string Name, string Value)[] fields) => PostTo(Url.ToString(), fields);

    public string PostTo(string url, params (string Name, string Value)[] fields)
    {
        var data = new Dictionary<string, string>();
        // The pattern accepts any quote character around hidden, so both type="hidden" and
        // type='hidden' match.
        foreach (Match m in Regex.Matches(Page, "<input[^>]*type=.hidden.[^>]*>", RegexOptions.IgnoreCase))
        {
            // An input without a name attribute gives an empty group and is skipped.
            var name = Regex.Match(m.Value, "name=[\"']([^\"']*)").Groups[1].Value;
            // A missing value attribute gives an empty string, and entities are decoded, so
            // value="A &amp; B" is posted as "A & B".
            if (name.Length > 0) data[name] = WebUtility.HtmlDecode(Regex.Match(m.Value, "value=[\"']([^\"']*)").Groups[1].Value);
        }
        // Caller fields override hidden fields of the same name, and a later duplicate in the
        // arguments wins.
        foreach (var f in fields) data[f.Name] = f.Value;
        // A URL that starts with "http" is used as it is, and anything else is taken relative to
        // Root.
        return Send(new HttpRequestMessage(HttpMethod.Post, url.StartsWith("http") ? url : Root + url) { Content = new FormUrlEncodedContent(data) });
    }

    string Send(HttpRequestMessage req)
    {
        var resp = http.Send(req);
        // The handler follows redirects, so this is the address of the last page reached and not
        // the one requested.
        Url = resp.RequestMessage.RequestUri;
        // The body is read before the status check so that a failure message can show the page.
        Page = resp.Content.ReadAsStringAsync().Result;
        Assert.True(resp.IsSuccessStatusCode, Url + ": " + (int)resp.StatusCode + "\n" + Page);
        return Page;
    }
}

/// <summary>The database behind the SQL Server stand-in, for arranging and checking data.</summary>
public static class Db
{
    /// <summary>
    /// PG_PORT sets the database port, and the default is 54329.
    /// </summary>
    static readonly string ConnStr = "Host=127.0.0.1;Port=" + (Environment.GetEnvironmentVariable("PG_PORT") ?? "54329") + ";Username=postgres;Database=symelin";

    public static object Scalar(string sql, params object[] args)
    {
        using var conn = new NpgsqlConnection(ConnStr);
        conn.Open();
        using var cmd = new NpgsqlCommand(sql, conn);
        // Each argument is added in order as an unnamed parameter.
        foreach (var a in args) cmd.Parameters.Add(new NpgsqlParameter { Value = a });
        // Returns the first column of the first row, or null when the statement returns no rows,
        // as an UPDATE does.
        return cmd.ExecuteScalar();
    }
}
