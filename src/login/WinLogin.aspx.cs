using System;
using System.Data.SqlClient;

namespace symelin.common.login
{
	public class WinLogin : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			// LOGON_USER is empty unless the server authenticated the request; a null value goes
			// to the function as DBNull.
			string lgw_user = Request.ServerVariables["LOGON_USER"];
			SqlConnection oConn;
			oConn= new SqlConnection(Logicweb.Data.GetDatabaseConnectionString(1));
			int iUserId=0;
			try
			{
				oConn.Open();

				SqlCommand oCmd = new SqlCommand("SELECT [dbo].[lwfnWinLoginUserId](@logonUser)", oConn);
				oCmd.Parameters.Add(new SqlParameter("@logonUser", lgw_user == null ? (object)DBNull.Value : lgw_user));
				iUserId = Convert.ToInt32(oCmd.ExecuteScalar());
			}
			catch(System.Exception exc)
			{
				// Any failure, including a NULL result that can't convert, leaves iUserId at 0, so
				// the user goes to form login below.
				Logicweb.Data.ErrorHandler(Logicweb.Data.ErrorCode.System, exc.Message);
			}
			finally
			{
				oConn.Close();
			}
			
			// Only a positive id signs in. Otherwise the session is marked form-only, so home.aspx
			// skips its Windows check and doesn't send the user back here.
			if(iUserId > 0)
			{
				System.Web.Security.FormsAuthentication.SetAuthCookie(iUserId.ToString(),false);
				Server.Transfer("chkBrowser.aspx");
			}
			else
			{
				Session["FormLoginOnly"] = "Y";
				Response.Redirect("home.aspx");
			}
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
