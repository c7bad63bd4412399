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
	/// Description		: Retrieve lookup sql.
	/// </summary>

	public class lookupSQL : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtSQL;


		/// <summary>
		/// txtSQL must match the markup's control ID, or Studio receives null.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			Studio oStd = new Studio();
			oStd.RenderLookupSQL(txtSQL);
		}

		#region Web Form Designer generated code
		/// <summary>
		/// Page_Load is attached only through InitializeComponent.
		/// </summary>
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
