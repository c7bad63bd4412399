// Part of the plain stand-in for the Logicweb framework (see README): one method per page.
using System;
using System.Data;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Logicweb.WebCtls;
using Menu = Logicweb.WebCtls.Menu;

namespace Logicweb
{
	public class Studio
	{
		public void RenderBackupData()
		{
			throw new NotImplementedException();
		}

		public void RenderBaseFormHints(TextBox txtView, TextBox txtSave, TextBox txtScript)
		{
			throw new NotImplementedException();
		}

		public string RenderBaseFormNavBar(Menu mainMenu, Menu toolbar, TabCtl tabCtl, ref string status)
		{
			throw new NotImplementedException();
		}

		public string RenderBaseFormSection(Menu mainMenu, Menu toolbar, TabCtl tabCtl, ref string status)
		{
			throw new NotImplementedException();
		}

		public string RenderBaseFormTab(Menu mainMenu, Menu toolbar, TabCtl tabCtl, ref string status)
		{
			throw new NotImplementedException();
		}

		public string RenderBaseFormToolbar(Menu mainMenu, Menu toolbar, TabCtl tabCtl, ref string status)
		{
			throw new NotImplementedException();
		}

		public void RenderLoadImages(string vDir)
		{
			throw new NotImplementedException();
		}

		public void RenderLookupSQL(TextBox txtSQL)
		{
			throw new NotImplementedException();
		}

		public void RenderModifier(Menu mainMenu, Menu toolbar, TabCtl tabCtl, ref string status)
		{
			throw new NotImplementedException();
		}

		public void RenderSystemMenu(Menu mainMenu, Menu toolbar, TabCtl tabCtl, ref string status)
		{
			throw new NotImplementedException();
		}

		public void RenderAddMore(GridCtl grid, ref string title, ref string refKey, ref string obj, ref string divs)
		{
			throw new NotImplementedException();
		}

		public void RenderAddmoreAction()
		{
			throw new NotImplementedException();
		}

		public void RenderBulkUpdateValueSelectForm()
		{
			throw new NotImplementedException();
		}

		public void RenderDeleteAction()
		{
			throw new NotImplementedException();
		}

		public void RenderDeleteConformation(ref string page, ref string script)
		{
			throw new NotImplementedException();
		}

		public void RenderFormHelp(Menu mainMenu, Menu toolbar, ref string iframe)
		{
			throw new NotImplementedException();
		}

		public void RenderGetLookupName()
		{
			throw new NotImplementedException();
		}

		public void RenderGridContainer()
		{
			throw new NotImplementedException();
		}

		public void RenderGridData()
		{
			throw new NotImplementedException();
		}

		public void RenderGridExcelFile()
		{
			throw new NotImplementedException();
		}

		public void RenderGridPreviewPage()
		{
			throw new NotImplementedException();
		}

		public void RenderGridViewAutoHeader()
		{
			throw new NotImplementedException();
		}

		public void RenderGridViewForm(TabCtl tabCtl)
		{
			throw new NotImplementedException();
		}

		public void RenderNavForm(TabCtl tabCtl, ref string script)
		{
			throw new NotImplementedException();
		}

		public void RenderNavigationBar(AppNavBar navBar, ref string moduleId)
		{
			throw new NotImplementedException();
		}

		public void RenderQueryXmlData()
		{
			throw new NotImplementedException();
		}

		public void RenderSearchFormFields()
		{
			throw new NotImplementedException();
		}

		public void RenderSearchPage(Select searchIn, ref string searchId)
		{
			throw new NotImplementedException();
		}

		public void RenderSearchResultPage(Menu menuBar, GridCtl grid, HtmlTableRow trMsg, HtmlTableRow trGrid, ref string script, ref string searchId, ref string initMsg)
		{
			throw new NotImplementedException();
		}

		public void RenderSingleLookupData()
		{
			throw new NotImplementedException();
		}

		public void RenderSingleLookupPage()
		{
			throw new NotImplementedException();
		}

		public void RenderSingleValuePickerForm()
		{
			throw new NotImplementedException();
		}

		public void RenderStdNavForm(Menu mainMenu, Menu toolbar, TabCtl tabCtl, AppNavBar navBar, ref string recId, ref string status, ref string title)
		{
			throw new NotImplementedException();
		}

		public void RenderStdWebForm(Menu mainMenu, Menu toolbar, TabCtl tabCtl, ref string recId, ref string status, ref string title)
		{
			throw new NotImplementedException();
		}

		public void RenderTopPage(Menu menu, Menu bar, Menu sub, ref string script, ref string firstModule)
		{
			throw new NotImplementedException();
		}

		public void RenderUpdateAction()
		{
			throw new NotImplementedException();
		}

		public void RenderBackupDatabases(ref string content)
		{
			throw new NotImplementedException();
		}

		public string RenderBaseForm(Menu mainMenu, Menu toolbar, AppNavBar navBar, TabCtl tabCtl, ref string status)
		{
			throw new NotImplementedException();
		}

		public void RenderBaseFormAutoFields()
		{
			throw new NotImplementedException();
		}

		public string RenderBaseFormControl(Menu mainMenu, Menu toolbar, TabCtl tabCtl, ref string status)
		{
			throw new NotImplementedException();
		}

		public void RenderListForm(Menu menuBar, GridCtl grid, ref string header, ref string description)
		{
			throw new NotImplementedException();
		}

		public void RenderTabForm(TabCtl tabCtl, ref string header, ref string description)
		{
			throw new NotImplementedException();
		}

		public void RenderGridViewHints(TextBox txtSQL, TextBox txtProc, TextBox txtScript)
		{
			throw new NotImplementedException();
		}

		public void SortFormFields()
		{
			throw new NotImplementedException();
		}

	}
}
