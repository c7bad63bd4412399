/*
 * Writes unexpired announcements from lgwNews as table rows, newest first. Each row shows an
 * HTML-encoded title and a body with its line breaks turned into <br>, plus an optional link. If
 * no row is written, including when the query fails before any row, a single placeholder row is
 * written. Page_Load does nothing; all output comes from RenderAnnoucements.
 */
using System;
using System.Data.SqlClient;

namespace symelin.common.login
{
	public class news : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		public void RenderAnnoucements()
		{
			long lCount=0;
			SqlConnection oConn;
			oConn= new SqlConnection(Logicweb.Data.GetDatabaseConnectionString(1));
			try
			{
				oConn.Open();

				string strSQL = "select title,news,http from lgwNews where expDate is null or expDate>getdate() order by modified_on desc";
				SqlCommand oCmd = new SqlCommand(strSQL, oConn);

				SqlDataReader oReader = oCmd.ExecuteReader();
				while(oReader.Read()) 
				{
					lCount++;
					// Newlines are replaced after encoding, so the inserted <br> tags are not
					// escaped.
					Response.Write("<tr><td><img src='/lgwres/imgs/ico/news.gif'></td><td><div class='header'>" + System.Web.HttpUtility.HtmlEncode(Convert.ToString(oReader[0])) + "</div><div class='body'>" + System.Web.HttpUtility.HtmlEncode(Convert.ToString(oReader[1])).Replace("\n","<br>") + "</div>");

					string strLink = Convert.ToString(oReader[2]);
					// The href keeps links that start with http:, https:, mailto: or /, or that
					// contain no colon at all, such as "docs/a.aspx". Any other scheme, such as
					// "ftp:x", becomes "#", while the link text still shows the original.
					if(strLink.Length > 0)
						Response.Write("<b>More Information: </b><a target='_blank' style='font-weight:normal;' href=\"" + System.Web.HttpUtility.HtmlEncode(System.Text.RegularExpressions.Regex.IsMatch(strLink, "^(https?:|mailto:|/|[^:]*$)", System.Text.RegularExpressions.RegexOptions.IgnoreCase) ? strLink : "#") + "\">" + System.Web.HttpUtility.HtmlEncode(strLink) + "</a>");

					Response.Write("<br><br></td></tr>");
				}

				oReader.Close();
			}
			catch(System.Exception exc)
			{
				Logicweb.Data.ErrorHandler(Logicweb.Data.ErrorCode.System,exc.Message);				
			}
			finally
			{
				oConn.Close();
			}

			// lCount counts written rows, so it stays 0 both for an empty result and for a failure
			// before the first row.
			if(lCount == 0)
				Response.Write("<tr><td colspan='2'><div class='header'>Announcements:</div><div class='body'>There are currently no announcements available.</div></td></tr>");
		}


		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
