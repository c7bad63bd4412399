// Part of the plain stand-in for the Logicweb framework (see README): the web controls the pages use.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Logicweb.WebCtls
{
	/// <summary>A bar of buttons; each button's onclick is the script it was given.</summary>
	public class Menu : Control
	{
		public int MenuType;
		internal readonly List<string[]> Items = new List<string[]>();

		public void AddGridMainMenu(string title)
		{
			Items.Add(new[] { "main", title, null, null, null });
		}

		public void AddSubMenuItem(string text, string tooltip, string script, string icon)
		{
			Items.Add(new[] { "sub", text, tooltip, script, icon });
		}

		public void AddRightButton(string text, string tooltip, string script, string icon)
		{
			Items.Add(new[] { "right", text, tooltip, script, icon });
		}

		protected override void Render(HtmlTextWriter w)
		{
			w.Write("<div class='lwMenu' id='" + ClientID + "' data-type='" + MenuType + "'>");
			foreach (string[] it in Items)
			{
				if (it[0] == "main")
				{
					w.Write("<b class='lwMainMenu'>" + HttpUtility.HtmlEncode(it[1]) + ":</b> ");
					continue;
				}
				w.Write("<button type='button' class='lw" + it[0] + "' title=\"" + HttpUtility.HtmlAttributeEncode(it[2]) +
					"\" onclick=\"" + HttpUtility.HtmlAttributeEncode(it[3]) + "\">");
				if (it[4] != null)
					w.Write("<img src='" + it[4] + "' alt=''>");
				w.Write(HttpUtility.HtmlEncode(it[1] ?? "") + "</button> ");
			}
			w.Write("</div>");
		}
	}

	public class AppTab
	{
		public string Title;
		public int TabID;
		internal readonly List<Control> Parts = new List<Control>();

		public void AddMenu(Menu menu)
		{
			Parts.Add(menu);
		}

		public void AddControl(Control ctl, string caption, bool newLine, bool fullWidth)
		{
			if (!string.IsNullOrEmpty(caption))
				Parts.Add(new LiteralControl("<label>" + HttpUtility.HtmlEncode(caption) + "</label>"));
			Parts.Add(ctl);
		}
	}

	/// <summary>Shows each tab's title, menus and controls.</summary>
	public class TabCtl : Control
	{
		public bool InAppForm = true;
		readonly List<AppTab> tabs = new List<AppTab>();

		public void AddAppTab(AppTab tab)
		{
			tabs.Add(tab);
			foreach (Control c in tab.Parts)
				Controls.Add(c);
		}

		protected override void Render(HtmlTextWriter w)
		{
			foreach (AppTab tab in tabs)
			{
				w.Write("<div class='lwTab' id='tab" + tab.TabID + "'><h3 class='lwTabTitle'>" + HttpUtility.HtmlEncode(tab.Title) + "</h3>");
				foreach (Control c in tab.Parts)
					c.RenderControl(w);
				w.Write("</div>");
			}
		}
	}

	/// <summary>A view's rows as a table, a check box for each row key; a link on the key opens the row where the view says.</summary>
	public class GridCtl : Control
	{
		public int ViewID;
		internal readonly List<KeyValuePair<string, string>> Params = new List<KeyValuePair<string, string>>();

		public void AddParams(string name, string value)
		{
			Params.Add(new KeyValuePair<string, string>(name, value));
		}

		protected override void Render(HtmlTextWriter w)
		{
			StringBuilder qs = new StringBuilder();
			foreach (KeyValuePair<string, string> p in Params)
				qs.Append("&" + HttpUtility.UrlEncode(p.Key) + "=" + HttpUtility.UrlEncode(p.Value));
			w.Write("<table class='lwGrid' border='1' id='" + ID + "' data-view='" + ViewID + "' data-params=\"" + HttpUtility.HtmlAttributeEncode(qs.ToString()) + "\">");
			DataRow view = GridView.View(ViewID);
			DataTable dt = GridView.Rows(view, Params);
			// Where a row opens: the view's URL, with {ID} the row key and {name} each grid parameter.
			string open = Convert.ToString(view["open_url"]);
			foreach (KeyValuePair<string, string> p in Params)
				open = open.Replace("{" + p.Key + "}", HttpUtility.UrlEncode(p.Value));
			w.Write("<tr><th></th>");
			foreach (string caption in GridView.Captions(ViewID, dt))
				w.Write("<th>" + HttpUtility.HtmlEncode(caption) + "</th>");
			w.Write("</tr>");
			foreach (DataRow r in dt.Rows)
			{
				string key = Convert.ToString(r[0]);
				w.Write("<tr><td><input type='checkbox' name='" + ID + "_sel' value=\"" + HttpUtility.HtmlAttributeEncode(key) + "\"></td>");
				for (int i = 0; i < dt.Columns.Count; i++)
					if (i == 0 && open.Length > 0)
						w.Write("<td><a href=\"" + HttpUtility.HtmlAttributeEncode(open.Replace("{ID}", HttpUtility.UrlEncode(key))) +
							"\" target='_blank' onclick='lwOpen(this.href); return false;'>" + HttpUtility.HtmlEncode(key) + "</a></td>");
					else
						w.Write("<td>" + HttpUtility.HtmlEncode(Convert.ToString(r[i])) + "</td>");
				w.Write("</tr>");
			}
			w.Write("</table>");
		}
	}

	/// <summary>A column of links.</summary>
	public class AppNavBar : Control
	{
		internal readonly List<string[]> Links = new List<string[]>();

		internal void AddLink(string text, string url, string target)
		{
			Links.Add(new[] { text, url, target });
		}

		protected override void Render(HtmlTextWriter w)
		{
			w.Write("<div class='lwNavBar' id='" + ClientID + "'>");
			foreach (string[] l in Links)
				w.Write("<div><a href=\"" + HttpUtility.HtmlAttributeEncode(l[1]) + "\" target='" + l[2] + "'>" + HttpUtility.HtmlEncode(l[0]) + "</a></div>");
			w.Write("</div>");
		}
	}

	/// <summary>A drop-down.</summary>
	public class Select : Control
	{
		internal readonly List<string[]> Options = new List<string[]>();
		internal string Selected = "";

		protected override void Render(HtmlTextWriter w)
		{
			w.Write("<select id='" + ClientID + "' name='" + UniqueID + "'>");
			foreach (string[] o in Options)
				w.Write("<option value=\"" + HttpUtility.HtmlAttributeEncode(o[0]) + "\"" + (o[0] == Selected ? " selected" : "") + ">" + HttpUtility.HtmlEncode(o[1]) + "</option>");
			w.Write("</select>");
		}
	}
}
