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
	/// Class Name 			: getDevData 
	/// </summary>

	public class getDevData : System.Web.UI.Page
	{
		/// <summary>
		/// This page declares no controls. Whatever RenderBackupData writes is the response.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			Studio oStd = new Studio();
			oStd.RenderBackupData();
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
