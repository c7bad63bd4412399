namespace symelin.common.sysform
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;


	/// <summary>
	/// Summary description for viewHints.
	/// </summary>
	public class viewHints : System.Web.UI.Page
	{
		/// <summary>
		/// These fields are bound by ID to controls in the page markup; renaming a control leaves
		/// its field null.
		/// </summary>
		protected TextBox txtTSQL;
		protected TextBox txtPROC;
		protected TextBox txtScript;

		private void Page_Load(object sender, System.EventArgs e)
		{
			Logicweb.Studio oStd = new Logicweb.Studio( );
			// Studio fills the three boxes on every load, postbacks included.
			oStd.RenderGridViewHints(txtTSQL, txtPROC, txtScript);
		}

		#region Web Form Designer generated code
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
		#endregion
	}
}
