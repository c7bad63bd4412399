using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Logicweb;
using Logicweb.WebCtls;


namespace symelin.common.sysform
{
	/// <summary>
	/// Summary description for reloadAppData.
	/// </summary>
	public class reloadAppData : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Set first so every reply, including the error message, goes out as XML.
			Response.ContentType = "text/xml";

			string strObject = Request.QueryString["obj"];
			
			if (strObject==null)
			{
				// Any obj other than "conn-str", missing or not, reloads the application data.
				strObject = "all";
			}

			// Holding the application-state lock serialises reloads across concurrent requests.
			HttpContext.Current.Application.Lock(); // to prevent reload app data concurrency
			try
			{
				if (strObject == "conn-str")
				{
					Global.LoadDatabaseConnectionString();
					Response.Write("<msg>Database Connection Strings were reloaded.</msg>");
				}
				else
				{
					Global.LoadApplicationData();
					Response.Write("<msg>Application settings was reloaded.</msg>");
				}
			}
			catch (Exception err)
			{
				// The message passes through Data.ToXml before going into the msg element.
				Response.Write("<msg>"+Data.ToXml(err.Message)+"</msg>");
			}
			finally
			{
				// Released in finally so a failed reload does not leave application state locked
				// for other requests.
				HttpContext.Current.Application.UnLock();
			}

		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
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
