/// <summary>Start, sign-in and the plain pages (issue: build, start, the SQL Server stand-in, and sign-in).</summary>
public class SignInTests
{
    /// <summary>
    /// The reply is the development data of database 2, starting with its lgwForms table, which the
    /// server can only give once start has stored that database's connection string.
    /// </summary>
    [Fact]
    public void StartStoresTheConnectionStringOfEachDatabase()
    {
        var b = Browser.SignIn();
        b.Get("sysform/getDevData.aspx?db=2");
        Assert.Contains("<devdata db=\"2\"><table name=\"lgwForms\">", b.Page);
    }

    [Fact]
    public void ReloadAppDataReloadsTheConnectionStrings()
    {
        var b = Browser.SignIn();
        // The row for database 7 is added after start and copies database 2's connection string.
        // The DELETE first lets the test run again without a duplicate key.
        Db.Scalar("DELETE FROM lgwDatabases WHERE db_id=7; INSERT INTO lgwDatabases SELECT 7, 'Copy', conn_str FROM lgwDatabases WHERE db_id=2");
        b.Get("sysform/getDevData.aspx?db=7");
        // Connection strings are held from start, so the new row is unknown until they are
        // reloaded.
        Assert.Contains("Database 7 is not configured.", b.Page);
        // With obj=conn-str only the connection strings are reloaded. Without obj the reply is the
        // message for the whole application settings, checked two lines down.
        Assert.Equal("<msg>Database Connection Strings were reloaded.</msg>", b.Get("sysform/reloadAppData.aspx?obj=conn-str"));
        Assert.Contains("<devdata db=\"7\">", b.Get("sysform/getDevData.aspx?db=7"));
        Assert.Equal("<msg>Application settings was reloaded.</msg>", b.Get("sysform/reloadAppData.aspx"));
    }

    [Fact]
    public void AReloadThatFailsAnswersTheEscapedMessage()
    {
        var b = Browser.SignIn();
        // Renaming the table makes the reload's query fail, so the reply is the database's own
        // error text inside msg, with its quotes escaped as &quot;.
        Db.Scalar("ALTER TABLE lgwDatabases RENAME TO lgwDatabasesAway");
        try
        {
            b.Get("sysform/reloadAppData.aspx?obj=conn-str");
            Assert.StartsWith("<msg>relation &quot;lgwdatabases&quot; does not exist", b.Page);
            Assert.EndsWith("</msg>", b.Page);
        }
        finally
        {
            // The table gets its name back even when an assertion fails, so later tests still find
            // it.
            Db.Scalar("ALTER TABLE lgwDatabasesAway RENAME TO lgwDatabases");
        }
    }

    [Fact]
    public void TheRightPasswordSignsInAndLeadsOnToTheMainWindow()
    {
        var b = Browser.SignIn();
        // Sign-in answers with a script that replaces the location with the main window, not with
        // a plain redirect.
        Assert.Contains("location.replace('/symelin/common/login/topPage.aspx')", b.Page);
        Assert.Contains("Logout", b.Get("login/topPage.aspx"));
    }

    [Fact]
    public void AWrongPasswordAnUnknownUserAndAnEmptyFieldAreTold()
    {
        var b = new Browser();
        b.Get("login/home.aspx");
        Assert.Contains("Invalid password", b.Post(("username", "admin"), ("password", "nope")));
        Assert.Contains("Invalid login", b.Post(("username", "nobody"), ("password", "x")));
        // A fresh browser starts a new count of tries, so the empty post is judged on its own and
        // not after the two failures above.
        b = new Browser();
        b.Get("login/home.aspx");
        b.Post(("username", ""), ("password", ""));
        // Empty fields give back the form with no error message.
        Assert.DoesNotContain("Invalid", b.Page);
        Assert.Contains("name=\"username\"", b.Page);
    }

    [Fact]
    public void TheFourthTryInARowIsRefused()
    {
        var b = new Browser();
        b.Get("login/home.aspx");
        // Three wrong passwords are each answered. The fourth post is refused even with the right
        // password, and the page no longer holds the loginZone.
        for (int i = 0; i < 3; i++)
            Assert.Contains("Invalid password", b.Post(("username", "admin"), ("password", "nope")));
        // The count is kept on the server: the form's own field starting over changes nothing.
        b.Post(("username", "admin"), ("password", "admin123"), ("retryCount", "0"));
        Assert.Contains("Too many tries", b.Page);
        Assert.DoesNotContain("loginZone", b.Page);
    }

    [Fact]
    public void AnInternalHostGoesToWindowsSignInUnlessTheFormAskedForFormLogin()
    {
        // These prefixes make a local request count as coming from an internal host. The finally
        // block deletes only these two rows.
        Db.Scalar("INSERT INTO lgwInternalHosts VALUES ('localhost'), ('127.')");
        try
        {
            // A browser carrying a Windows identity is sent on from home to WinLogin, which knows
            // admin and leads on to the main window.
            var b = new Browser("CORP\\admin");
            Assert.Contains("topPage.aspx", b.Get("login/home.aspx"));
            Assert.EndsWith("WinLogin.aspx", b.Url.AbsolutePath);
            // A browser that Windows sign-in turned away gets the form, which asks for form login from then on.
            var f = new Browser();
            f.Get("login/home.aspx");
            Assert.Contains("id=\"winLogin\" type=\"hidden\" value=\"form\"", f.Page);
            // The form page is posted again by a browser that does have a Windows identity. Its
            // hidden winLogin value of form makes the server check the password instead of turning
            // to Windows sign-in.
            var g = new Browser("CORP\\admin") { Page = f.Page, Url = f.Url };
            Assert.Contains("Invalid password", g.Post(("username", "admin"), ("password", "nope")));
        }
        finally
        {
            Db.Scalar("DELETE FROM lgwInternalHosts WHERE prefix IN ('localhost', '127.')");
        }
    }

    [Fact]
    public void WindowsSignInKnowsTheUsersLoginAndSendsOthersToTheForm()
    {
        Assert.Contains("topPage.aspx", new Browser("CORP\\admin").Get("login/WinLogin.aspx"));
        // An identity with no matching login ends on the sign-in form at home.
        var b = new Browser("CORP\\stranger");
        b.Get("login/WinLogin.aspx");
        Assert.EndsWith("home.aspx", b.Url.AbsolutePath);
        Assert.Contains("name=\"username\"", b.Page);
    }

    [Fact]
    public void LogoutSignsTheUserOut()
    {
        var b = Browser.SignIn();
        b.Get("login/Logout.aspx");
        // Once signed out, a protected page sends the browser back to the sign-in form.
        b.Get("security/security.aspx");
        Assert.EndsWith("login/home.aspx", b.Url.AbsolutePath);
    }

    [Fact]
    public void NavFrameHoldsTheNavigationAndTheStage()
    {
        var b = Browser.SignIn();
        b.Get("login/navFrame.aspx?modId=a%20b&subBar=x%26y&style=A");
        // modId is passed on with its space encoded as +, subBar keeps %26, and the & between them
        // is written as &amp;.
        Assert.Contains("navLeft.aspx?modId=a+b&amp;subBar=x%26y", b.Page);
        Assert.Contains("<frame name='stage' src='' scrolling='yes'>", b.Page);
        // Style A lets the stage scroll and style B does not. Removing the noresize attribute lets
        // the check find scrolling='no' right before the closing bracket.
        Assert.Contains("scrolling='no'>", b.Get("login/navFrame.aspx?style=B").Replace("noresize='noresize'>", ""));
    }

    [Fact]
    public void NewsShowsTheAnnouncementsThatHaveNotExpiredNewestFirst()
    {
        var page = Browser.SignIn().Get("login/news.aspx");
        // Newest first puts Holiday hours before Welcome, the line break in the text becomes <br>,
        // and the expired Old notice is left out.
        Assert.True(page.IndexOf("Holiday hours") < page.IndexOf("Welcome"));
        Assert.Contains("The new intranet is open.<br>Tell us what you think.", page);
        Assert.Contains("More Information: </b><a target='_blank' style='font-weight:normal;' href=\"http://intranet/welcome\"", page);
        Assert.DoesNotContain("Old notice", page);
        // The link holds a quote, an ampersand and an angle bracket, and both the href and the
        // link text must show them escaped.
        Db.Scalar("INSERT INTO lgwNews (title, news, http, modified_on) VALUES ('Search', 'x', 'http://intranet/find?q=\"hours\"&y=<b>', now())");
        try
        {
            Assert.Contains("href=\"http://intranet/find?q=&quot;hours&quot;&amp;y=&lt;b&gt;\">http://intranet/find?q=&quot;hours&quot;&amp;y=&lt;b&gt;</a>", Browser.SignIn().Get("login/news.aspx"));
        }
        finally
        {
            Db.Scalar("DELETE FROM lgwNews WHERE title='Search'");
        }
    }

    [Fact]
    public void NewsWithNoAnnouncementsSaysSo()
    {
        var b = Browser.SignIn();
        // The announcements are copied aside before the table is emptied, and the finally block
        // puts them back and drops the copy.
        Db.Scalar("CREATE TABLE newsAway AS SELECT * FROM lgwNews; DELETE FROM lgwNews");
        try
        {
            Assert.Contains("There are currently no announcements available.", b.Get("login/news.aspx"));
        }
        finally
        {
            Db.Scalar("INSERT INTO lgwNews SELECT * FROM newsAway; DROP TABLE newsAway");
        }
    }

    [Theory]
    [InlineData("4", "System Error")]
    [InlineData("3", "Security Message")]
    [InlineData("2", "System Alert")]
    [InlineData("x", "System Message")]
    public void TheErrorPageNamesEachCode(string code, string header)
    {
        // The err text is shown escaped under the header for its code, and an unknown code such as
        // x falls back to System Message.
        var page = Browser.SignIn().Get("help/Error.aspx?code=" + code + "&err=Disk%20%3Cfull%3E");
        Assert.Contains("<h2>" + header + "</h2><p>Disk &lt;full&gt;</p>", page);
    }

    [Fact]
    public void TheSecurityPageIsForHoldersOfItsPermission()
    {
        Assert.Contains("<h2>Security</h2>", Browser.SignIn().Get("security/security.aspx"));
        // The clerk lacks the page's permission, so the same address gives the Security Message
        // instead.
        var clerk = Browser.SignIn("clerk", "clerk123");
        clerk.Get("security/security.aspx");
        Assert.Contains("<h2>Security Message</h2><p>You are not authorized to access this page.</p>", clerk.Page);
    }

    [Fact]
    public void SmallPagesShowWhatTheyAreGiven()
    {
        var b = Browser.SignIn();
        // The object type 1 is named Customers, and oId is shown back as the record id.
        Assert.Contains("<td id=\"objName\">Customers</td></tr><tr><td>Id:</td><td id=\"recId\">5</td>", b.Get("controls/lookup/objBasicInfo.aspx?oType=1&oId=5"));
        // pgUrl arrives escaped and is put into the frame's src with its & written as &amp;.
        Assert.Contains("<frame name=\"dlg\" src=\"/x.aspx?a=1&amp;b=2\">", b.Get("stddlg/dlgframe.aspx?pgUrl=" + Uri.EscapeDataString("/x.aspx?a=1&b=2")));
        Assert.Contains("<h2>About</h2>", b.Get("help/about.aspx"));
        Assert.Contains("There is no help for this form.", b.Get("nohelp/nohelp.aspx"));
    }
}
