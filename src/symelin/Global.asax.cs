/*
 * Fills application state at startup with database connection strings and a license value taken
 * from app settings. Application_Start locks application state and calls LoadApplicationData. That
 * method first stores the configured main string under key "1_dbstr", then adds one
 * "<db_id>_dbstr" entry for each other row of lgwDatabases, then stores the license. Query errors
 * go to Logicweb.Data.ErrorHandler instead of being thrown, so entries stored before the failure
 * remain.
 */
namespace symelin
{
	using System;
	using System.ComponentModel;
	using System.Configuration;
	using System.Web;
	using System.Web.SessionState;
	using System.Data.SqlClient;
	
	/// <summary>
	/// Summary description for Global.
	/// </summary>
	public class Global : System.Web.HttpApplication
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Global()
		{
			InitializeComponent();
		}
		
		public static void LoadApplicationData() 
		{
			LoadDatabaseConnectionString();

			HttpContext.Current.Application["LGW_LICENSE"] = System.Configuration.ConfigurationSettings.AppSettings["LGW_LICENSE"];
		}

		public static void LoadDatabaseConnectionString()
		{
			string dbstr = ConfigurationSettings.AppSettings["LGW_CONNSTR"];
			// Stored before the connection opens, so key 1 exists even when the query fails; the
			// query skips db_id 1, so no row can overwrite it.
			HttpContext.Current.Application["1_dbstr"] = dbstr;
			
			SqlConnection dbCon = new SqlConnection(dbstr);
			try 
			{
				dbCon.Open();
				SqlCommand dbCmd = new SqlCommand("SELECT [db_id],conn_str FROM lgwDatabases WHERE [db_id]<>1",dbCon);
				SqlDataReader dbReader = dbCmd.ExecuteReader();
				while (dbReader.Read()) {
					// A row with db_id 3 is stored under "3_dbstr"; if ids repeat, the last row
					// read wins.
					HttpContext.Current.Application[Convert.ToString(dbReader[0]) + "_dbstr"] = Convert.ToString(dbReader[1]);
				}
				dbReader.Close();
			}
			catch (Exception ex) 
			{      
				Logicweb.Data.ErrorHandler(Logicweb.Data.ErrorCode.SQL, ex.Message);
			}
			finally 
			{
				dbCon.Close();
			}
		}


		protected void Application_Start(Object sender, EventArgs e)
		{
			// UnLock sits in finally, so a failed load still releases the lock.
			HttpContext.Current.Application.Lock();
			try 
			{			
				LoadApplicationData();
			}
			catch(Exception ex) 
			{
				throw ex;
			}
			finally 
			{
				HttpContext.Current.Application.UnLock();
			}
		}
 
		protected void Session_Start(Object sender, EventArgs e)
		{

		}

		protected void Application_BeginRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_EndRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_AuthenticateRequest(Object sender, EventArgs e)
		{
		}

		protected void Application_Error(Object sender, EventArgs e)
		{

		}

		protected void Session_End(Object sender, EventArgs e)
		{

		}

		protected void Application_End(Object sender, EventArgs e)
		{

		}
			
		#region Web Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
