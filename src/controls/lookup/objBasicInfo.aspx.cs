using System;

namespace symelin.common.controls.lookup
{
	
	public class objBasicInfo : System.Web.UI.Page
	{
		protected string strObject="";
		protected string strRecId="";
		protected string strObjId="";

		private void Page_Load(object sender, System.EventArgs e)
		{
			// oType fills strObjId and oId fills strRecId; each is null when the request lacks it.
			strObjId = Request.Params["oType"];
			strRecId = Request.Params["oId"];

			System.Data.SqlClient.SqlConnection oConn;
			oConn= new System.Data.SqlClient.SqlConnection(Logicweb.Data.GetDatabaseConnectionString(1));
			
			try
			{
				oConn.Open();

				System.Data.SqlClient.SqlCommand oCmd = new System.Data.SqlClient.SqlCommand("SELECT obj_name FROM lgwObjects WHERE obj_id=@objId", oConn);
				// A missing oType is sent as DBNull, so no row matches and strObject becomes
				// empty.
				oCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@objId", strObjId == null ? (object)DBNull.Value : strObjId));
				strObject = Convert.ToString(oCmd.ExecuteScalar());
			}
			catch(System.Exception exc)
			{
				// Any failure leaves strObject at its empty default, and finally still closes the
				// connection.
				Logicweb.Data.ErrorHandler(Logicweb.Data.ErrorCode.System, exc.Message);
			}
			finally
			{
				oConn.Close();
			}
		}

		#region Web Form Designer generated code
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
		#endregion
	}
}
