using System;
using System.Runtime.CompilerServices;
using Logicweb;
using Logicweb.WebCtls;
using System.Data.SqlClient;

namespace symelin.common.stdwin
{
	/// <summary>
	/// Code-behind for list pages; Studio fills the menu bar, the grid and the header and
	/// description strings that the markup prints.
	/// </summary>
	public class listPage : System.Web.UI.Page
	{
		protected Logicweb.WebCtls.Menu toolMenuBar;
		protected Logicweb.WebCtls.GridCtl toolGrid;
		protected string strHeader;
		protected string strDescription;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			Studio oStd = new Studio();
			
			// The header and description are passed by ref so that Studio can set the text the
			// page shows.
			oStd.RenderListForm(toolMenuBar, toolGrid, ref strHeader, ref strDescription);
		}

		protected override void OnInit(EventArgs e)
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
	}
	
	/// <summary>
	/// Code-behind for tab pages; Studio fills the tab control and the header and description.
	/// </summary>
	public class tabPage : System.Web.UI.Page
	{
		protected string strHeader;
		protected string strDescription;
		protected Logicweb.WebCtls.TabCtl toolTabCtl;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			Studio oStd = new Studio();
			
			oStd.RenderTabForm(toolTabCtl, ref strHeader, ref strDescription);
		}

		protected override void OnInit(EventArgs e)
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
	}
}
