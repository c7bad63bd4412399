/// <summary>The main window, standard forms, list and tab pages, lookups and search.</summary>
public class MainWindowTests
{
    [Fact]
    public void TheTopPageMenusComeFromTheModules()
    {
        // The module buttons, Logout and About are rendered as buttons. The script loads module
        // 1's navigation frame with style A into the main frame.
        var page = Browser.SignIn().Get("login/topPage.aspx");
        Assert.Contains(">Administration</button>", page);
        Assert.Contains(">Sales</button>", page);
        Assert.Contains(">Logout</button>", page);
        Assert.Contains(">About</button>", page);
        Assert.Contains("data-module=\"1\"", page);
        Assert.Contains("<script>document.getElementById('main').src='/symelin/common/login/navFrame.aspx?style=A&modId=1';</script>", page);
    }

    [Fact]
    public void TheNavigationBarLinksTheModulesItems()
    {
        var b = Browser.SignIn();
        Assert.Contains("<a href=\"/symelin/common/stdwin/listPage.aspx?oId=20\" target='stage'>Customers</a>", b.Get("login/navLeft.aspx?modId=2"));
        // An unknown module id gives a bar without any links.
        Assert.DoesNotContain("<a ", b.Get("login/navLeft.aspx?modId=99"));
    }

    [Fact]
    public void TheFormsNavigationBarOpensItsFirstLink()
    {
        var page = Browser.SignIn().Get("navbar/form.aspx?oId=20&ID=1");
        // The bar links each tab page for the record, with & encoded as &amp;, and its script
        // opens the form in navStage.
        Assert.Contains("href=\"/symelin/common/stdwin/tabPage.aspx?oId=20&amp;ID=1\" target='navStage'>Contacts</a>", page);
        Assert.Contains("<script>document.getElementById('navStage').src='/symelin/common/stdwin/formStd.aspx?oId=20", page);
    }

    [Fact]
    public void FormHelpShowsTheHelpPageOrNoHelp()
    {
        var b = Browser.SignIn();
        // Form 20 shows its help page, and form 5, which has none, falls back to the no-help page.
        Assert.Contains("<iframe id='helpFrame' src=\"/symelin/common/help/about.aspx\"", b.Get("help/formHelp.aspx?oId=20"));
        Assert.Contains("<iframe id='helpFrame' src=\"/symelin/common/nohelp/nohelp.aspx\"", b.Get("help/formHelp.aspx?oId=5"));
    }

    [Fact]
    public void AStandardFormUpdatesTheRecordOrInsertsANewOne()
    {
        var b = Browser.SignIn();
        b.Get("stdwin/formStd.aspx?oId=20&ID=2");
        Assert.Contains("<h3>Customer</h3><div>Status: <span id=\"status\">Open</span>", b.Page);
        Assert.Contains("value=\"Bolt &amp; Sons\"", b.Page);
        // Saving only f_city updates customer 2's city, and the cleanup below restores
        // Shelbyville.
        b.Post(("logicWebAction", "save"), ("f_city", "Capital City"));
        Assert.Equal("Capital City", Db.Scalar("SELECT city FROM customers WHERE cust_id=2"));
        // With no ID the dialog form is New, and the save inserts a customer. The row is deleted
        // again at the end.
        Assert.Contains("<span id=\"status\">New</span>", b.Get("stddlg/formStd.aspx?oId=20"));
        b.Post(("logicWebAction", "save"), ("f_name", "Zed Corp"), ("f_region", "E"));
        Assert.Contains("<span id=\"status\">Open</span>", b.Page);
        Assert.Equal("E", Db.Scalar("SELECT region FROM customers WHERE name='Zed Corp'"));
        Db.Scalar("UPDATE customers SET city='Shelbyville' WHERE cust_id=2; DELETE FROM customers WHERE name='Zed Corp'");
    }

    [Theory]
    [InlineData("stddlg")]
    [InlineData("stdwin")]
    public void FormNavAddsTheFormsNavigationBar(string folder)
    {
        // Both folders give the same page: the form's navigation links, which open in the same
        // frame, followed by the record's form.
        var page = Browser.SignIn().Get(folder + "/formNav.aspx?oId=20&ID=1");
        Assert.Contains("<a href=\"/symelin/common/stdwin/tabPage.aspx?oId=20&amp;ID=1\" target='_self'>Contacts</a>", page);
        Assert.Contains("value=\"Acme Ltd\"", page);
    }

    [Fact]
    public void AListPageShowsTheViewWithItsMenu()
    {
        var page = Browser.SignIn().Get("stdwin/listPage.aspx?oId=20");
        // List oId=20 shows the view's title, description, menu actions and rows.
        Assert.Contains("<h3>Customers</h3><p>Everyone we sell to</p>", page);
        Assert.Contains("formStd.aspx?oId=20", page);
        Assert.Contains("doDelete(&#39;toolGrid&#39;, &#39;20&#39;);", page);
        Assert.Contains("exportToExcel(&#39;toolGrid&#39;, &#39;20&#39;)", page);
        Assert.Contains("<td>Acme Ltd</td>", page);
    }

    [Fact]
    public void ATabPageShowsEachTabsViewForTheRecord()
    {
        var page = Browser.SignIn().Get("stdwin/tabPage.aspx?oId=20&ID=1");
        Assert.Contains("<h3>Customer</h3><p>The customers we sell to</p>", page);
        Assert.Contains("<h3 class='lwTabTitle'>Contacts</h3>", page);
        Assert.Contains("<td>Ann Smith</td>", page);
        // A tab with no view shows only its title heading. The finally block removes the tab even
        // when the assertion fails, so other tests see form 20 with its usual tabs.
        Db.Scalar("INSERT INTO lgwFormTabs (form_id, title, disp_order) VALUES (20, 'No View Yet', 2)");
        try
        {
            Assert.Contains("<h3 class='lwTabTitle'>No View Yet</h3></div>", Browser.SignIn().Get("stdwin/tabPage.aspx?oId=20&ID=1"));
        }
        finally
        {
            Db.Scalar("DELETE FROM lgwFormTabs WHERE title='No View Yet'");
        }
    }

    [Fact]
    public void ALookupFieldOpensTheLookupForItsInput()
    {
        var b = Browser.SignIn();
        b.Get("stdwin/formStd.aspx?oId=20&ID=1");
        // Takes the lookup URL from the button that follows the f_region input, whose value is N
        // for Acme.
        var lookup = System.Text.RegularExpressions.Regex.Match(b.Page, "id='f_region' value=\"N\"> <button type='button' onclick=\"lwOpen\\('/symelin/common/([^']*)'\\);\">").Groups[1].Value;
        Assert.Equal("controls/lookup/luSingle.aspx?oId=103", lookup);
        // The lookup page writes the chosen code into the opener's f_region input. Here the row
        // for S must be offered.
        Assert.Contains("opener.document.getElementById(&#39;f_region&#39;).value=&#39;S&#39;", b.Get(lookup));
        Assert.Contains("<option value=\"lookup\" selected>lookup</option>", b.Get("sysform/editControl.aspx?PID=20&ID=103"));
    }

    [Fact]
    public void LookupsAnswerTheFieldsCodesAndNames()
    {
        var b = Browser.SignIn();
        // q filters on the name, so "or" keeps North but not South, while "th" below keeps both.
        b.Get("controls/lookup/luSingle.aspx?oId=103&q=or");
        Assert.Contains("opener.document.getElementById(&#39;f_region&#39;).value=&#39;N&#39;", b.Page);
        Assert.DoesNotContain("South", b.Page);
        Assert.Equal("<rows><row code=\"N\">North</row><row code=\"S\">South</row></rows>", b.Get("controls/lookup/ludata.aspx?oId=103&q=th"));
        Assert.Equal("South", b.Get("controls/lookup/getName.aspx?oId=103&code=S"));
        // An unknown code returns an empty body, and the request still succeeds.
        Assert.Equal("", b.Get("controls/lookup/getName.aspx?oId=103&code=X"));
        Assert.Contains("<td>East</td>", b.Get("controls/valuepicker.aspx?oId=103"));
        Assert.Contains("<col name=\"name\">Bob Jones</col>", b.Get("controls/queryXmlData.aspx?oId=23&recId=1"));
    }

    [Fact]
    public void SearchOffersTheSearchesAndTheirFields()
    {
        var b = Browser.SignIn();
        b.Get("controls/search/search.aspx");
        // With no searchIn, the first search is selected and its fields page is linked. searchIn=2
        // switches the link to the Forms search.
        Assert.Contains("<option value=\"1\" selected>Customers</option><option value=\"2\">Forms</option>", b.Page);
        Assert.Contains("fields.aspx?oId=1", b.Page);
        Assert.Contains("fields.aspx?oId=2", b.Get("controls/search/search.aspx?searchIn=2"));
        Assert.Contains("Title:</td><td><input name=\"title\">", b.Get("controls/search/fields.aspx?oId=2"));
    }

    [Fact]
    public void SearchResultsNeedCriteria()
    {
        var b = Browser.SignIn();
        // Without any criteria, results show a prompt and no grid.
        b.Get("controls/search/results.aspx?oId=1");
        Assert.Contains("Enter the search criteria", b.Page);
        Assert.DoesNotContain("lwGrid", b.Page);
        // name=Bolt returns only matching customers, in a grid whose export uses view 21.
        b.Get("controls/search/results.aspx?oId=1&name=Bolt");
        Assert.Contains("<td>Bolt &amp; Sons</td>", b.Page);
        Assert.DoesNotContain("Acme", b.Page);
        Assert.DoesNotContain("Enter the search criteria", b.Page);
        Assert.Contains("exportToExcel(&#39;toolGrid&#39;, &#39;21&#39;)", b.Page);
    }
}
