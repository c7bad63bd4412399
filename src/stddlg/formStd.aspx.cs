using System;

namespace symelin.common.stddlg
{
	public class formStd : System.Web.UI.Page
	{
		protected Logicweb.WebCtls.Menu mnMainMenu;
		protected Logicweb.WebCtls.Menu mnToolbar;
		protected Logicweb.WebCtls.TabCtl toolTabCtl;
		protected string gstrRecId="";
		protected string gstrStatus="New";
		protected string gstrTitle="";
		protected string gstrFormId="";

		private void Page_Load(object sender, System.EventArgs e)
		{
			Logicweb.Studio oStd = new Logicweb.Studio();
			// gstrStatus starts as New, and gstrRecId and gstrTitle start empty; each keeps its
			// default unless the call assigns it by ref.
			oStd.RenderStdWebForm(mnMainMenu,mnToolbar,toolTabCtl,ref gstrRecId,ref gstrStatus,ref gstrTitle);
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
