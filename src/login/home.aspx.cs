/*
 * Runs the form and Windows login page for each request. Page_Load first decides whether Windows
 * login is off, either by the session flag "FormLoginOnly" or by a posted "form" value in the
 * winLogin field. If it is on and the database reports the caller's host as internal, the caller
 * is sent to WinLogin.aspx. Otherwise the posted username and password are counted against a
 * session retry limit and passed to doLogin, which calls CheckLogin. CheckLogin sets strUserId,
 * errMsg and strFailCode, and Page_Load reads them after the connection closes to choose the
 * transfer target.
 */
using System;
using System.Data.SqlClient;

namespace symelin.common.login
{
	public class home : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label errMsg;
		protected System.Web.UI.WebControls.TextBox username;
		protected System.Web.UI.WebControls.TextBox password;
		protected System.Web.UI.HtmlControls.HtmlInputHidden retryCount;
		protected System.Web.UI.HtmlControls.HtmlInputHidden winLogin;
		private string strUserId="";
		private string strUser=null;
		private string strPass=null;
		/// <summary>
		/// Stays "N/A" on success; "P" means wrong password, "U" unknown login, "E" an exception.
		/// Passed on to chkBrowser.aspx.
		/// </summary>
		protected string strFailCode="N/A";
		private bool bLoginSuccessed=false;
		private bool bToWinLoginPage=false;
		protected System.Web.UI.WebControls.Panel loginZone;

		private void Page_Load(object sender, System.EventArgs e)
		{
			bool bDisableWinLogin = false;

			if(Session["FormLoginOnly"] != null && Convert.ToString(Session["FormLoginOnly"]) == "Y")
			{
				bDisableWinLogin = true;
			}
			else if(winLogin.Value != null && winLogin.Value.Equals("form"))
			{
				bDisableWinLogin = true;
			}

			if(bDisableWinLogin)
			{
				// Writing "form" back into the hidden field keeps later postbacks on the form
				// path, even once the session flag is gone.
				winLogin.Value = "form";
			}
				
			SqlConnection oCnn = new SqlConnection(Logicweb.Data.GetDatabaseConnectionString(1));
			try
			{
				oCnn.Open();

				if(!bDisableWinLogin)
				{
					SqlCommand oCmd = new SqlCommand("SELECT [dbo].[lwfnIsInternalIP](@remoteHost)", oCnn);
					string strRemoteHost = Request.ServerVariables["REMOTE_HOST"];
					oCmd.Parameters.Add(new SqlParameter("@remoteHost", strRemoteHost == null ? (object)DBNull.Value : strRemoteHost));
					// Only a scalar of exactly 1 counts as internal; any other value falls through
					// to the form login.
					if(Convert.ToInt32(oCmd.ExecuteScalar()) == 1)
					{
						bToWinLoginPage=true;
					}
				}

				if(!bToWinLoginPage)
				{
					strUser=Request.Params["username"];
					strPass=Request.Params["password"];

					username.Attributes.Add("onkeyup", "return returnKey(event);");
					password.Attributes.Add("onkeyup", "return returnKey(event);");

					// A first visit or blank field ends here without counting a try, and finally
					// still closes the connection.
					if(strUser==null || strPass==null || strUser=="" || strPass=="")
					{
						return;
					}

					// An absent session value converts to 0, so the first real post stores 1.
					int iCount = Convert.ToInt32(Session["retryCount"]) + 1;
					Session["retryCount"]=iCount;
					retryCount.Value=iCount.ToString();
				
					// Posts 1 to 3 are checked and the fourth is refused; the count is cleared
					// only by a successful doLogin.
					if(iCount>3)
					{							
						loginZone.Visible=false;
						errMsg.Text="<br>Too many tries.<br><br>Please contact your system administrator.";
						return;
					}
	
					doLogin(oCnn);					
				}
			}
			catch(System.Exception exc)
			{
				errMsg.Text=exc.Message + "<br><br>";
				strFailCode="E";
			}
			finally
			{
				oCnn.Close();
			}

			// Transfer and redirect run after finally, so the connection is already closed and the
			// thread abort they raise is not caught as a login error.
			if(bLoginSuccessed)
			{
				Server.Transfer("chkBrowser.aspx?failCode=" + strFailCode);
			}
			else if(bToWinLoginPage)
			{
				// A placeholder cookie of "0" is issued before WinLogin.aspx sets the real user
				// id.
				System.Web.Security.FormsAuthentication.SetAuthCookie("0",false);
				Response.Redirect("WinLogin.aspx?SID=" + System.DateTime.Now.Ticks.ToString());
				Response.End();
			}
		}




		private void doLogin(SqlConnection cnn)
		{
			if(CheckLogin(cnn))
			{
				try
				{
					System.Web.Security.FormsAuthentication.SetAuthCookie(strUserId,false);
					Session.Remove("retryCount");
					bLoginSuccessed=true;
				}
				catch(System.Exception exc)
				{
					errMsg.Text=exc.Message;
				}
			}
		}

		private bool CheckLogin(SqlConnection cnn)
		{
			bool bReturnCode=false;

			try
			{
				SqlCommand oCmd = new SqlCommand("lwspCheckLoginByForm",cnn);
				oCmd.CommandType=System.Data.CommandType.StoredProcedure;
						
				SqlParameter oParam;

				oParam=new SqlParameter("@retValue",System.Data.SqlDbType.BigInt);
				oParam.Direction=System.Data.ParameterDirection.Output; 
				oCmd.Parameters.Add(oParam);

				oParam=new SqlParameter("@p_username",System.Data.SqlDbType.NVarChar,100);
				oParam.Direction=System.Data.ParameterDirection.Input; 
				oParam.Value=strUser;
				oCmd.Parameters.Add(oParam);

				oParam=new SqlParameter("@p_password",System.Data.SqlDbType.NVarChar,20);
				oParam.Direction=System.Data.ParameterDirection.Input; 
				oParam.Value=strPass;
				oCmd.Parameters.Add(oParam);

				oCmd.ExecuteNonQuery();

				// Parameters[0] is @retValue. A DBNull output makes Convert throw, which lands in
				// the catch as "E".
				long iRetValue = Convert.ToInt64(oCmd.Parameters[0].Value);
				
				// A positive value is the user id, for example 42 gives strUserId "42". A value of
				// 0 means bad password; a negative value means unknown user.
				if(iRetValue>0)
				{
					bReturnCode=true;
					strUserId = Convert.ToString(iRetValue);
				}
				else if(iRetValue==0)
				{
					errMsg.Text="Invalid password. Please try again.<br><br>";
					strFailCode="P";
				}
				else
				{
					errMsg.Text="Invalid login. Please try again.<br><br>";
					strFailCode="U";
				}
			}
			catch(System.Exception exc)
			{
				errMsg.Text=exc.Message + "<br><br>";
				strFailCode="E";
			}

			return bReturnCode;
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
