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
	/// Application Name : Consolid8
	/// Class Name : editMenu
	/// </summary>

	public class editMenu : Page
	{
		protected Logicweb.WebCtls.Menu frmMainMenu;
		protected Logicweb.WebCtls.Menu frmToolbar;
		protected Logicweb.WebCtls.TabCtl frmTabCtl;

		protected string gstrStatus;

		/// <summary>
		/// Studio fills the three controls. The ref argument lets it set gstrStatus, which the
		/// markup then reads.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			Studio oStd = new Studio();
			oStd.RenderSystemMenu(frmMainMenu, frmToolbar, frmTabCtl, ref gstrStatus);
		}

		#region Web Form Designer generated code
		/// <summary>
		/// Page_Load only runs because InitializeComponent attaches it here.
		/// </summary>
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
