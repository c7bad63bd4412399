// Part of the plain stand-in for the Logicweb framework (see README): one method per page. Each reads
// its ids from the query string (oId, ID, PID, IDS, recId), does one plain read or write, and writes
// plain HTML, or XML for the pages that answer scripts.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Logicweb.WebCtls;
using Menu = Logicweb.WebCtls.Menu;

namespace Logicweb
{
	public class Studio
	{
		static HttpRequest Req { get { return HttpContext.Current.Request; } }
		static HttpResponse Resp { get { return HttpContext.Current.Response; } }
		static string Enc(object s) { return HttpUtility.HtmlEncode(Convert.ToString(s)); }
		static string Js(object s) { return HttpUtility.JavaScriptStringEncode(Convert.ToString(s)); }

		/// <summary>A query string or posted value, "" when missing.</summary>
		static string Q(string name)
		{
			return Req.QueryString[name] ?? Req.Form[name] ?? "";
		}

		/// <summary>Runs a page's work; a failure goes to Data.ErrorHandler.</summary>
		static void Run(Action work)
		{
			try { work(); }
			catch (Exception ex) when (!(ex is ThreadAbortException))
			{
				// A page that answers a script gets the message back; any other goes to the error page.
				if (Resp.ContentType == "text/xml")
					Resp.Write("<msg>" + Data.ToXml(ex.Message) + "</msg>");
				else
					Data.ErrorHandler(Data.ErrorCode.AppExp, ex.Message);
			}
		}

		static DataRow Row(string sql, params object[] args)
		{
			DataTable dt = Data.Query(sql, args);
			if (dt.Rows.Count == 0)
				throw new ApplicationException("The record does not exist.");
			return dt.Rows[0];
		}

		static string Page(string title, string body)
		{
			return "<html><head><title>" + Enc(title) + "</title><link rel='stylesheet' href='/lgwres/lgw.css'><script src='/lgwres/lgw.js'></script></head><body><h3>" +
				Enc(title) + "</h3>" + body + "</body></html>";
		}

		/// <summary>The grid parameters of this request: every query string value but oId.</summary>
		static List<KeyValuePair<string, string>> GridParams()
		{
			List<KeyValuePair<string, string>> ps = new List<KeyValuePair<string, string>>();
			foreach (string k in Req.QueryString.AllKeys)
				if (k != null && k != "oId")
					ps.Add(new KeyValuePair<string, string>(k, Req.QueryString[k]));
			return ps;
		}

		static string GridHtml(string viewId, string id, List<KeyValuePair<string, string>> ps)
		{
			GridCtl grid = new GridCtl();
			grid.ID = id;
			grid.ViewID = Convert.ToInt32(viewId);
			foreach (KeyValuePair<string, string> p in ps)
				grid.AddParams(p.Key, p.Value);
			StringWriter sw = new StringWriter();
			grid.RenderControl(new HtmlTextWriter(sw));
			return sw.ToString();
		}

		static string RowsXml(DataTable dt)
		{
			StringBuilder sb = new StringBuilder("<rows>");
			foreach (DataRow r in dt.Rows)
			{
				sb.Append("<row>");
				foreach (DataColumn c in dt.Columns)
					sb.Append("<col name=\"" + Data.ToXml(c.ColumnName) + "\">" + Data.ToXml(Convert.ToString(r[c])) + "</col>");
				sb.Append("</row>");
			}
			return sb + "</rows>";
		}

		static void Xml(string body)
		{
			Resp.ContentType = "text/xml";
			Resp.Write(body);
		}

		/// <summary>Runs SQL that may name @parameters, each given as null, and returns its columns.</summary>
		static DataTable Columns(string sql)
		{
			List<object> args = new List<object>();
			foreach (Match m in Regex.Matches(sql, @"@(\w+)"))
				if (!args.Contains(m.Value))
				{
					args.Add(m.Value);
					args.Add(null);
				}
			return Data.Query(sql, args.ToArray());
		}

		/// <summary>The columns of the SQL that no row of existingSql (whose first column is a column name) names yet.</summary>
		static List<DataColumn> MissingColumns(string sql, string existingSql, params object[] args)
		{
			HashSet<string> have = new HashSet<string>();
			foreach (DataRow r in Data.Query(existingSql, args).Rows)
				have.Add(Convert.ToString(r[0]));
			List<DataColumn> missing = new List<DataColumn>();
			foreach (DataColumn c in Columns(sql).Columns)
				if (!have.Contains(c.ColumnName))
					missing.Add(c);
			return missing;
		}

		static bool FormLocked(string formId)
		{
			return Convert.ToString(Data.Scalar("SELECT checkout_by FROM lgwForms WHERE form_id=@formId", "@formId", formId)) != Data.UserId();
		}

		static string Status(bool locked, string recId)
		{
			return locked ? "Locked" : recId.Length > 0 ? "Open" : "New";
		}

		/// <summary>The record editor on one form, locked unless the user has the parent form (PID) checked out.</summary>
		static string EditChild(int formId, Menu mainMenu, Menu toolbar, TabCtl tabCtl, ref string status)
		{
			string recId = "", st = status;
			Run(delegate
			{
				bool locked = FormLocked(Q("PID"));
				using (SqlConnection conn = new SqlConnection(Data.GetDatabaseConnectionString(1)))
				{
					conn.Open();
					recId = new Form(formId, "toolGrid", conn, locked).RenderForm(null, mainMenu, toolbar, tabCtl);
				}
				st = Status(locked, recId);
			});
			status = st;
			return recId;
		}

		/// <summary>A business form's record: its own menus and toolbar buttons beside the editor's.</summary>
		static void StdForm(Menu mainMenu, Menu toolbar, TabCtl tabCtl, AppNavBar navBar, ref string recId, ref string status, ref string title)
		{
			string id = "", t = "";
			Run(delegate
			{
				string formId = Q("oId");
				using (SqlConnection conn = new SqlConnection(Data.GetDatabaseConnectionString(1)))
				{
					conn.Open();
					Form form = new Form(Convert.ToInt32(formId), "toolGrid", conn, false);
					id = form.RenderForm(navBar, mainMenu, toolbar, tabCtl);
					t = Convert.ToString(form.FormRow["title"]);
				}
				foreach (DataRow r in Data.Query("SELECT title, script FROM lgwFormMenus WHERE form_id=@formId ORDER BY disp_order", "@formId", formId).Rows)
					mainMenu.AddSubMenuItem(Convert.ToString(r[0]), Convert.ToString(r[0]), Convert.ToString(r[1]), null);
				foreach (DataRow r in Data.Query("SELECT title, script, icon FROM lgwFormTBars WHERE form_id=@formId ORDER BY disp_order", "@formId", formId).Rows)
					toolbar.AddRightButton(Convert.ToString(r[0]), Convert.ToString(r[0]), Convert.ToString(r[1]), Convert.ToString(r[2]));
			});
			recId = id;
			title = t;
			status = Status(false, id);
		}

		// ---- The main window and navigation ----

		public void RenderTopPage(Menu menu, Menu bar, Menu sub, ref string script, ref string firstModule)
		{
			string first = firstModule, scr = script;
			Run(delegate
			{
				string open = "document.getElementById('main').src='/symelin/common/login/navFrame.aspx?style=A&modId=";
				DataTable mods = Data.Query("SELECT mod_id, title FROM lgwModules ORDER BY disp_order");
				foreach (DataRow r in mods.Rows)
					menu.AddRightButton(Convert.ToString(r[1]), "Open " + r[1], open + r[0] + "';", null);
				if (mods.Rows.Count > 0)
				{
					first = Convert.ToString(mods.Rows[0][0]);
					scr = open + first + "';";
				}
				sub.AddRightButton("Announcements", "Show the announcements", "document.getElementById('main').src='/symelin/common/login/news.aspx';", null);
				bar.AddRightButton("About", "About this application", "lwOpen('/symelin/common/help/about.aspx');", null);
				bar.AddRightButton("Logout", "Sign out", "location.href='/symelin/common/login/Logout.aspx';", null);
			});
			firstModule = first;
			script = scr;
		}

		public void RenderNavigationBar(AppNavBar navBar, ref string moduleId)
		{
			string modId = Q("modId");
			moduleId = modId;
			Run(delegate
			{
				if (modId.Length == 0)
					return;
				foreach (DataRow r in Data.Query("SELECT title, url FROM lgwNavItems WHERE mod_id=@modId ORDER BY disp_order", "@modId", modId).Rows)
					navBar.AddLink(Convert.ToString(r[0]), Convert.ToString(r[1]), "stage");
			});
		}

		public void RenderNavForm(TabCtl tabCtl, ref string script)
		{
			string scr = "";
			Run(delegate
			{
				AppTab tab = new AppTab();
				tab.Title = Convert.ToString(Row("SELECT title FROM lgwForms WHERE form_id=@formId", "@formId", Q("oId"))[0]);
				tab.TabID = 1;
				StringBuilder sb = new StringBuilder("<div class='lwNavBar'>");
				foreach (DataRow r in Data.Query("SELECT title, url FROM lgwFormNavBars WHERE form_id=@formId ORDER BY disp_order", "@formId", Q("oId")).Rows)
				{
					string url = Convert.ToString(r[1]).Replace("{ID}", HttpUtility.UrlEncode(Q("ID")));
					if (scr.Length == 0)
						scr = "document.getElementById('navStage').src='" + Js(url) + "';";
					sb.Append("<a href=\"" + HttpUtility.HtmlAttributeEncode(url) + "\" target='navStage'>" + Enc(r[0]) + "</a> ");
				}
				tab.AddControl(new LiteralControl(sb + "</div><iframe name='navStage' id='navStage' width='100%' height='500'></iframe>"), "", false, true);
				tabCtl.AddAppTab(tab);
			});
			script = scr;
		}

		public void RenderFormHelp(Menu mainMenu, Menu toolbar, ref string iframe)
		{
			string frame = "";
			Run(delegate
			{
				string url = Convert.ToString(Row("SELECT COALESCE(help_url, '') FROM lgwForms WHERE form_id=@formId", "@formId", Q("oId"))[0]);
				if (url.Length == 0)
					url = "/symelin/common/nohelp/nohelp.aspx";
				frame = "<iframe id='helpFrame' src=\"" + HttpUtility.HtmlAttributeEncode(url) + "\" width='100%' height='500'></iframe>";
				mainMenu.AddRightButton("Close", "Close the help", "window.close();", null);
				toolbar.AddRightButton("Print", "Print the help", "window.frames[0].print();", "/lgwres/imgs/ico/print.gif");
			});
			iframe = frame;
		}

		// ---- Standard forms, list and tab pages ----

		public void RenderStdWebForm(Menu mainMenu, Menu toolbar, TabCtl tabCtl, ref string recId, ref string status, ref string title)
		{
			StdForm(mainMenu, toolbar, tabCtl, null, ref recId, ref status, ref title);
		}

		public void RenderStdNavForm(Menu mainMenu, Menu toolbar, TabCtl tabCtl, AppNavBar navBar, ref string recId, ref string status, ref string title)
		{
			StdForm(mainMenu, toolbar, tabCtl, navBar, ref recId, ref status, ref title);
		}

		public void RenderListForm(Menu menuBar, GridCtl grid, ref string header, ref string description)
		{
			string h = "", d = "";
			Run(delegate
			{
				string viewId = Q("oId");
				DataRow v = GridView.View(viewId);
				h = Convert.ToString(v["title"]);
				d = Convert.ToString(v["descr"]);
				menuBar.AddGridMainMenu("Action");
				menuBar.AddSubMenuItem("Delete", "Delete selected item(s)", "doDelete('toolGrid', '" + Js(viewId) + "');", "/lgwres/imgs/ico/delete.gif");
				menuBar.AddRightButton("New", "Create a new record", "lwOpen('/symelin/common/stdwin/formStd.aspx?oId=" + Js(v["form_id"]) + "');", "/lgwres/imgs/ico/new.ico");
				menuBar.AddRightButton(null, "Export to an Excel file", "exportToExcel('toolGrid', '" + Js(viewId) + "')", "/lgwres/imgs/ico/excel.ico");
				menuBar.MenuType = LogicwebEnums.MenuType.Grid;
				grid.ViewID = Convert.ToInt32(viewId);
				foreach (KeyValuePair<string, string> p in GridParams())
					grid.AddParams(p.Key, p.Value);
			});
			header = h;
			description = d;
		}

		public void RenderTabForm(TabCtl tabCtl, ref string header, ref string description)
		{
			string h = "", d = "";
			Run(delegate
			{
				DataRow f = Row("SELECT title, descr FROM lgwForms WHERE form_id=@formId", "@formId", Q("oId"));
				h = Convert.ToString(f["title"]);
				d = Convert.ToString(f["descr"]);
				foreach (DataRow r in Data.Query("SELECT tab_id, title, view_id FROM lgwFormTabs WHERE form_id=@formId ORDER BY disp_order", "@formId", Q("oId")).Rows)
				{
					AppTab tab = new AppTab();
					tab.Title = Convert.ToString(r["title"]);
					tab.TabID = Convert.ToInt32(r["tab_id"]);
					if (r["view_id"] != DBNull.Value)
					{
						GridCtl grid = new GridCtl();
						grid.ID = "toolGrid" + r["tab_id"];
						grid.ViewID = Convert.ToInt32(r["view_id"]);
						grid.AddParams("recId", Q("ID"));
						tab.AddControl(grid, "", false, true);
					}
					tabCtl.AddAppTab(tab);
				}
			});
			header = h;
			description = d;
		}

		// ---- Grids ----

		public void RenderGridViewForm(TabCtl tabCtl)
		{
			Run(delegate
			{
				string viewId = Q("oId");
				GridView.View(viewId);
				string[][] parts = { new[] { "26", "Headers", "editgridHeader", "1" }, new[] { "27", "Parameters", "editgridParam", "2" } };
				foreach (string[] part in parts)
				{
					AppTab tab = new AppTab();
					tab.Title = part[1];
					tab.TabID = Convert.ToInt32(part[3]);
					Menu menu = new Menu();
					menu.AddGridMainMenu("Action");
					menu.AddSubMenuItem("Delete", "Delete selected item(s)", "doDelete('toolGrid" + part[0] + "', '" + part[0] + "');", "/lgwres/imgs/ico/delete.gif");
					menu.AddRightButton("New", "Create a new item", "lwOpen('/symelin/common/sysform/" + part[2] + ".aspx?PID=" + Js(viewId) + "');", "/lgwres/imgs/ico/new.ico");
					if (part[0] == "26")
						menu.AddRightButton("Auto Headers", "Add a header for each column that has none", "lwOpen('/symelin/common/controls/grid/autoheader.aspx?oId=" + Js(viewId) + "');", "/lgwres/imgs/ico/new.ico");
					menu.AddRightButton(null, "Export to an Excel file", "exportToExcel('toolGrid" + part[0] + "', '" + part[0] + "')", "/lgwres/imgs/ico/excel.ico");
					menu.MenuType = LogicwebEnums.MenuType.Grid;
					tab.AddMenu(menu);
					GridCtl grid = new GridCtl();
					grid.ID = "toolGrid" + part[0];
					grid.ViewID = Convert.ToInt32(part[0]);
					grid.AddParams("recId", viewId);
					tab.AddControl(grid, "", false, false);
					tabCtl.InAppForm = false;
					tabCtl.AddAppTab(tab);
				}
			});
		}

		public void RenderGridData()
		{
			Run(delegate { Xml(RowsXml(GridView.Rows(Q("oId"), GridParams()))); });
		}

		public void RenderQueryXmlData()
		{
			RenderGridData();
		}

		public void RenderGridContainer()
		{
			Run(delegate { Resp.Write(Page(Convert.ToString(GridView.View(Q("oId"))["title"]), GridHtml(Q("oId"), "toolGrid", GridParams()))); });
		}

		public void RenderGridPreviewPage()
		{
			Run(delegate
			{
				DataRow v = GridView.View(Q("oId"));
				Resp.Write(Page("Preview: " + v["title"], "<p>" + Enc(v["descr"]) + "</p>" + GridHtml(Q("oId"), "toolGrid", GridParams())));
			});
		}

		public void RenderGridExcelFile()
		{
			Run(delegate
			{
				DataTable dt = GridView.Rows(Q("oId"), GridParams());
				StringBuilder sb = new StringBuilder("<table><tr>");
				foreach (string c in GridView.Captions(Q("oId"), dt))
					sb.Append("<th>" + Enc(c) + "</th>");
				sb.Append("</tr>");
				foreach (DataRow r in dt.Rows)
				{
					sb.Append("<tr>");
					foreach (object o in r.ItemArray)
						sb.Append("<td>" + Enc(o) + "</td>");
					sb.Append("</tr>");
				}
				Resp.ContentType = "application/vnd.ms-excel";
				Resp.AddHeader("Content-Disposition", "attachment; filename=view" + Convert.ToInt32(Q("oId")) + ".xls");
				Resp.Write(sb + "</table>");
			});
		}

		public void RenderDeleteConformation(ref string page, ref string script)
		{
			string pg = "", scr = "";
			Run(delegate
			{
				DataRow v = GridView.View(Q("oId"));
				string ids = Q("IDS");
				if (ids.Length == 0)
				{
					pg = "No item was selected.";
					return;
				}
				pg = "Delete " + ids.Split(',').Length + " item(s) from " + v["title"] + "?";
				scr = "lwPost('/symelin/common/controls/grid/deleteaction.aspx', 'oId=" + Js(HttpUtility.UrlEncode(Q("oId"))) + "&IDS=" + Js(HttpUtility.UrlEncode(ids)) + "'); window.close();";
			});
			page = pg;
			script = scr;
		}

		/// <summary>Runs one statement per selected row key (IDS) of the view's table; answers the count.</summary>
		static void EachSelected(string verb, Func<DataRow, string> sql, params object[] args)
		{
			string ids = Q("IDS");
			if (ids.Length == 0)
			{
				Xml("<msg>No item was selected.</msg>");
				return;
			}
			DataRow v = GridView.View(Q("oId"));
			int n = 0;
			foreach (string id in ids.Split(','))
			{
				List<object> a = new List<object>(args);
				a.Add("@id");
				a.Add(id);
				n += Data.Exec(sql(v), a.ToArray());
			}
			Xml("<msg>" + n + " item(s) " + verb + ".</msg>");
		}

		public void RenderDeleteAction()
		{
			Run(() => EachSelected("deleted", v => "DELETE FROM " + v["table_name"] + " WHERE " + v["key_col"] + "=@id"));
		}

		public void RenderUpdateAction()
		{
			Resp.ContentType = "text/xml";
			string col = Q("col");
			Run(() => EachSelected("updated", delegate(DataRow v)
			{
				if (!Data.Query("SELECT * FROM " + v["table_name"] + " WHERE 1=0").Columns.Contains(col))
					throw new ApplicationException("Column " + col + " does not exist.");
				return "UPDATE " + v["table_name"] + " SET " + col + "=@val WHERE " + v["key_col"] + "=@id";
			}, "@val", Q("val").Length == 0 ? null : Q("val")));
		}

		public void RenderBulkUpdateValueSelectForm()
		{
			Run(delegate
			{
				StringBuilder sb = new StringBuilder("<select id='bulkValue'>");
				if (Q("type") == "form-section")
				{
					foreach (DataRow r in Data.Query("SELECT sect_id, title FROM lgwFormSections WHERE form_id=@formId ORDER BY disp_order", "@formId", Q("oId")).Rows)
						sb.Append("<option value='sect_id=" + r[0] + "'>" + Enc(r[1]) + "</option>");
				}
				else if (Q("type") == "form-field-attrs")
				{
					foreach (string t in new[] { "text", "textarea", "select", "lookup" })
						sb.Append("<option value='ctl_type=" + t + "'>Control Type: " + t + "</option>");
					sb.Append("<option value='is_required=1'>Required: Yes</option><option value='is_required=0'>Required: No</option>");
				}
				string data = "'oId=" + Js(HttpUtility.UrlEncode(Q("view").Length > 0 ? Q("view") : "4")) + "&IDS=" + Js(HttpUtility.UrlEncode(Q("IDS"))) +
					"&col=' + v.split('=')[0] + '&val=' + encodeURIComponent(v.split('=')[1])";
				Resp.Write(sb + "</select> <button type='button' id='apply' onclick=\"var v = document.getElementById('bulkValue').value; lwPost('/symelin/common/controls/grid/updateaction.aspx', " +
					HttpUtility.HtmlAttributeEncode(data) + "); window.close();\">Apply</button>");
			});
		}

		public void RenderAddMore(GridCtl grid, ref string title, ref string refKey, ref string obj, ref string divs)
		{
			bool menu = Q("type") == "menu";
			title = menu ? "Add Standard Menus" : "Add Standard Toolbar Buttons";
			refKey = Q("oId");
			obj = menu ? "menu" : "tbar";
			divs = "<input type='hidden' id='addType' value='" + obj + "'><input type='hidden' id='addForm' value=\"" + HttpUtility.HtmlAttributeEncode(refKey) + "\">";
			grid.ViewID = menu ? 28 : 29;
			grid.AddParams("recId", refKey);
		}

		public void RenderAddmoreAction()
		{
			Resp.ContentType = "text/xml";
			bool menu = Q("type") == "menu";
			string ids = Q("IDS");
			Run(delegate
			{
				int n = 0;
				foreach (string id in ids.Length == 0 ? new string[0] : ids.Split(','))
					n += Data.Exec(menu
						? "INSERT INTO lgwFormMenus (form_id, title, script, disp_order) SELECT @formId, title, script, disp_order FROM lgwFormMenus WHERE menu_id=@id AND form_id=0"
						: "INSERT INTO lgwFormTBars (form_id, title, script, icon, disp_order) SELECT @formId, title, script, icon, disp_order FROM lgwFormTBars WHERE tbar_id=@id AND form_id=0",
						"@formId", Q("oId"), "@id", id);
				Xml("<msg>" + n + " item(s) added.</msg>");
			});
		}

		public void RenderGridViewAutoHeader()
		{
			Run(delegate
			{
				DataRow v = GridView.View(Q("oId"));
				int n = 0;
				foreach (DataColumn c in MissingColumns(Convert.ToString(v["view_sql"]), "SELECT col_name FROM lgwGridHeaders WHERE view_id=@viewId", "@viewId", Q("oId")))
					n += Data.Exec("INSERT INTO lgwGridHeaders (view_id, col_name, caption, disp_order) VALUES (@viewId, @col, @col, @ord)",
						"@viewId", Q("oId"), "@col", c.ColumnName, "@ord", (c.Ordinal + 1) * 10);
				Xml("<msg>" + n + " header(s) added.</msg>");
			});
		}

		// ---- Lookups and search ----

		static DataRow Field()
		{
			return Row("SELECT field_id, col_name, COALESCE(lookup_sql, '') AS lookup_sql FROM lgwFormFields WHERE field_id=@fieldId", "@fieldId", Q("oId"));
		}

		/// <summary>The (code, name) rows of the field's lookup SQL whose name holds q.</summary>
		static DataTable LookupRows(DataRow field, string q)
		{
			DataTable dt = Data.Query(Convert.ToString(field["lookup_sql"]));
			for (int i = dt.Rows.Count - 1; i >= 0; i--)
				if (Convert.ToString(dt.Rows[i][1]).IndexOf(q, StringComparison.OrdinalIgnoreCase) < 0)
					dt.Rows.RemoveAt(i);
			return dt;
		}

		static string PickList(string q)
		{
			DataRow field = Field();
			string target = "f_" + field["col_name"];
			StringBuilder sb = new StringBuilder("<table class='lwGrid' id='lookup'>");
			foreach (DataRow r in LookupRows(field, q).Rows)
				sb.Append("<tr><td><a href='#' onclick=\"" + HttpUtility.HtmlAttributeEncode("opener.document.getElementById('" + Js(target) + "').value='" + Js(r[0]) + "'; window.close(); return false;") +
					"\">" + Enc(r[0]) + "</a></td><td>" + Enc(r[1]) + "</td></tr>");
			return sb + "</table>";
		}

		public void RenderSingleLookupPage()
		{
			Run(delegate
			{
				Resp.Write(Page("Lookup", "<form method='get'><input type='hidden' name='oId' value=\"" + HttpUtility.HtmlAttributeEncode(Q("oId")) +
					"\"><input name='q' value=\"" + HttpUtility.HtmlAttributeEncode(Q("q")) + "\"> <input type='submit' value='Find'></form>" + PickList(Q("q"))));
			});
		}

		public void RenderSingleLookupData()
		{
			Run(delegate
			{
				StringBuilder sb = new StringBuilder("<rows>");
				foreach (DataRow r in LookupRows(Field(), Q("q")).Rows)
					sb.Append("<row code=\"" + Data.ToXml(Convert.ToString(r[0])) + "\">" + Data.ToXml(Convert.ToString(r[1])) + "</row>");
				Xml(sb + "</rows>");
			});
		}

		public void RenderGetLookupName()
		{
			Run(delegate
			{
				string name = "";
				foreach (DataRow r in LookupRows(Field(), "").Rows)
					if (Convert.ToString(r[0]) == Q("code"))
						name = Convert.ToString(r[1]);
				Resp.ContentType = "text/plain";
				Resp.Write(name);
			});
		}

		public void RenderSingleValuePickerForm()
		{
			Run(delegate { Resp.Write(PickList("")); });
		}

		public void RenderSearchPage(Select searchIn, ref string searchId)
		{
			string id = Q("searchIn");
			Run(delegate
			{
				foreach (DataRow r in Data.Query("SELECT search_id, title FROM lgwSearches ORDER BY disp_order").Rows)
				{
					searchIn.Options.Add(new[] { Convert.ToString(r[0]), Convert.ToString(r[1]) });
					if (id.Length == 0)
						id = Convert.ToString(r[0]);
				}
				searchIn.Selected = id;
			});
			searchId = id;
		}

		static DataTable SearchParams(string searchId)
		{
			return Data.Query("SELECT p.param_name, p.caption FROM lgwSearches s JOIN lgwGridParams p ON p.view_id=s.view_id WHERE s.search_id=@searchId ORDER BY p.disp_order", "@searchId", searchId);
		}

		public void RenderSearchFormFields()
		{
			Run(delegate
			{
				StringBuilder sb = new StringBuilder("<form method='get' action='results.aspx' target='results'><input type='hidden' name='oId' value=\"" + HttpUtility.HtmlAttributeEncode(Q("oId")) + "\"><table>");
				foreach (DataRow r in SearchParams(Q("oId")).Rows)
					sb.Append("<tr><td>" + Enc(r[1]) + ":</td><td><input name=\"" + HttpUtility.HtmlAttributeEncode(Convert.ToString(r[0])) + "\"></td></tr>");
				Resp.Write(Page("Search", sb + "</table><input type='submit' value='Search'></form>"));
			});
		}

		public void RenderSearchResultPage(Menu menuBar, GridCtl grid, HtmlTableRow trMsg, HtmlTableRow trGrid, ref string script, ref string searchId, ref string initMsg)
		{
			string id = Q("oId");
			searchId = id;
			initMsg = "Enter the search criteria and press Search.";
			trGrid.Visible = false;
			Run(delegate
			{
				string viewId = Convert.ToString(Row("SELECT view_id FROM lgwSearches WHERE search_id=@searchId", "@searchId", id)[0]);
				bool any = false;
				foreach (DataRow r in SearchParams(id).Rows)
				{
					string v = Q(Convert.ToString(r[0]));
					any |= v.Length > 0;
					grid.AddParams(Convert.ToString(r[0]), v);
				}
				if (!any)
					return;
				grid.ViewID = Convert.ToInt32(viewId);
				menuBar.AddRightButton(null, "Export to an Excel file", "exportToExcel('toolGrid', '" + viewId + "')", "/lgwres/imgs/ico/excel.ico");
				menuBar.MenuType = LogicwebEnums.MenuType.Grid;
				trMsg.Visible = false;
				trGrid.Visible = true;
			});
		}

		// ---- The form designer ----

		public string RenderBaseForm(Menu mainMenu, Menu toolbar, AppNavBar navBar, TabCtl tabCtl, ref string status)
		{
			string recId = "", st = status;
			Run(delegate
			{
				string id = Q("ID").Length > 0 ? Q("ID") : Q("logicWebSubmitId");
				bool locked = id.Length > 0 && FormLocked(id);
				using (SqlConnection conn = new SqlConnection(Data.GetDatabaseConnectionString(1)))
				{
					conn.Open();
					recId = new Form(1, "toolGrid", conn, locked).RenderForm(navBar, mainMenu, toolbar, tabCtl);
				}
				st = Status(locked, recId);
			});
			status = st;
			return recId;
		}

		public string RenderBaseFormControl(Menu mainMenu, Menu toolbar, TabCtl tabCtl, ref string status)
		{
			string id = EditChild(7, mainMenu, toolbar, tabCtl, ref status);
			string type = "text";
			if (id.Length > 0)
				Run(delegate { type = Convert.ToString(Data.Scalar("SELECT ctl_type FROM lgwFormFields WHERE field_id=@fieldId", "@fieldId", id)); });
			return type + ":" + id;
		}

		public string RenderBaseFormSection(Menu mainMenu, Menu toolbar, TabCtl tabCtl, ref string status)
		{
			return EditChild(5, mainMenu, toolbar, tabCtl, ref status);
		}

		public string RenderBaseFormTab(Menu mainMenu, Menu toolbar, TabCtl tabCtl, ref string status)
		{
			return EditChild(6, mainMenu, toolbar, tabCtl, ref status);
		}

		public void RenderSystemMenu(Menu mainMenu, Menu toolbar, TabCtl tabCtl, ref string status)
		{
			EditChild(8, mainMenu, toolbar, tabCtl, ref status);
		}

		public string RenderBaseFormToolbar(Menu mainMenu, Menu toolbar, TabCtl tabCtl, ref string status)
		{
			return EditChild(9, mainMenu, toolbar, tabCtl, ref status);
		}

		public string RenderBaseFormNavBar(Menu mainMenu, Menu toolbar, TabCtl tabCtl, ref string status)
		{
			return EditChild(10, mainMenu, toolbar, tabCtl, ref status);
		}

		public void RenderModifier(Menu mainMenu, Menu toolbar, TabCtl tabCtl, ref string status)
		{
			EditChild(11, mainMenu, toolbar, tabCtl, ref status);
		}

		public void RenderBaseFormAutoFields()
		{
			Run(delegate
			{
				string formId = Q("oId");
				DataRow f = Row("SELECT COALESCE(view_sql, '') FROM lgwForms WHERE form_id=@formId", "@formId", formId);
				int n = 0, order = Convert.ToInt32(Data.Scalar("SELECT COALESCE(MAX(disp_order), 0) FROM lgwFormFields WHERE form_id=@formId", "@formId", formId));
				foreach (DataColumn c in MissingColumns(Convert.ToString(f[0]), "SELECT col_name FROM lgwFormFields WHERE form_id=@formId UNION SELECT key_col FROM lgwForms WHERE form_id=@formId", "@formId", formId))
				{
					order += 10;
					n += Data.Exec("INSERT INTO lgwFormFields (form_id, col_name, caption, ctl_type, disp_order) VALUES (@formId, @col, @col, 'text', @ord)",
						"@formId", formId, "@col", c.ColumnName, "@ord", order);
				}
				Xml("<msg>" + n + " field(s) added.</msg>");
			});
		}

		public void SortFormFields()
		{
			Resp.ContentType = "text/xml";
			Run(delegate
			{
				DataTable dt = Data.Query("SELECT field_id FROM lgwFormFields WHERE form_id=@formId ORDER BY disp_order, field_id", "@formId", Q("oId"));
				for (int i = 0; i < dt.Rows.Count; i++)
					Data.Exec("UPDATE lgwFormFields SET disp_order=@ord WHERE field_id=@fieldId", "@ord", (i + 1) * 10, "@fieldId", Convert.ToString(dt.Rows[i][0]));
				Xml("<msg>" + dt.Rows.Count + " field(s) sorted.</msg>");
			});
		}

		public void RenderBaseFormHints(TextBox txtView, TextBox txtSave, TextBox txtScript)
		{
			Run(delegate
			{
				DataRow f = Row("SELECT view_sql, save_sql, script FROM lgwForms WHERE form_id=@formId", "@formId", Q("oId"));
				txtView.Text = Convert.ToString(f[0]);
				txtSave.Text = Convert.ToString(f[1]);
				txtScript.Text = Convert.ToString(f[2]);
			});
		}

		public void RenderGridViewHints(TextBox txtSQL, TextBox txtProc, TextBox txtScript)
		{
			Run(delegate
			{
				DataRow v = GridView.View(Q("oId"));
				txtSQL.Text = Convert.ToString(v["view_sql"]);
				txtProc.Text = Convert.ToString(v["proc_name"]);
				txtScript.Text = Convert.ToString(v["script"]);
			});
		}

		public void RenderLookupSQL(TextBox txtSQL)
		{
			Run(delegate { txtSQL.Text = Convert.ToString(Field()["lookup_sql"]); });
		}

		public void RenderLoadImages(string vDir)
		{
			Run(delegate
			{
				string dir = null;
				vDir = vDir ?? "";
				if (vDir.StartsWith("/lgwres/"))
					dir = Path.Combine(HttpRuntime.AppDomainAppPath, "..", "stubs", "lgwres", vDir.Substring(8));
				else if (vDir.Length > 0)
					try { dir = HttpContext.Current.Server.MapPath(vDir); } catch (Exception) { }
				if (dir == null || vDir.Contains("..") || !Directory.Exists(dir))
				{
					Resp.Write(Page("Images", "<p>The folder " + Enc(vDir) + " does not exist.</p>"));
					return;
				}
				StringBuilder sb = new StringBuilder();
				foreach (string file in Directory.GetFiles(dir))
					if (Regex.IsMatch(file, @"\.(gif|jpg|jpeg|png|ico|bmp)$", RegexOptions.IgnoreCase))
					{
						string url = vDir.TrimEnd('/') + "/" + Path.GetFileName(file);
						sb.Append("<div class='lwImage'><img src=\"" + HttpUtility.HtmlAttributeEncode(url) + "\"> " + Enc(Path.GetFileName(file)) + "</div>");
					}
				Resp.Write(Page("Images in " + vDir, sb.ToString()));
			});
		}

		public void RenderBackupDatabases(ref string content)
		{
			StringBuilder sb = new StringBuilder("<table class='lwGrid' id='databases'><tr><th>Id</th><th>Database</th><th>Connection</th><th></th></tr>");
			Run(delegate
			{
				foreach (DataRow r in Data.Query("SELECT db_id, db_name, conn_str FROM lgwDatabases ORDER BY db_id").Rows)
					sb.Append("<tr><td>" + r[0] + "</td><td>" + Enc(r[1]) + "</td><td>" + Enc(Regex.Replace(Convert.ToString(r[2]), @"(?i)(password|pwd)\s*=[^;]*", "$1=*****")) +
						"</td><td><a href='getDevData.aspx?db=" + r[0] + "'>Development data</a></td></tr>");
			});
			content = sb + "</table>";
		}

		static readonly string[] MetadataTables = { "lgwForms", "lgwFormSections", "lgwFormTabs", "lgwFormFields", "lgwFormMenus", "lgwFormTBars",
			"lgwFormNavBars", "lgwFormLocks", "lgwGridViews", "lgwGridHeaders", "lgwGridParams", "lgwSearches" };

		public void RenderBackupData()
		{
			Run(delegate
			{
				int db = Convert.ToInt32(Q("db"));
				string connStr = Data.GetDatabaseConnectionString(db);
				if (connStr.Length == 0)
					throw new ApplicationException("Database " + db + " is not configured.");
				StringBuilder sb = new StringBuilder("<devdata db=\"" + db + "\">");
				using (SqlConnection conn = new SqlConnection(connStr))
				{
					conn.Open();
					foreach (string t in MetadataTables)
						sb.Append("<table name=\"" + t + "\">" + RowsXml(Data.Query(conn, "SELECT * FROM " + t)) + "</table>");
				}
				Resp.AddHeader("Content-Disposition", "attachment; filename=devdata" + db + ".xml");
				Xml(sb + "</devdata>");
			});
		}
	}
}
