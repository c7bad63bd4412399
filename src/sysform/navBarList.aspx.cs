/*
 * Shows the navigation bars of one form in a grid on a single tab, taking the form id from the oId
 * query string. Page_Load first checks whether the current user is the one recorded in checkout_by
 * for that form. If not, the Action menu with Delete and the New Navigation Bar button are left
 * out, and only Excel export remains. The grid uses view 8 with the form id passed as recId, and
 * the finished tab is added to the page's tab control.
 */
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
	/// Summary description for navBarList.
	/// </summary>

	public class navBarList : System.Web.UI.Page
	{
		protected Logicweb.WebCtls.TabCtl toolTabCtl;

		protected string strFormId;
		
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			strFormId = Request.QueryString["oId"];

			SqlConnection conn = new SqlConnection(Data.GetDatabaseConnectionString(1));
			try
			{
				conn.Open();

				SqlCommand cmd = new SqlCommand("SELECT checkout_by FROM lgwForms WHERE form_id=@formId", conn);
				cmd.Parameters.Add(new SqlParameter("@formId", strFormId));

				bool blnHideAddMenu = false;

				if (Convert.ToString(cmd.ExecuteScalar()) != Data.UserId())
				{
					blnHideAddMenu = true;
				}

				AppTab toolTab1 = new AppTab();
				GridCtl toolGrid = new GridCtl();

 
				toolTab1.Title = "Form Navigation Bars";
				toolTab1.TabID = 1;


				Logicweb.WebCtls.Menu mnListMenu = new Logicweb.WebCtls.Menu();
				if (!blnHideAddMenu)
				{
					mnListMenu.AddGridMainMenu("Action");
					// The '8' here and in exportToExcel matches ViewID below. 'toolGrid' matches
					// toolGrid.ID. Keep them in step.
					mnListMenu.AddSubMenuItem("Delete", "Delete selected item(s)", "doDelete('toolGrid', '8');", "/lgwres/imgs/ico/delete.gif");
					mnListMenu.AddRightButton("New Navigation Bar", "Add a new navigation bar", "cmdAction('new');", "/lgwres/imgs/ico/new.ico");
				}

				mnListMenu.AddRightButton(null, "Export to an Excel file", "exportToExcel('toolGrid', '8')", "/lgwres/imgs/ico/excel.ico");

				mnListMenu.MenuType = LogicwebEnums.MenuType.Grid;
				toolTab1.AddMenu(mnListMenu);


				toolGrid.ID = "toolGrid";
				toolGrid.AddParams("recId", strFormId);
				
				toolGrid.ViewID = 8;
				toolTab1.AddControl(toolGrid, "", false, false);

				toolTabCtl.InAppForm = false;
				toolTabCtl.AddAppTab(toolTab1);
			}
			catch (Exception err)
			{
				Data.ErrorHandler(Data.ErrorCode.Application, err.Message);
			}
			finally
			{
				// Close runs even when Open or the query threw, and by then the catch has already
				// passed the error to Data.ErrorHandler. Closing a connection that never opened
				// has no effect.
				conn.Close();
			}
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
