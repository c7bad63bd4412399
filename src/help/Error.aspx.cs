using System;

namespace symelin.common.help
{
	public class Error : System.Web.UI.Page
	{
		protected string strCode="1";
		protected string strHeader = "";
		protected string strError="";

		private void Page_Load(object sender, System.EventArgs e)
		{
			// QueryString returns null when a key is absent, so strCode and strError may both be
			// null here.
			strCode = Request.QueryString["code"];
			strError = Request.QueryString["err"];
		
			if(strCode == "4")
			{
				strHeader = "System Error";
			}
			else if(strCode == "3")
			{
				strHeader = "Security Message";
			}
			else if(strCode == "2")
			{
				strHeader = "System Alert";
			}
			else
			{
				// Also catches a missing or unknown code; strCode is reset so that afterwards it
				// is only ever 1, 2, 3 or 4.
				strCode = "1";
				strHeader = "System Message";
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
