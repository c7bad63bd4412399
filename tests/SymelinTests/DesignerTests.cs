/// <summary>The form designer's editors and tools.</summary>
public class DesignerTests
{
    [Fact]
    public void TheFormEditorIsLockedUntilCheckedOut()
    {
        // With checkout_by cleared, the form opens Locked. After that the test checks out, saves
        // and checks in within one session.
        Db.Scalar("UPDATE lgwForms SET checkout_by=NULL WHERE form_id=20");
        var b = Browser.SignIn();
        b.Get("sysform/editform.aspx?ID=20");
        Assert.Contains("<span id=\"status\">Locked</span>", b.Page);
        // The editor must link each of the form's designer lists, and each link carries the form
        // id as oId.
        foreach (var page in new[] { "sectionList", "tabList", "controlList", "menuList", "tbarList", "navBarList", "lockList", "formHints" })
            Assert.Contains("/symelin/common/sysform/" + page + ".aspx?oId=20", b.Page);
        Assert.Contains("/symelin/common/help/formHelp.aspx?oId=20", b.Page);
        // Post resubmits to the editor's current URL with its hidden fields, so each action
        // applies to form 20.
        b.Post(("logicWebAction", "checkout"));
        Assert.Contains("<span id=\"status\">Open</span>", b.Page);
        b.Post(("logicWebAction", "save"), ("f_descr", "Who buys"));
        Assert.Equal("Who buys", Db.Scalar("SELECT descr FROM lgwForms WHERE form_id=20"));
        b.Post(("logicWebAction", "checkin"));
        Assert.Contains("<span id=\"status\">Locked</span>", b.Page);
        // Puts back the description that the tab page test expects in its heading.
        Db.Scalar("UPDATE lgwForms SET descr='The customers we sell to' WHERE form_id=20");
    }

    [Fact]
    public void ANewFormIsSaved()
    {
        var b = Browser.SignIn();
        // With no ID the editor shows status New, and saving inserts the row and turns the status
        // to Open.
        Assert.Contains("<span id=\"status\">New</span>", b.Get("sysform/editform.aspx"));
        b.Post(("logicWebAction", "save"), ("f_title", "Orders"), ("f_table_name", "orders"));
        Assert.Contains("<span id=\"status\">Open</span>", b.Page);
        Assert.Equal("orders", Db.Scalar("SELECT table_name FROM lgwForms WHERE title='Orders'"));
    }

    [Fact]
    public void TheFieldEditorGivesTheTypeAndIdAndSaves()
    {
        // Under checkout_by=1 the admin session can save. The parts test shows that under 2 the
        // same session sees Locked.
        Db.Scalar("UPDATE lgwForms SET checkout_by=1 WHERE form_id=20");
        var b = Browser.SignIn();
        // Field 103 is shown as a lookup with its id. With no ID the editor defaults to type text
        // with an empty id, which the save below fills with the new field_id.
        Assert.Contains("<span id=\"ctlType\">lookup</span> <span id=\"ctlId\">103</span>", b.Get("sysform/editControl.aspx?PID=20&ID=103"));
        Assert.Contains("<span id=\"ctlType\">text</span> <span id=\"ctlId\"></span>", b.Get("sysform/editControl.aspx?PID=20"));
        b.Post(("logicWebAction", "save"), ("f_col_name", "fax"), ("f_caption", "Fax"));
        var id = Db.Scalar("SELECT field_id FROM lgwFormFields WHERE form_id=20 AND col_name='fax'");
        Assert.Contains("<span id=\"ctlId\">" + id + "</span>", b.Page);
    }

    /// <summary>
    /// Runs once for each part editor, with the table and key column that the part is stored in.
    /// </summary>
    [Theory]
    [InlineData("editSect", "lgwFormSections", "sect_id")]
    [InlineData("editTab", "lgwFormTabs", "tab_id")]
    [InlineData("editMenu", "lgwFormMenus", "menu_id")]
    [InlineData("editTBar", "lgwFormTBars", "tbar_id")]
    [InlineData("editNavBar", "lgwFormNavBars", "navbar_id")]
    [InlineData("editLock", "lgwFormLocks", "lock_id")]
    public void AFormsPartIsSavedOnlyUnderTheFormsCheckout(string page, string table, string key)
    {
        Db.Scalar("UPDATE lgwForms SET checkout_by=1 WHERE form_id=20");
        var b = Browser.SignIn();
        Assert.Contains("<span id=\"status\">New</span>", b.Get("sysform/" + page + ".aspx?PID=20"));
        b.Post(("logicWebAction", "save"), ("f_title", "Part " + page));
        Assert.Contains("<span id=\"status\">Open</span>", b.Page);
        // The SQL is built only from the InlineData constants, and the title identifies the part
        // that was just saved.
        var id = Db.Scalar("SELECT " + key + " FROM " + table + " WHERE form_id=20 AND title='Part " + page + "'");
        // Hands the checkout to another user id. The same session then sees the part Locked, sees
        // its title readonly, and has its save ignored.
        Db.Scalar("UPDATE lgwForms SET checkout_by=2 WHERE form_id=20");
        b.Get("sysform/" + page + ".aspx?PID=20&ID=" + id);
        Assert.Contains("<span id=\"status\">Locked</span>", b.Page);
        Assert.Contains("value=\"Part " + page + "\" readonly", b.Page);
        b.Post(("logicWebAction", "save"), ("f_title", "Changed"));
        // COUNT(*) comes back as a 64-bit value, hence 0L.
        Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM " + table + " WHERE title='Changed'"));
        // Deletes the part so that the next case and the next run start again from New.
        Db.Scalar("DELETE FROM " + table + " WHERE " + key + "=" + id);
    }

    [Fact]
    public void AutoFieldsAddsTheMissingColumnsAndSortRenumbers()
    {
        // Keeps only the name, city, region and notes fields, and moves field 104 to order 5 so
        // that it sorts ahead of the others.
        Db.Scalar("DELETE FROM lgwFormFields WHERE form_id=20 AND col_name NOT IN ('name', 'city', 'region', 'notes'); UPDATE lgwFormFields SET disp_order=5 WHERE field_id=104");
        var b = Browser.SignIn();
        Assert.Contains("autofieldaction.aspx?oId=20", b.Get("sysform/autoFields.aspx?oId=20"));
        // The key column (cust_id) gets no field: the database fills it.
        Assert.Equal("<msg>1 field(s) added.</msg>", b.Get("sysform/autofieldaction.aspx?oId=20"));
        // Sorting renumbers all five fields in steps of 10 in their current order. The added phone
        // field sorts last, so the field at 5 becomes 10 and phone becomes 50.
        Assert.Equal("<msg>5 field(s) sorted.</msg>", b.Get("sysform/sortfields.aspx?oId=20"));
        Assert.Equal("notes,name,city,region,phone 10,20,30,40,50", Db.Scalar(
            "SELECT string_agg(col_name, ',' ORDER BY disp_order) || ' ' || string_agg(disp_order::text, ',' ORDER BY disp_order) FROM lgwFormFields WHERE form_id=20"));
        // Drops the added field and restores each order as (field_id-100)*10, so field 104 goes
        // back to 40.
        Db.Scalar("DELETE FROM lgwFormFields WHERE form_id=20 AND field_id>104; UPDATE lgwFormFields SET disp_order=(field_id-100)*10 WHERE form_id=20");
    }

    [Fact]
    public void HintPagesShowTheSqlAndScripts()
    {
        var b = Browser.SignIn();
        b.Get("sysform/formHints.aspx?oId=20");
        // The form hints show the SQL that follows from the form's fields and table, with @name
        // and @ID as parameters, along with its script stubs.
        Assert.Contains("SELECT cust_id, name, city, region, notes, phone FROM customers</textarea>", b.Page);
        Assert.Contains("UPDATE customers SET name=@name WHERE cust_id=@ID</textarea>", b.Page);
        Assert.Contains("function onSave() {}</textarea>", b.Page);
        b.Get("sysform/viewHints.aspx?oId=20");
        Assert.Contains("SELECT cust_id, name, city FROM customers ORDER BY name</textarea>", b.Page);
        Assert.Contains("spCustomers</textarea>", b.Page);
        Assert.Contains("function onRow() {}</textarea>", b.Page);
        // lookupSQL takes a field id and not a form id as oId.
        Assert.Contains("SELECT code, name FROM regions ORDER BY name</textarea>", b.Get("sysform/lookupSQL.aspx?oId=103"));
    }

    [Fact]
    public void PreviewValuesOpenTheFormForTheRecord()
    {
        var b = Browser.SignIn();
        b.Get("sysform/SetBaseFormPreviewValues.aspx?oId=20");
        // The preview page holds a form that posts oId=20 to the standard form. Loading record 1
        // directly must show its name.
        Assert.Contains("action=\"/symelin/common/stdwin/formStd.aspx\"><input type=\"hidden\" name=\"oId\" value=\"20\">", b.Page);
        Assert.Contains("value=\"Acme Ltd\"", b.Get("stdwin/formStd.aspx?oId=20&ID=1"));
    }

    [Fact]
    public void LoadImagesListsTheFolder()
    {
        var b = Browser.SignIn();
        Assert.Contains("<img src=\"/lgwres/imgs/ico/news.gif\"> news.gif", b.Get("sysform/LoadImages.aspx?vdir=/lgwres/imgs/ico"));
        // A folder that is missing and a request with no vdir both give the same message. The
        // empty name leaves two spaces in it.
        Assert.Contains("The folder /nowhere does not exist.", b.Get("sysform/LoadImages.aspx?vdir=/nowhere"));
        Assert.Contains("The folder  does not exist.", b.Get("sysform/LoadImages.aspx"));
    }

    [Fact]
    public void TheEditorsLinkTheirRecordsOwnPages()
    {
        var b = Browser.SignIn();
        // The grid view editor links the view's own pages only when an ID is given, and the same
        // holds for the lookup SQL and image links further down.
        b.Get("sysform/editgrid.aspx?ID=20");
        foreach (var page in new[] { "stdwin/formGrid", "sysform/viewHints", "controls/grid/preview" })
            Assert.Contains("/symelin/common/" + page + ".aspx?oId=20\"", b.Page);
        Assert.DoesNotContain("viewHints", b.Get("sysform/editgrid.aspx"));
        // &#39; is the encoded apostrophe around the lwOpen argument in the rendered HTML.
        Assert.Contains("lwOpen(&#39;/symelin/common/controls/grid/autoheader.aspx?oId=20&#39;);", b.Get("stdwin/formGrid.aspx?oId=20"));
        Assert.Contains("/symelin/common/sysform/SetBaseFormPreviewValues.aspx?oId=20\"", b.Get("sysform/editform.aspx?ID=20"));
        Assert.Contains("/symelin/common/sysform/lookupSQL.aspx?oId=103\"", b.Get("sysform/editControl.aspx?PID=20&ID=103"));
        Assert.DoesNotContain("lookupSQL", b.Get("sysform/editControl.aspx?PID=20"));
        // The toolbar editor links the image folder of saved button 1 but shows no image link for
        // a new button.
        Assert.Contains("/symelin/common/sysform/LoadImages.aspx?vdir=/lgwres/imgs/ico/\"", b.Get("sysform/editTBar.aspx?PID=0&ID=1"));
        Assert.DoesNotContain("LoadImages", b.Get("sysform/editTBar.aspx?PID=0"));
        Assert.Contains("<a href=\"/symelin/common/sysform/reloadAppData.aspx\" target='stage'>Reload Settings</a>", b.Get("login/navLeft.aspx?modId=1"));
    }

    [Fact]
    public void BackupListsTheDatabasesWithoutPasswords()
    {
        var page = Browser.SignIn().Get("sysform/backup.aspx");
        Assert.Contains("<td>Archive</td>", page);
        // Passwords in the listed connection strings are masked as five asterisks.
        Assert.Contains("Password=*****", page);
        Assert.DoesNotContain("Password=lgw", page);
        Assert.Contains("<a href='getDevData.aspx?db=2'>", page);
    }
}
