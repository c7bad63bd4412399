using System;
using System.Data.SqlClient;
using System.Web;
using Logicweb;
using Logicweb.WebCtls;

namespace symelin.common.sysform
{
	/// <summary>
	/// backup databases aspx page code
	/// </summary>
	public class backup : System.Web.UI.Page
	{
		/// <summary>
		/// Set by Studio and written out by the page markup, so it stays null if rendering never
		/// assigns it.
		/// </summary>
		protected string strContent;

		private void Page_Load(object sender, System.EventArgs e)
		{
			Studio oStd = new Studio();
			
			oStd.RenderBackupDatabases(ref strContent);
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
	/// Editor for a form record; gstrStatus and gstrId are public because the markup reads them.
	/// </summary>
	public class editform : System.Web.UI.Page
	{
		protected Logicweb.WebCtls.Menu mnMainmenu;
		protected Logicweb.WebCtls.Menu mnToolbar;
		protected Logicweb.WebCtls.AppNavBar lftAppNavBar;
		protected Logicweb.WebCtls.TabCtl toolTabCtl;
		public string gstrStatus = "";
		public string gstrId = "";

		private void Page_Load(object sender, System.EventArgs e)
		{

			Studio oStd = new Studio();

			// Studio returns the record id and sets the status through the ref argument.
			gstrId = oStd.RenderBaseForm(mnMainmenu, mnToolbar, lftAppNavBar, toolTabCtl, ref gstrStatus);
		}


		override protected void OnInit(EventArgs e)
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

	public class editControl : System.Web.UI.Page
	{
		protected Logicweb.WebCtls.Menu mnMainMenu;
		protected Logicweb.WebCtls.Menu mnToolbar;
		protected Logicweb.WebCtls.TabCtl toolTabCtl;
		protected string gstrStatus = "New";
		protected string gstrType = "";
		protected string gstrId = "";

		private void Page_Load(object sender, System.EventArgs e)
		{

			Studio oStd = new Studio();

			// The return value is expected to be "type:id". With no colon, strRet has one element
			// and reading index 1 throws.
			String[] strRet = oStd.RenderBaseFormControl(mnMainMenu, mnToolbar, toolTabCtl, ref gstrStatus).Split(':');

			gstrType = strRet[0];
			gstrId = strRet[1];
		}


		override protected void OnInit(EventArgs e)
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
	
	public class editgrid : System.Web.UI.Page
	{
		protected Logicweb.WebCtls.Menu frmMainMenu;
		protected Logicweb.WebCtls.Menu frmToolbar;
		protected Logicweb.WebCtls.TabCtl frmTabCtl;
		protected string gstrStatus = "New";
		protected string gstrRecId = "";

		private void Page_Load(object sender, System.EventArgs e)
		{

			SqlConnection conn = new SqlConnection(Logicweb.Data.GetDatabaseConnectionString(1));
			try {
				conn.Open();
				// The id comes from the query string on first load; on a post back it comes from
				// the logicWebSubmitId field instead.
				gstrRecId = Request.QueryString["ID"];
				if (gstrRecId == null || gstrRecId.Length == 0)
					gstrRecId = Request.Params["logicWebSubmitId"];

				bool blnEditLock = false;
				SqlCommand cmd;
				// A new record has no id and is never locked. An existing view is locked unless
				// the current user has it checked out.
				if (gstrRecId != null && gstrRecId.Length > 0)
				{
					cmd = new SqlCommand("SELECT checkout_by FROM lgwGridViews WHERE view_id=@viewId", conn);
					cmd.Parameters.AddWithValue("@viewId", gstrRecId);
					// A missing row or a null checkout_by converts to an empty string. That
					// differs from any non-empty user id, so the record is locked.
					if (Convert.ToString(cmd.ExecuteScalar()) != Logicweb.Data.UserId())
						blnEditLock = true;
				}
				// The lock flag is fixed before the form renders, so the form is built read-only
				// for anyone other than the user who checked the view out.
				Form frmForm = new Form(2, "toolGrid", conn, blnEditLock);

				// RenderForm returns the record id. An empty id means a new record, which sets the
				// status below.
				gstrRecId = frmForm.RenderForm(null, frmMainMenu, frmToolbar, frmTabCtl);
				// Locked takes precedence over Open, so a locked existing record always shows as
				// Locked.
				if (blnEditLock)
					gstrStatus = "Locked";
				else if (gstrRecId.Length > 0)
					gstrStatus = "Open";
				else
					gstrStatus = "New";
			} catch (Exception exp) {
				// Errors are only reported, not rethrown, so gstrStatus may keep its default of
				// "New" after a failure.
				Logicweb.Data.ErrorHandler(Logicweb.Data.ErrorCode.AppExp, exp.Message);
			} finally
			{
				// Closing in finally releases the connection even when opening or rendering
				// throws.
				conn.Close();
			}
		} // end of Page_Load
		
		override protected void OnInit(EventArgs e)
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

	public class editgridHeader : System.Web.UI.Page
	{
		protected Logicweb.WebCtls.Menu frmMainMenu;
		protected Logicweb.WebCtls.Menu frmToolbar;
		protected Logicweb.WebCtls.TabCtl frmTabCtl;
		protected string gstrStatus = "New";
		protected string gstrRecId = "";

		private void Page_Load(object sender, System.EventArgs e)
		{

			SqlConnection conn = new SqlConnection(Logicweb.Data.GetDatabaseConnectionString(1));
			try {
				conn.Open();
				// PID is the parent grid view. The lock is decided by whoever has the view checked
				// out, not by this header row.
				string strViewId = Request.QueryString["PID"];
				bool blnEditLock = false;
				SqlCommand cmd;
				if (strViewId != null && strViewId.Length > 0)
				{
					cmd = new SqlCommand("SELECT checkout_by FROM lgwGridViews WHERE view_id=@viewId", conn);
					cmd.Parameters.AddWithValue("@viewId", strViewId);
					if (Convert.ToString(cmd.ExecuteScalar()) != Logicweb.Data.UserId())
						blnEditLock = true;
				}

				// Same locking rule as editgrid, but form 3 is used against the toolGrid26 grid.
				Form frmForm = new Form(3, "toolGrid26", conn, blnEditLock);
				gstrRecId = frmForm.RenderForm(null, frmMainMenu, frmToolbar, frmTabCtl);
				if (blnEditLock)
					gstrStatus = "Locked";
				else if (gstrRecId.Length > 0)
					gstrStatus = "Open";
				else
					gstrStatus = "New";

			} catch (Exception exp) {
				Logicweb.Data.ErrorHandler(Logicweb.Data.ErrorCode.AppExp, exp.Message);
			} finally
			{
				conn.Close();
			}
		} 

		override protected void OnInit(EventArgs e)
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

	public class editgridParam : System.Web.UI.Page
	{
		protected Logicweb.WebCtls.Menu frmMainMenu;
		protected Logicweb.WebCtls.Menu frmToolbar;
		protected Logicweb.WebCtls.TabCtl frmTabCtl;
		protected string gstrStatus = "New";
		protected string gstrRecId = "";

		private void Page_Load(object sender, System.EventArgs e)
		{

			SqlConnection conn = new SqlConnection(Logicweb.Data.GetDatabaseConnectionString(1));
			try {
				conn.Open();
				string strViewId = Request.QueryString["PID"];
				bool blnEditLock = false;
				// READONLY=Y forces read-only without a database lookup, and it overrides even the
				// user who has the view checked out.
				string strReadOnly = Request.QueryString["READONLY"];
				if (strReadOnly != null && strReadOnly.Equals("Y"))
					blnEditLock = true;
				else if (strViewId != null && strViewId.Length > 0)
				{
					SqlCommand cmd;
					cmd = new SqlCommand("SELECT checkout_by FROM lgwGridViews WHERE view_id=@viewId", conn);
					cmd.Parameters.AddWithValue("@viewId", strViewId);
					if (Convert.ToString(cmd.ExecuteScalar()) != Logicweb.Data.UserId())
						blnEditLock = true;
				}

				// Form 4 is used with the toolGrid27 grid for view parameters.
				Form frmForm = new Form(4, "toolGrid27", conn, blnEditLock);
				gstrRecId = frmForm.RenderForm(null, frmMainMenu, frmToolbar, frmTabCtl);
				if (blnEditLock)
					gstrStatus = "Locked";
				else if (gstrRecId.Length > 0)
					gstrStatus = "Open";
				else
					gstrStatus = "New";

			} catch (Exception exp) {
				Logicweb.Data.ErrorHandler(Logicweb.Data.ErrorCode.AppExp, exp.Message);
			} finally
			{
				conn.Close();
			}
		} 

		override protected void OnInit(EventArgs e)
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
	
	public class autofieldaction : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			// This page answers with XML for a client-side request rather than an HTML page, so
			// the content type is set before Studio writes the body.
			Response.ContentType = "text/xml";
			Studio oStd = new Studio();
			
			oStd.RenderBaseFormAutoFields();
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
	
	public class controlList : System.Web.UI.Page
	{
		protected Logicweb.WebCtls.TabCtl toolTabCtl;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// oId is the form whose fields are listed. It is also passed to the grid as recId and
			// into the bulk-update script.
			String strFormId = Request.QueryString["oId"];
			SqlConnection conn = new SqlConnection(Logicweb.Data.GetDatabaseConnectionString(1));
			
			try {
				conn.Open();
				SqlCommand cmdUserId = new SqlCommand("SELECT checkout_by FROM lgwForms WHERE form_id=@formId", conn);
				cmdUserId.Parameters.AddWithValue("@formId", strFormId);
				bool blnFormLocked = false;
				
				// The form counts as locked unless the current user has it checked out. A missing
				// form also compares unequal and so counts as locked.
				if (Convert.ToString(cmdUserId.ExecuteScalar()) != Logicweb.Data.UserId())
					blnFormLocked = true;

				AppTab tabDetails = new AppTab();
				tabDetails.Title = "Fields";
				tabDetails.TabID = 1;

				Logicweb.WebCtls.Menu mnuAction = new Logicweb.WebCtls.Menu();
				// The editing actions are only added when the form is not locked. Export is added
				// in both cases so that locked forms can still be read.
				if (!blnFormLocked) {
					mnuAction.AddGridMainMenu("Action");
					// The form id is JavaScript-encoded because it is put inside a quoted string
					// in the client script.
					mnuAction.AddSubMenuItem("Assign To Section", "Assign selected fields to a given section", "doBulkUpdate('toolGrid','form-section','" + HttpUtility.JavaScriptStringEncode(strFormId) + "');", null);
					mnuAction.AddSubMenuItem("Change Attributes", "Change attribute for selected fields", "doBulkUpdate('toolGrid','form-field-attrs');", null);
					// The '4' passed to doDelete and exportToExcel matches ViewID 4 on the grid
					// below. Change them together.
					mnuAction.AddSubMenuItem("Delete", "Delete selected item(s)", "doDelete('toolGrid', '4');", "/lgwres/imgs/ico/delete.gif");
					mnuAction.AddRightButton("New Field", "Create a new field", "cmdAction('new');", "/lgwres/imgs/ico/new.ico");
					mnuAction.AddRightButton("Auto Fields", "Auto create fields based on View SQL statement", "autoFields();", "/lgwres/imgs/ico/new.ico");
					mnuAction.AddRightButton("Auto Orders", "Sort the display orders", "SortFields();", "/lgwres/imgs/ico/sort.gif");
				}
				mnuAction.AddRightButton(null, "Export to an Excel file", "exportToExcel('toolGrid', '4')", "/lgwres/imgs/ico/excel.ico");
				mnuAction.MenuType = LogicwebEnums.MenuType.Grid;
				tabDetails.AddMenu(mnuAction);

				Logicweb.WebCtls.GridCtl toolGrid = new Logicweb.WebCtls.GridCtl();
				// The ID must stay "toolGrid" because the menu scripts above refer to the grid by
				// that name.
				toolGrid.ID = "toolGrid";
				toolGrid.AddParams("recId", Request.QueryString["oId"]);
				toolGrid.ViewID = 4;
				tabDetails.AddControl(toolGrid, "", false, false);

				// The tab is shown outside an application form, since this page is a field list
				// and not a record editor.
				toolTabCtl.InAppForm = false;
				toolTabCtl.AddAppTab(tabDetails);
			} catch (Exception exp) {
				Logicweb.Data.ErrorHandler(Logicweb.Data.ErrorCode.AppExp, exp.Message);
			} finally {
				conn.Close();
			}			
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
	
	public class autoFields : System.Web.UI.Page
	{
		
		private void Page_Load(object sender, System.EventArgs e)
		{
		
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
