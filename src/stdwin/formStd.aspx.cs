/*
 * Works like the navigation form but without a navigation bar: each load passes two menus, a tab
 * control and three by-ref strings to RenderStdWebForm.
 */
namespace symelin.common.stdwin{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Logicweb.WebCtls;

	public class formStd : System.Web.UI.Page{
		protected Logicweb.WebCtls.Menu mnMainMenu;
		protected Logicweb.WebCtls.Menu mnToolbar;
		protected Logicweb.WebCtls.TabCtl toolTabCtl;

		/// <summary>
		/// The strings are passed by ref, so these defaults last only until the render call
		/// replaces them.
		/// </summary>
		protected string gstrRecId = "";
		protected string gstrStatus = "New";
		protected string gstrTitle = "";

		private void Page_Load(object sender, System.EventArgs e){
			Logicweb.Studio oStd = new Logicweb.Studio();

			oStd.RenderStdWebForm(
				mnMainMenu,
				mnToolbar,
				toolTabCtl,
				ref gstrRecId,
				ref gstrStatus,
				ref gstrTitle);
		}

		#region Web Form Designer generated code
		/// <summary>
		/// Subscribes Page_Load during Init, ahead of the Load event.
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
