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
	/// Class Name 		: LoadImages
	/// Description		: Retrieve images from virtual directory.
	/// </summary>
	public class LoadImages : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Request.Params looks in the query string, form, cookies and server variables, in
			// that order. A missing key passes null on.
			string vDir = Request.Params["vdir"];

			Studio oStd = new Studio();
			oStd.RenderLoadImages(vDir);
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
