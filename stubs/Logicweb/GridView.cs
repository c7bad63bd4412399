// Part of the plain stand-in for the Logicweb framework (see README): reads a grid view and its rows.
using System;
using System.Collections.Generic;
using System.Data;

namespace Logicweb
{
	internal static class GridView
	{
		internal static DataRow View(object viewId)
		{
			DataTable dt = Data.Query("SELECT view_id, title, descr, view_sql, proc_name, script, table_name, key_col, form_id, COALESCE(open_url, '') AS open_url FROM lgwGridViews WHERE view_id=@viewId", "@viewId", Convert.ToString(viewId));
			if (dt.Rows.Count == 0)
				throw new ApplicationException("Grid view " + viewId + " does not exist.");
			return dt.Rows[0];
		}

		/// <summary>Runs the view's SQL with the given parameters (each as @name).</summary>
		internal static DataTable Rows(object viewId, IEnumerable<KeyValuePair<string, string>> parms)
		{
			return Rows(View(viewId), parms);
		}

		/// <summary>Runs the SQL of a view already read with View.</summary>
		internal static DataTable Rows(DataRow view, IEnumerable<KeyValuePair<string, string>> parms)
		{
			string sql = Convert.ToString(view["view_sql"]);
			List<object> args = new List<object>();
			foreach (KeyValuePair<string, string> p in parms)
				if (sql.IndexOf("@" + p.Key, StringComparison.OrdinalIgnoreCase) >= 0)
				{
					args.Add("@" + p.Key);
					args.Add(p.Value);
				}
			return Data.Query(sql, args.ToArray());
		}

		/// <summary>The header caption of each column, or the column's name where it has none.</summary>
		internal static List<string> Captions(object viewId, DataTable dt)
		{
			DataTable h = Data.Query("SELECT col_name, caption FROM lgwGridHeaders WHERE view_id=@viewId", "@viewId", Convert.ToString(viewId));
			List<string> caps = new List<string>();
			foreach (DataColumn c in dt.Columns)
			{
				string cap = c.ColumnName;
				foreach (DataRow r in h.Rows)
					if (string.Equals(Convert.ToString(r[0]), c.ColumnName, StringComparison.OrdinalIgnoreCase))
						cap = Convert.ToString(r[1]);
				caps.Add(cap);
			}
			return caps;
		}
	}
}
