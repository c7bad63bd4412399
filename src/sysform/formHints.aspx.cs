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
	/// Class Name 			: formHints 
	/// </summary>

	public class formHints : System.Web.UI.Page
	{
	
		/// <summary>
		/// These fields must match the IDs in the markup. Otherwise they stay null when Studio
		/// receives them.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtView;
		protected System.Web.UI.WebControls.TextBox txtSave;
		protected System.Web.UI.WebControls.TextBox txtScript;



		private void Page_Load(object sender, System.EventArgs e)
		{
			Studio oStd = new Studio();
			// Studio fills all three text boxes in one call.
			oStd.RenderBaseFormHints(txtView, txtSave, txtScript);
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
