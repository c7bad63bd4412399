namespace symelin.common.sysform
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;

	using Logicweb;
	using Logicweb.WebCtls;
	using Menu = Logicweb.WebCtls.Menu;

	/// <summary>
	/// Summary description for tabList.
	/// </summary>
	public class tabList : System.Web.UI.Page
	{
		protected TabCtl toolTabCtl;
		protected string strFormId;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Get QueryString from URL
			strFormId = Request.QueryString["oId"];

			SqlConnection dbCon = new SqlConnection(Logicweb.Data.GetDatabaseConnectionString(1)); 
			try 
			{	
				dbCon.Open();
				SqlCommand dbCmd = new SqlCommand("SELECT checkout_by FROM lgwForms WHERE form_id=@formId" ,dbCon);
				dbCmd.Parameters.Add("@formId", strFormId);
				bool blnFormLocked = false;
				// A form with no checkout_by, or an oId matching no row, also differs from the
				// user (unless UserId() is empty), so the form is treated as locked.
				if (Convert.ToString(dbCmd.ExecuteScalar()) != Data.UserId())  
				{					
					blnFormLocked = true;
				}

				// Create Tab Object
				AppTab tabObj = new AppTab();
				tabObj.Title = "Form Tabs";
				tabObj.TabID = 1;

				// Create Tab Menu
				Menu tabMenu = new Menu();

				// Delete and New are offered only to the user holding the checkout; export is
				// always offered.
				if (blnFormLocked == false) 
				{
					tabMenu.AddGridMainMenu("Action"); 
					// 'toolGrid' and '2' must match toolGrid.ID and toolGrid.ViewID below, or the
					// script acts on another grid.
					tabMenu.AddSubMenuItem("Delete", "Delete selected item(s)", "doDelete('toolGrid', '2');","/lgwres/imgs/ico/delete.gif");
					tabMenu.AddRightButton("New Tab", "Create a new tab", "cmdAction('new');", "/lgwres/imgs/ico/new.ico");
				}
				tabMenu.AddRightButton(null, "Export to an Excel file", "exportToExcel('toolGrid', '2')", "/lgwres/imgs/ico/excel.ico");
				tabMenu.MenuType=LogicwebEnums.MenuType.Grid;
				tabObj.AddMenu(tabMenu);
       
				// Create Grid Object
				GridCtl toolGrid = new GridCtl();
				toolGrid.ID = "toolGrid";
				toolGrid.AddParams("recId", strFormId);
				toolGrid.ViewID=2;


				// Add Grid to Tab 
				tabObj.AddControl(toolGrid, "", false, false);

				// Add Tab to Form Tab Ctrl
				toolTabCtl.InAppForm = false;
				toolTabCtl.AddAppTab(tabObj);
 
			} 
			catch (Exception ex) 
			{         
				// Any failure here, not only SQL, is reported as ErrorCode.SQL, and the tab is not
				// added.
				Logicweb.Data.ErrorHandler(Logicweb.Data.ErrorCode.SQL, ex.Message);
			}
			finally 
			{
				dbCon.Close();
			}
			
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
