/*
 * On each page load, creates a Logicweb.Studio and passes it the page's two menus, tab control and
 * navigation bar, plus three strings by ref, so the call can replace them.
 */
namespace symelin.common.stdwin{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Logicweb.WebCtls;

	public class formNav : System.Web.UI.Page
	{
		protected Logicweb.WebCtls.Menu mnMainMenu;
		protected Logicweb.WebCtls.Menu mnToolbar;
		protected Logicweb.WebCtls.TabCtl toolTabCtl;
		protected Logicweb.WebCtls.AppNavBar lftAppNavBar;

		/// <summary>
		/// These defaults stay only if RenderStdNavForm leaves its ref arguments unchanged; they
		/// are protected so the markup can read them.
		/// </summary>
		protected string gstrRecId="";
		protected string gstrStatus="New";
		protected string gstrTitle="";

		private void Page_Load(object sender, System.EventArgs e){
			Logicweb.Studio oStd = new Logicweb.Studio();
			oStd.RenderStdNavForm(
				mnMainMenu,
				mnToolbar,
				toolTabCtl,
				lftAppNavBar,
				ref gstrRecId,
				ref gstrStatus,
				ref gstrTitle);
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent must run here so that Page_Load is subscribed before the Load event
		/// fires.
		/// </summary>
		override protected void OnInit(EventArgs e){
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent(){
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
