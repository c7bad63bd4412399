using System;

namespace symelin.common.login
{
	public class navFrame : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			string strModuleId = Request.Params["modId"];
			string strSubBar = Request.Params["subBar"];
			string strStyle = Request.QueryString["style"];

			// Missing values become empty so UrlEncode produces empty segments instead of failing
			// on null.
			if(strModuleId == null)
				strModuleId = "";
			if(strSubBar == null)
				strSubBar = "";
			// Only style=A turns on scrolling for the stage frame; anything else, including no
			// style at all, gives "no".
			if(strStyle!=null && strStyle=="A")
			{
				strStyle="yes";
			}
			else
			{
				strStyle="no";
			}
			

			// Both query values are URL-encoded before going into src; strStyle needs no encoding
			// because it is always "yes" or "no".
			Response.Write("<html><frameset style='BORDER-RIGHT: 0px; BORDER-TOP: 0px; BORDER-LEFT: 0px; BORDER-BOTTOM: 0px' border=0 frameSpacing=0 cols='150,*' frameBorder=0>" + 
			"<frame name='nav' src=\"/symelin/common/login/navLeft.aspx?modId=" + System.Web.HttpUtility.UrlEncode(strModuleId) + "&amp;subBar=" + System.Web.HttpUtility.UrlEncode(strSubBar) + "\" scrolling='no' noresize='noresize'>" +
			"<frame name='stage' src='' scrolling='" + strStyle + "'>" +
			"</frameset></html>");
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
