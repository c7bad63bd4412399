// Part of the plain stand-in for the Logicweb framework (see README): the record editor.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using System.Web.UI;
using Logicweb.WebCtls;

namespace Logicweb
{
	public class Form
	{
		readonly int formId;
		readonly string gridName;
		readonly SqlConnection conn;
		readonly bool editLock;
		internal DataRow FormRow;
		internal DataRow Record;

		public Form(int formId, string gridName, SqlConnection conn, bool editLock)
		{
			this.formId = formId;
			this.gridName = gridName;
			this.conn = conn;
			this.editLock = editLock;
		}

		/// <summary>Handles a posted save, check out or check in, then shows the record's fields. Returns the record id, "" for a new record.</summary>
		public string RenderForm(AppNavBar navBar, Menu mainMenu, Menu toolbar, TabCtl tabCtl)
		{
			HttpRequest req = HttpContext.Current.Request;
			DataTable ft = Data.Query(conn, "SELECT form_id, title, table_name, key_col, parent_col FROM lgwForms WHERE form_id=@formId", "@formId", formId.ToString());
			if (ft.Rows.Count == 0)
				throw new ApplicationException("Form " + formId + " does not exist.");
			FormRow = ft.Rows[0];
			string table = Convert.ToString(FormRow["table_name"]), key = Convert.ToString(FormRow["key_col"]);
			string recId = req.QueryString["ID"];
			if (string.IsNullOrEmpty(recId))
				recId = req.Form["logicWebSubmitId"] ?? "";
			DataTable fields = Data.Query(conn, "SELECT f.field_id, f.col_name, f.caption, f.ctl_type, f.lookup_sql, COALESCE(s.title, '') AS sect FROM lgwFormFields f LEFT JOIN lgwFormSections s ON s.sect_id=f.sect_id WHERE f.form_id=@formId ORDER BY s.disp_order, f.disp_order", "@formId", formId.ToString());

			string action = req.HttpMethod == "POST" ? req.Form["logicWebAction"] : null;
			string script = "";
			if (action == "save" && !editLock)
			{
				recId = Save(table, key, Convert.ToString(FormRow["parent_col"]), recId, fields);
				script = "<script>lwRefreshOpener('" + gridName + "');</script>";
			}
			Record = null;
			if (recId.Length > 0)
			{
				DataTable rt = Data.Query(conn, "SELECT * FROM " + table + " WHERE " + key + "=@recId", "@recId", recId);
				if (rt.Rows.Count > 0)
					Record = rt.Rows[0];
			}
			bool hasCheckout = Record != null && Record.Table.Columns.Contains("checkout_by");
			if ((action == "checkout" || action == "checkin") && hasCheckout)
			{
				if (action == "checkout")
					Data.Command(conn, "UPDATE " + table + " SET checkout_by=@userId WHERE " + key + "=@recId AND checkout_by IS NULL", new object[] { "@userId", Data.UserId(), "@recId", recId }).ExecuteNonQuery();
				else
					Data.Command(conn, "UPDATE " + table + " SET checkout_by=NULL WHERE " + key + "=@recId AND checkout_by=@userId", new object[] { "@userId", Data.UserId(), "@recId", recId }).ExecuteNonQuery();
				string query = "";
				foreach (string k in req.QueryString.AllKeys)
					if (k != null && k != "ID")
						query += k + "=" + HttpUtility.UrlEncode(req.QueryString[k]) + "&";
				HttpContext.Current.Response.Redirect(req.Path + "?" + query + "ID=" + HttpUtility.UrlEncode(recId), false);
				HttpContext.Current.ApplicationInstance.CompleteRequest();
				return recId;
			}

			if (mainMenu != null)
			{
				if (!editLock)
					mainMenu.AddRightButton("Save", "Save this record", "lwSubmit('save');", "/lgwres/imgs/ico/save.gif");
				string holder = hasCheckout ? Convert.ToString(Record["checkout_by"]) : "";
				if (hasCheckout && editLock && holder.Length == 0)
					mainMenu.AddRightButton("Check Out", "Check out this record to edit it", "lwSubmit('checkout');", "/lgwres/imgs/ico/checkout.gif");
				if (hasCheckout && holder.Length > 0 && holder == Data.UserId())
					mainMenu.AddRightButton("Check In", "Check in this record", "lwSubmit('checkin');", "/lgwres/imgs/ico/checkin.gif");
			}
			if (navBar != null)
				foreach (DataRow r in Data.Query(conn, "SELECT title, url FROM lgwFormNavBars WHERE form_id=@formId ORDER BY disp_order", "@formId", formId.ToString()).Rows)
					navBar.AddLink(Convert.ToString(r[0]), Convert.ToString(r[1]).Replace("{ID}", HttpUtility.UrlEncode(recId)), "_self");
			if (tabCtl != null)
				RenderFields(tabCtl, fields, recId, script);
			return Record == null ? "" : recId;
		}

		string Save(string table, string key, string parentCol, string recId, DataTable fields)
		{
			HttpRequest req = HttpContext.Current.Request;
			List<string> cols = new List<string>();
			List<object> args = new List<object>();
			foreach (DataRow f in fields.Rows)
			{
				string col = Convert.ToString(f["col_name"]);
				if (req.Form["f_" + col] == null)
					continue;
				cols.Add(col);
				args.Add("@p" + args.Count / 2);
				string v = req.Form["f_" + col];
				args.Add(v.Length == 0 ? (object)DBNull.Value : v);
			}
			StringBuilder sql = new StringBuilder();
			if (recId.Length > 0)
			{
				if (cols.Count == 0)
					return recId;
				sql.Append("UPDATE " + table + " SET ");
				for (int i = 0; i < cols.Count; i++)
					sql.Append((i > 0 ? ", " : "") + cols[i] + "=@p" + i);
				sql.Append(" WHERE " + key + "=@recId");
				args.Add("@recId");
				args.Add(recId);
				Data.Command(conn, sql.ToString(), args.ToArray()).ExecuteNonQuery();
				return recId;
			}
			string pid = req.QueryString["PID"];
			if (parentCol.Length > 0 && !string.IsNullOrEmpty(pid) && !cols.Contains(parentCol))
			{
				cols.Add(parentCol);
				args.Add("@p" + args.Count / 2);
				args.Add(pid);
			}
			sql.Append("INSERT INTO " + table + " (" + string.Join(", ", cols) + ") VALUES (");
			for (int i = 0; i < cols.Count; i++)
				sql.Append((i > 0 ? ", " : "") + "@p" + i);
			sql.Append("); SELECT SCOPE_IDENTITY()");
			return Convert.ToString(Data.Command(conn, sql.ToString(), args.ToArray()).ExecuteScalar());
		}

		void RenderFields(TabCtl tabCtl, DataTable fields, string recId, string script)
		{
			Dictionary<string, AppTab> tabs = new Dictionary<string, AppTab>();
			AppTab first = new AppTab();
			first.Title = Convert.ToString(FormRow["title"]);
			first.TabID = 1;
			first.AddControl(new LiteralControl(script + "<input type='hidden' id='logicWebSubmitId' name='logicWebSubmitId' value=\"" +
				HttpUtility.HtmlAttributeEncode(Record == null ? "" : recId) + "\"><input type='hidden' id='logicWebAction' name='logicWebAction' value=''>"), "", false, false);
			List<AppTab> order = new List<AppTab>();
			order.Add(first);
			foreach (DataRow f in fields.Rows)
			{
				string sect = Convert.ToString(f["sect"]);
				AppTab tab = first;
				if (sect.Length > 0 && !tabs.TryGetValue(sect, out tab))
				{
					tab = new AppTab();
					tab.Title = sect;
					tab.TabID = order.Count + 1;
					tabs[sect] = tab;
					order.Add(tab);
				}
				string col = Convert.ToString(f["col_name"]);
				string val = Record != null && Record.Table.Columns.Contains(col) ? Convert.ToString(Record[col]) : "";
				tab.AddControl(new LiteralControl("<div class='lwField'>" + Input(Convert.ToString(f["field_id"]), col, Convert.ToString(f["ctl_type"]), Convert.ToString(f["lookup_sql"]), val) + "</div>"),
					Convert.ToString(f["caption"]), true, false);
			}
			foreach (AppTab t in order)
				tabCtl.AddAppTab(t);
		}

		string Input(string fieldId, string col, string type, string lookupSql, string val)
		{
			string name = "f_" + col, ro = editLock ? " readonly disabled" : "";
			string v = HttpUtility.HtmlAttributeEncode(val);
			if (type == "textarea")
				return "<textarea name='" + name + "' id='" + name + "' rows='5' cols='60'" + ro + ">" + HttpUtility.HtmlEncode(val) + "</textarea>";
			if (type == "select" && lookupSql.Length > 0)
			{
				StringBuilder sb = new StringBuilder("<select name='" + name + "' id='" + name + "'" + ro + "><option value=''></option>");
				foreach (DataRow r in Data.Query(conn, lookupSql).Rows)
					sb.Append("<option value=\"" + HttpUtility.HtmlAttributeEncode(Convert.ToString(r[0])) + "\"" + (Convert.ToString(r[0]) == val ? " selected" : "") + ">" + HttpUtility.HtmlEncode(Convert.ToString(r[1])) + "</option>");
				return sb + "</select>";
			}
			string input = "<input type='text' name='" + name + "' id='" + name + "' value=\"" + v + "\"" + ro + ">";
			if (type == "lookup")
				input += " <button type='button' onclick=\"lwOpen('/symelin/common/controls/lookup/luSingle.aspx?oId=" + fieldId + "');\"" + ro + ">...</button>";
			return input;
		}
	}
}
