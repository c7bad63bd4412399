// Part of the plain stand-in for the Logicweb framework (see README): data access and error helpers.
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace Logicweb
{
	public class Data
	{
		public enum ErrorCode { SQL, AppExp, System, Security, Application }

		/// <summary>The connection string that Global stored as "n_dbstr".</summary>
		public static string GetDatabaseConnectionString(int n)
		{
			return Convert.ToString(HttpContext.Current.Application[n + "_dbstr"]);
		}

		/// <summary>The signed-in user's id, as home.aspx put it in the cookie; "" when none.</summary>
		public static string UserId()
		{
			HttpContext ctx = HttpContext.Current;
			if (ctx == null || ctx.User == null || !ctx.User.Identity.IsAuthenticated)
				return "";
			return ctx.User.Identity.Name;
		}

		public static string ToXml(string s)
		{
			return s == null ? "" : System.Security.SecurityElement.Escape(s);
		}

		/// <summary>
		/// Logs the message. Inside a page request it sends the browser to help/Error.aspx; a page
		/// that answers XML gets the message back as an exception instead.
		/// </summary>
		public static void ErrorHandler(ErrorCode code, string msg)
		{
			Console.Error.WriteLine("Logicweb " + code + ": " + msg);
			HttpContext ctx = HttpContext.Current;
			if (ctx == null || !(ctx.Handler is System.Web.UI.Page))
				return;
			if (ctx.Response.ContentType == "text/xml")
				throw new ApplicationException(msg);
			string n = code == ErrorCode.Security ? "3" : "4";
			ctx.Response.Redirect("/symelin/common/help/Error.aspx?code=" + n + "&err=" + HttpUtility.UrlEncode(msg), true);
		}

		// Helpers the stand-in's own classes use for their one read or write.
		internal static DataTable Query(string sql, params object[] nameValues)
		{
			using (SqlConnection conn = new SqlConnection(GetDatabaseConnectionString(1)))
			{
				conn.Open();
				return Query(conn, sql, nameValues);
			}
		}

		internal static DataTable Query(SqlConnection conn, string sql, params object[] nameValues)
		{
			DataTable dt = new DataTable();
			new SqlDataAdapter(Command(conn, sql, nameValues)).Fill(dt);
			return dt;
		}

		internal static object Scalar(string sql, params object[] nameValues)
		{
			using (SqlConnection conn = new SqlConnection(GetDatabaseConnectionString(1)))
			{
				conn.Open();
				return Command(conn, sql, nameValues).ExecuteScalar();
			}
		}

		internal static int Exec(string sql, params object[] nameValues)
		{
			using (SqlConnection conn = new SqlConnection(GetDatabaseConnectionString(1)))
			{
				conn.Open();
				return Command(conn, sql, nameValues).ExecuteNonQuery();
			}
		}

		internal static SqlCommand Command(SqlConnection conn, string sql, object[] nameValues)
		{
			SqlCommand cmd = new SqlCommand(sql, conn);
			for (int i = 0; i + 1 < nameValues.Length; i += 2)
				cmd.Parameters.AddWithValue((string)nameValues[i], nameValues[i + 1] ?? DBNull.Value);
			return cmd;
		}
	}

	public class Security
	{
		/// <summary>True when the signed-in user holds the permission code.</summary>
		public bool HasPermission(string code)
		{
			string user = Data.UserId();
			if (user.Length == 0)
				return false;
			return Convert.ToInt32(Data.Scalar("SELECT COUNT(*) FROM lgwUserPermissions WHERE user_id=@userId AND perm_code=@code",
				"@userId", user, "@code", code)) > 0;
		}
	}

	public class LogicwebEnums
	{
		public class MenuType
		{
			public const int Grid = 4;
		}
	}
}
