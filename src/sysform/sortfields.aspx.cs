using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace symelin.common.sysform
{
	public class sortfields : System.Web.UI.Page
	
	{
		/// <summary>
		/// Runs on every load, postbacks included, since IsPostBack is not checked.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			Logicweb.Studio oStd = new Logicweb.Studio( );
			// All the work is done in Studio.SortFormFields.
			oStd.SortFormFields();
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
