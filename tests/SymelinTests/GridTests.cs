/// <summary>The controls, the record editor, grids, and the form designer's lists.</summary>
public class GridTests
{
    [Theory]
    [InlineData("sectionList", "3", "New Section", "function cmdAction", "General")]
    [InlineData("tabList", "2", "New Tab", "function cmdAction", "Contacts")]
    [InlineData("menuList", "6", "New Menu", "function newMenu", "window.print();")]
    [InlineData("tbarList", "7", "New Button", "function newFormTBar", "location.reload();")]
    [InlineData("navBarList", "8", "New Navigation Bar", "function cmdAction", "Contacts")]
    [InlineData("lockList", "19", "New Modifier", "function cmdAction", "Closed customers")]
    [InlineData("controlList", "4", "Auto Fields", "function SortFields", "region")]
    public void DesignerListsGiveTheActionsOnlyToTheHolderOfTheCheckout(string page, string view, string button, string script, string row)
    {
        // The admin session holds the checkout, so its list shows the delete action, the part
        // button and the script. The clerk below gets only the Excel export.
        Db.Scalar("UPDATE lgwForms SET checkout_by=1 WHERE form_id=20");
        // Each case gives the page, the view id the page's grid uses, the button and script only
        // the holder gets, and a cell text the grid must contain.
        var holder = Browser.SignIn().Get("sysform/" + page + ".aspx?oId=20");
        Assert.Contains("data-view='" + view + "'", holder);
        Assert.Contains("<td>" + row + "</td>", holder);
        Assert.Contains("doDelete(&#39;toolGrid&#39;, &#39;" + view + "&#39;);", holder);
        Assert.Contains(button, holder);
        Assert.Contains(script, holder);
        var other = Browser.SignIn("clerk", "clerk123").Get("sysform/" + page + ".aspx?oId=20");
        // doDelete is missing for the clerk, while the export action stays for the same view id.
        Assert.DoesNotContain("doDelete", other);
        Assert.Contains("exportToExcel(&#39;toolGrid&#39;, &#39;" + view + "&#39;)", other);
    }

    [Fact]
    public void AGridRowOpensItsRecordWhereTheViewSays()
    {
        var b = Browser.SignIn();
        // List oId=5 shows forms, and its row for form 20 opens the form editor. The section list
        // of form 20 opens the section editor with the form as PID.
        var form = RowLink(b.Get("stdwin/listPage.aspx?oId=5"), "20");
        Assert.Equal("sysform/editform.aspx?ID=20", form);
        Assert.Contains("value=\"Customer\"", b.Get(form));
        var section = RowLink(b.Get("sysform/sectionList.aspx?oId=20"), "2");
        Assert.Equal("sysform/editSect.aspx?PID=20&ID=2", section);
        Assert.Contains("value=\"Details\"", b.Get(section));
        // Tab page rows do not use the popup opener.
        Assert.DoesNotContain("lwOpen(this.href)", b.Get("stdwin/tabPage.aspx?oId=20&ID=1"));
    }

    /// <summary>
    /// Captures the path after Root from a row link whose text is the key, and decodes it, so
    /// "sysform/editSect.aspx?PID=20&amp;amp;ID=2" becomes "sysform/editSect.aspx?PID=20&amp;ID=2".
    /// No match gives "".
    /// </summary>
    static string RowLink(string page, string key) => System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Match(page,
        "<td><a href=\"/symelin/common/([^\"]*)\" target='_blank' onclick='lwOpen\\(this.href\\); return false;'>" + key + "</a></td>").Groups[1].Value);

    [Fact]
    public void TheGridViewEditorIsLockedUntilCheckedOut()
    {
        // Resets both the checkout and the title, so the run starts Locked with 'Contacts'
        // whatever an earlier run left behind.
        Db.Scalar("UPDATE lgwGridViews SET checkout_by=NULL, title='Contacts' WHERE view_id=23");
        var b = Browser.SignIn();
        b.Get("sysform/editgrid.aspx?ID=23");
        Assert.Contains("<span id=\"status\">Locked</span>", b.Page);
        Assert.Contains("value=\"Contacts\" readonly", b.Page);
        // A Locked editor offers no save script and shows the title readonly.
        Assert.DoesNotContain("lwSubmit(&#39;save&#39;)", b.Page);
        b.Post(("logicWebAction", "checkout"));
        Assert.Contains("<span id=\"status\">Open</span>", b.Page);
        Assert.Contains("Check In", b.Page);
        b.Post(("logicWebAction", "save"), ("f_title", "Contacts Seen"));
        Assert.Equal("Contacts Seen", Db.Scalar("SELECT title FROM lgwGridViews WHERE view_id=23"));
        b.Post(("logicWebAction", "checkin"));
        Assert.Contains("<span id=\"status\">Locked</span>", b.Page);
        // Check-in stores NULL, which ExecuteScalar returns as DBNull.Value and not as null.
        Assert.Equal(DBNull.Value, Db.Scalar("SELECT checkout_by FROM lgwGridViews WHERE view_id=23"));
        Db.Scalar("UPDATE lgwGridViews SET title='Contacts' WHERE view_id=23");
    }

    [Fact]
    public void ANewGridViewIsSavedAndListed()
    {
        var b = Browser.SignIn();
        Assert.Contains("<span id=\"status\">New</span>", b.Get("sysform/editgrid.aspx"));
        b.Post(("logicWebAction", "save"), ("f_title", "Orders Seen"), ("f_view_sql", "SELECT 1 AS one"));
        Assert.Contains("<span id=\"status\">Open</span>", b.Page);
        // After a first save the page calls lwRefreshOpener('toolGrid'), and the new view appears
        // in list oId=1.
        Assert.Contains("lwRefreshOpener('toolGrid')", b.Page);
        Assert.Contains("Orders Seen", b.Get("stdwin/listPage.aspx?oId=1"));
    }

    [Fact]
    public void HeaderAndParameterEditorsFollowTheParentViewsCheckout()
    {
        // Header and parameter editors take their lock from parent view 20 and have no checkout of
        // their own.
        Db.Scalar("UPDATE lgwGridViews SET checkout_by=1 WHERE view_id=20");
        var b = Browser.SignIn();
        Assert.Contains("<span id=\"status\">New</span>", b.Get("sysform/editgridHeader.aspx?PID=20"));
        b.Post(("logicWebAction", "save"), ("f_col_name", "city"), ("f_caption", "Town"));
        Assert.Contains("<span id=\"status\">Open</span>", b.Page);
        Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM lgwGridHeaders WHERE view_id=20 AND caption='Town'"));
        // READONLY=Y shows Locked even while the parent is checked out by this session.
        Assert.Contains("<span id=\"status\">Locked</span>", b.Get("sysform/editgridParam.aspx?PID=20&READONLY=Y"));
        Db.Scalar("UPDATE lgwGridViews SET checkout_by=NULL WHERE view_id=20");
        // With the parent's checkout cleared, the parameter editor is Locked without the flag.
        Assert.Contains("<span id=\"status\">Locked</span>", b.Get("sysform/editgridParam.aspx?PID=20"));
    }

    [Fact]
    public void TheGridViewFormShowsHeadersAndParameters()
    {
        var page = Browser.SignIn().Get("stdwin/formGrid.aspx?oId=20");
        // The view form holds one grid per child view, each with its own id, here 26 and 27, and
        // its own delete call.
        Assert.Contains("id='toolGrid26' data-view='26'", page);
        Assert.Contains("<td>Customer Name</td>", page);
        Assert.Contains("id='toolGrid27' data-view='27'", page);
        Assert.Contains("<td>region</td>", page);
        Assert.Contains("editgridParam.aspx?PID=20", page);
        Assert.Contains("doDelete(&#39;toolGrid27&#39;, &#39;27&#39;);", page);
    }

    [Fact]
    public void GridDataContainerPreviewAndExportShowTheViewsRows()
    {
        var b = Browser.SignIn();
        // grid_data returns the view's rows as XML filtered by recId. Contact Ann Smith belongs to
        // record 1 and does not appear for record 2.
        Assert.Contains("<row><col name=\"contact_id\">", b.Get("controls/grid/grid_data.aspx?oId=23&recId=1"));
        Assert.Contains("<col name=\"name\">Ann Smith</col>", b.Page);
        Assert.DoesNotContain("Ann Smith", b.Get("controls/grid/grid_data.aspx?oId=23&recId=2"));
        Assert.Contains("<td>Bob Jones</td>", b.Get("controls/grid/container.aspx?oId=23&recId=1"));
        Assert.Contains("Preview: Contacts", b.Get("controls/grid/preview.aspx?oId=23&recId=1"));
        // print_data gives a table whose headers are the view's captions.
        Assert.Contains("<th>Customer Name</th>", b.Get("controls/grid/print_data.aspx?oId=20"));
        Assert.Contains("<td>Acme Ltd</td>", b.Page);
    }

    [Fact]
    public void DeletingAsksFirstThenDeletesTheSelectedRows()
    {
        // Inserts a contact to delete, and RETURNING hands back its new id.
        var id = Db.Scalar("INSERT INTO contacts (cust_id, name) VALUES (2, 'Gone Soon') RETURNING contact_id").ToString();
        var b = Browser.SignIn();
        // The confirmation page counts the ids in IDS, and without IDS it reports that no item was
        // selected.
        Assert.Contains("Delete 1 item(s) from Contacts", b.Get("controls/grid/deleteobj.aspx?oId=23&IDS=" + id));
        Assert.Contains("No item was selected.", b.Get("controls/grid/deleteobj.aspx?oId=23"));
        // PostTo also merges the hidden inputs of the page last loaded, and the explicit oId and
        // IDS override any with the same names.
        Assert.Equal("<msg>1 item(s) deleted.</msg>", b.PostTo("controls/grid/deleteaction.aspx", ("oId", "23"), ("IDS", id)));
        Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM contacts WHERE contact_id=" + id));
        // The action answers with a message and a success status when IDS is missing, since Send
        // would fail the test on an error status.
        Assert.Equal("<msg>No item was selected.</msg>", b.PostTo("controls/grid/deleteaction.aspx", ("oId", "23")));
    }

    [Fact]
    public void BulkUpdateOffersValuesAndUpdatesTheSelectedRows()
    {
        var b = Browser.SignIn();
        // For a section update, the page offers each section of form 20 as a col=value option and
        // posts to updateaction.
        Assert.Contains("<option value='sect_id=1'>General</option>", b.Get("controls/grid/bulkUpdate.aspx?type=form-section&oId=20&view=4&IDS=104"));
        Assert.Contains("updateaction.aspx", b.Page);
        Assert.Contains("<option value='ctl_type=textarea'>", b.Get("controls/grid/bulkUpdate.aspx?type=form-field-attrs&view=4&IDS=104"));
        // Sets sect_id to 1 on field 104. The column reads back as a 32-bit int, hence 1 and not
        // 1L.
        Assert.Equal("<msg>1 item(s) updated.</msg>", b.PostTo("controls/grid/updateaction.aspx", ("oId", "4"), ("IDS", "104"), ("col", "sect_id"), ("val", "1")));
        Assert.Equal(1, Db.Scalar("SELECT sect_id FROM lgwFormFields WHERE field_id=104"));
        // Puts the field back into section 2 before the unknown column check.
        Db.Scalar("UPDATE lgwFormFields SET sect_id=2 WHERE field_id=104");
        // An unknown column gives a message with a success status, and nothing is updated.
        Assert.Equal("<msg>Column nope does not exist.</msg>", b.PostTo("controls/grid/updateaction.aspx", ("oId", "4"), ("IDS", "104"), ("col", "nope"), ("val", "1")));
    }

    [Fact]
    public void AddMoreCopiesTheStandardMenusTheFormLacks()
    {
        // Removes form 20's Close menu and reads the id of the Close menu held under form_id=0,
        // which addmore offers as a standard menu.
        Db.Scalar("DELETE FROM lgwFormMenus WHERE form_id=20 AND title='Close'");
        var close = Db.Scalar("SELECT menu_id FROM lgwFormMenus WHERE form_id=0 AND title='Close'").ToString();
        var b = Browser.SignIn();
        b.Get("controls/grid/addmore.aspx?type=menu&oId=20");
        Assert.Contains("<td>Close</td>", b.Page);
        // Only standard items the form lacks are listed, so Print, which form 20 still has, is
        // missing from the menus but offered among the toolbar buttons.
        Assert.DoesNotContain("<td>Print</td>", b.Page);
        Assert.Contains("<td>Print</td>", b.Get("controls/grid/addmore.aspx?type=tbar&oId=20"));
        Assert.Equal("<msg>1 item(s) added.</msg>", b.PostTo("controls/grid/addmoreaction.aspx", ("type", "menu"), ("oId", "20"), ("IDS", close)));
        // Once it is copied, Close is no longer offered.
        Assert.DoesNotContain("<td>Close</td>", b.Get("controls/grid/addmore.aspx?type=menu&oId=20"));
    }

    [Fact]
    public void AutoHeaderAddsAHeaderForEachColumnThatHasNone()
    {
        // Leaves view 23 with exactly one header, for the name column.
        Db.Scalar("DELETE FROM lgwGridHeaders WHERE view_id=23 AND col_name<>'name'; DELETE FROM lgwGridHeaders WHERE view_id=23; INSERT INTO lgwGridHeaders (view_id, col_name, caption) VALUES (23, 'name', 'Name')");
        var b = Browser.SignIn();
        Assert.Contains("autoheaderaction.aspx?oId=23", b.Get("controls/grid/autoheader.aspx?oId=23"));
        // The action adds a header for each column still without one: 2 here, and 0 on the second
        // call because every column then has one.
        Assert.Equal("<msg>2 header(s) added.</msg>", b.Get("controls/grid/autoheaderaction.aspx?oId=23"));
        Assert.Equal("<msg>0 header(s) added.</msg>", b.Get("controls/grid/autoheaderaction.aspx?oId=23"));
    }
}
