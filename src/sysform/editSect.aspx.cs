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
	/// Summary description for editSect.
	/// </summary>

	public class editSect : System.Web.UI.Page
	{
		protected Logicweb.WebCtls.Menu mnMainMenu;
		protected Logicweb.WebCtls.Menu mnToolbar;
		protected Logicweb.WebCtls.TabCtl toolTabCtl;
		

		/// <summary>
		/// Stays "New" unless RenderBaseFormSection changes it through the ref argument.
		/// </summary>
		protected string gstrStatus = "New";
		protected string gstrId = "";



		private void Page_Load(object sender, System.EventArgs e)
		{
			Studio oStd = new Studio();
			// The returned value is kept in gstrId so the page markup can read it.
			gstrId = oStd.RenderBaseFormSection(mnMainMenu, mnToolbar, toolTabCtl, ref gstrStatus);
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
