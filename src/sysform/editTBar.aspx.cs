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
	/// Summary description for editTBar.
	/// </summary>
	public class editTBar : System.Web.UI.Page
	{
		protected Logicweb.WebCtls.Menu frmMainMenu;
		protected Logicweb.WebCtls.Menu frmToolbar;
		protected Logicweb.WebCtls.TabCtl frmTabCtl;
		
		protected string gstrRecId = "";
		/// <summary>
		/// Starts empty, unlike the other edit pages, and changes only if RenderBaseFormToolbar
		/// sets it by ref.
		/// </summary>
		protected string gstrStatus = "";
		


		private void Page_Load(object sender, System.EventArgs e)
		{
			Studio oStd = new Studio();
			// The returned value is kept in gstrRecId for the page markup.
			gstrRecId = oStd.RenderBaseFormToolbar(frmMainMenu, frmToolbar, frmTabCtl, ref gstrStatus);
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
