using System;

namespace symelin.common.controls.search
{
	public class results : System.Web.UI.Page
	{
		protected Logicweb.WebCtls.Menu toolMenuBar;
		protected Logicweb.WebCtls.GridCtl toolGrid;
		protected System.Web.UI.HtmlControls.HtmlTableRow trMSG;
		protected System.Web.UI.HtmlControls.HtmlTableRow trGrid;
		protected string strScript="";
		protected string strSearchId="";
		/// <summary>
		/// No initializer, so this stays null unless the render call assigns it, unlike strScript
		/// and strSearchId, which start empty.
		/// </summary>
		protected string strInitMsg;

		private void Page_Load(object sender, System.EventArgs e)
		{
			Logicweb.Studio oStd = new Logicweb.Studio();
			// The menu, grid and two table rows are handed to the call; the three strings go by
			// ref.
			oStd.RenderSearchResultPage(toolMenuBar,toolGrid,trMSG,trGrid,ref strScript,ref strSearchId,ref strInitMsg);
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
