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
	/// Application Name	: Consolid8
	/// Description		: Fill in detail for the Lock.
	/// </summary>

	public class editLock : Page
	{

		protected Logicweb.WebCtls.Menu mnMainmenu;
		protected Logicweb.WebCtls.Menu mnToolbar;
		protected Logicweb.WebCtls.TabCtl toolTabCtl;

		protected string gstrStatus; 
	

		/// <summary>
		/// Studio fills the menu, toolbar and tab control. gstrStatus goes by ref so Studio can set
		/// it before the page markup reads it.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			Studio oStd = new Studio();
			oStd.RenderModifier(mnMainmenu, mnToolbar, toolTabCtl, ref gstrStatus);

		}


		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent attaches Page_Load. Without it nothing is rendered.
		/// </summary>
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
