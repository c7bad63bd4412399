-- Seed data: the system forms and views, two users, a module with nav items, news, and one plain
-- business form and view, so that every page has something to show.
INSERT INTO lgwDatabases VALUES (1, 'Main', 'LGW_CONNSTR in web.config'), (2, 'Archive', 'set by start.sh');
INSERT INTO lgwUsers VALUES (1, 'admin', 'admin123', 'CORP\admin', 'Administrator'), (2, 'clerk', 'clerk123', NULL, 'Clerk');
INSERT INTO lgwUserPermissions VALUES (1, 'SYS*SECURITY');
INSERT INTO lgwInternalHosts VALUES ('10.');
INSERT INTO lgwObjects VALUES (1, 'Customers'), (2, 'Grid Views');
INSERT INTO lgwNews (title, news, http, expDate, modified_on) VALUES
	('Welcome', E'The new intranet is open.\nTell us what you think.', 'http://intranet/welcome', NULL, '2026-01-01'),
	('Old notice', 'This one has expired.', '', '2000-01-01', '2025-06-01'),
	('Holiday hours', 'The office closes at noon on Friday.', '', '2099-12-31', '2026-02-01');
INSERT INTO lgwModules VALUES (1, 'Administration', 1), (2, 'Sales', 2);
INSERT INTO lgwNavItems (mod_id, title, url, disp_order) VALUES
	(1, 'Forms', '/symelin/common/stdwin/listPage.aspx?oId=5', 1),
	(1, 'Grid Views', '/symelin/common/stdwin/listPage.aspx?oId=1', 2),
	(1, 'Security', '/symelin/common/security/security.aspx', 3),
	(1, 'Backup', '/symelin/common/sysform/backup.aspx', 4),
	(1, 'Reload Settings', '/symelin/common/sysform/reloadAppData.aspx', 5),
	(2, 'Customers', '/symelin/common/stdwin/listPage.aspx?oId=20', 1),
	(2, 'Search', '/symelin/common/controls/search/search.aspx', 2);

INSERT INTO lgwForms (form_id, title, descr, table_name, key_col, parent_col, help_url, view_sql, save_sql, script) VALUES
	(0, 'Standard', 'Standard menus and toolbar buttons', '', '', '', '', '', '', ''),
	(1, 'Form', 'A form of the application', 'lgwForms', 'form_id', '', '', 'SELECT form_id, title, descr, table_name, key_col, parent_col, help_url FROM lgwForms', '', ''),
	(2, 'Grid View', 'A grid view', 'lgwGridViews', 'view_id', '', '', '', '', ''),
	(3, 'Grid View Header', 'A column header of a grid view', 'lgwGridHeaders', 'header_id', 'view_id', '', '', '', ''),
	(4, 'Grid View Parameter', 'A parameter of a grid view', 'lgwGridParams', 'param_id', 'view_id', '', '', '', ''),
	(5, 'Form Section', 'A section of a form', 'lgwFormSections', 'sect_id', 'form_id', '', '', '', ''),
	(6, 'Form Tab', 'A tab of a form', 'lgwFormTabs', 'tab_id', 'form_id', '', '', '', ''),
	(7, 'Form Field', 'A field of a form', 'lgwFormFields', 'field_id', 'form_id', '', '', '', ''),
	(8, 'Form Menu', 'A menu of a form', 'lgwFormMenus', 'menu_id', 'form_id', '', '', '', ''),
	(9, 'Form Toolbar Button', 'A toolbar button of a form', 'lgwFormTBars', 'tbar_id', 'form_id', '', '', '', ''),
	(10, 'Form Navigation Bar', 'A navigation bar of a form', 'lgwFormNavBars', 'navbar_id', 'form_id', '', '', '', ''),
	(11, 'Form Locker', 'A locker of a form', 'lgwFormLocks', 'lock_id', 'form_id', '', '', '', ''),
	(20, 'Customer', 'The customers we sell to', 'customers', 'cust_id', '', '/symelin/common/help/about.aspx',
		'SELECT cust_id, name, city, region, notes, phone FROM customers', 'UPDATE customers SET name=@name WHERE cust_id=@ID', 'function onSave() {}');

INSERT INTO lgwFormSections VALUES (1, 20, 'General', 1), (2, 20, 'Details', 2), (3, 1, 'General', 1), (4, 1, 'Hints', 2);
INSERT INTO lgwFormTabs VALUES (1, 20, 'Contacts', 23, 1);
INSERT INTO lgwFormFields (form_id, sect_id, col_name, caption, ctl_type, disp_order, lookup_sql) VALUES
	(1, 3, 'title', 'Title', 'text', 10, NULL), (1, 3, 'descr', 'Description', 'text', 20, NULL),
	(1, 3, 'table_name', 'Table', 'text', 30, NULL), (1, 3, 'key_col', 'Key Column', 'text', 40, NULL),
	(1, 3, 'parent_col', 'Parent Column', 'text', 50, NULL), (1, 3, 'help_url', 'Help URL', 'text', 60, NULL),
	(1, 4, 'view_sql', 'View SQL', 'textarea', 70, NULL), (1, 4, 'save_sql', 'Save SQL', 'textarea', 80, NULL),
	(1, 4, 'script', 'Script', 'textarea', 90, NULL),
	(2, NULL, 'title', 'Title', 'text', 10, NULL), (2, NULL, 'descr', 'Description', 'text', 20, NULL),
	(2, NULL, 'view_sql', 'View SQL', 'textarea', 30, NULL), (2, NULL, 'proc_name', 'Procedure', 'text', 40, NULL),
	(2, NULL, 'script', 'Script', 'textarea', 50, NULL), (2, NULL, 'table_name', 'Table', 'text', 60, NULL),
	(2, NULL, 'key_col', 'Key Column', 'text', 70, NULL), (2, NULL, 'form_id', 'Form', 'text', 80, NULL), (2, NULL, 'open_url', 'Row Opens', 'text', 90, NULL),
	(3, NULL, 'col_name', 'Column', 'text', 10, NULL), (3, NULL, 'caption', 'Caption', 'text', 20, NULL), (3, NULL, 'disp_order', 'Order', 'text', 30, NULL),
	(4, NULL, 'param_name', 'Parameter', 'text', 10, NULL), (4, NULL, 'caption', 'Caption', 'text', 20, NULL), (4, NULL, 'disp_order', 'Order', 'text', 30, NULL),
	(5, NULL, 'title', 'Title', 'text', 10, NULL), (5, NULL, 'disp_order', 'Order', 'text', 20, NULL),
	(6, NULL, 'title', 'Title', 'text', 10, NULL), (6, NULL, 'view_id', 'View', 'text', 20, NULL), (6, NULL, 'disp_order', 'Order', 'text', 30, NULL),
	(7, NULL, 'col_name', 'Column', 'text', 10, NULL), (7, NULL, 'caption', 'Caption', 'text', 20, NULL),
	(7, NULL, 'ctl_type', 'Control Type', 'select', 30, 'SELECT ''text'' AS code, ''text'' AS name UNION ALL SELECT ''textarea'', ''textarea'' UNION ALL SELECT ''select'', ''select'' UNION ALL SELECT ''lookup'', ''lookup'''), (7, NULL, 'sect_id', 'Section', 'text', 40, NULL),
	(7, NULL, 'disp_order', 'Order', 'text', 50, NULL), (7, NULL, 'lookup_sql', 'Lookup SQL', 'textarea', 60, NULL),
	(7, NULL, 'is_required', 'Required', 'text', 70, NULL),
	(8, NULL, 'title', 'Title', 'text', 10, NULL), (8, NULL, 'script', 'Script', 'text', 20, NULL), (8, NULL, 'disp_order', 'Order', 'text', 30, NULL),
	(9, NULL, 'title', 'Title', 'text', 10, NULL), (9, NULL, 'script', 'Script', 'text', 20, NULL), (9, NULL, 'icon', 'Icon', 'text', 30, NULL), (9, NULL, 'disp_order', 'Order', 'text', 40, NULL),
	(10, NULL, 'title', 'Title', 'text', 10, NULL), (10, NULL, 'url', 'URL', 'text', 20, NULL), (10, NULL, 'disp_order', 'Order', 'text', 30, NULL),
	(11, NULL, 'title', 'Title', 'text', 10, NULL), (11, NULL, 'lock_sql', 'Lock SQL', 'textarea', 20, NULL);
INSERT INTO lgwFormFields (field_id, form_id, sect_id, col_name, caption, ctl_type, disp_order, lookup_sql) VALUES
	(101, 20, 1, 'name', 'Name', 'text', 10, NULL), (102, 20, 1, 'city', 'City', 'text', 20, NULL),
	(103, 20, 1, 'region', 'Region', 'lookup', 30, 'SELECT code, name FROM regions ORDER BY name'),
	(104, 20, 2, 'notes', 'Notes', 'textarea', 40, NULL);
INSERT INTO lgwFormMenus (form_id, title, script, disp_order) VALUES
	(0, 'Print', 'window.print();', 1), (0, 'Close', 'window.close();', 2), (0, 'Refresh', 'location.reload();', 3),
	(20, 'Print', 'window.print();', 1);
INSERT INTO lgwFormTBars (form_id, title, script, icon, disp_order) VALUES
	(0, 'Print', 'window.print();', '/lgwres/imgs/ico/print.gif', 1), (0, 'Refresh', 'location.reload();', '/lgwres/imgs/ico/refresh.gif', 2),
	(20, 'Refresh', 'location.reload();', '/lgwres/imgs/ico/refresh.gif', 1);
INSERT INTO lgwFormNavBars (form_id, title, url, disp_order) VALUES
	(1, 'Sections', '/symelin/common/sysform/sectionList.aspx?oId={ID}', 1),
	(1, 'Tabs', '/symelin/common/sysform/tabList.aspx?oId={ID}', 2),
	(1, 'Fields', '/symelin/common/sysform/controlList.aspx?oId={ID}', 3),
	(1, 'Menus', '/symelin/common/sysform/menuList.aspx?oId={ID}', 4),
	(1, 'Toolbar', '/symelin/common/sysform/tbarList.aspx?oId={ID}', 5),
	(1, 'Navigation Bars', '/symelin/common/sysform/navBarList.aspx?oId={ID}', 6),
	(1, 'Lockers', '/symelin/common/sysform/lockList.aspx?oId={ID}', 7),
	(1, 'Hints', '/symelin/common/sysform/formHints.aspx?oId={ID}', 8),
	(1, 'Help', '/symelin/common/help/formHelp.aspx?oId={ID}', 9),
	(1, 'Preview', '/symelin/common/sysform/SetBaseFormPreviewValues.aspx?oId={ID}', 10),
	(20, 'Customer', '/symelin/common/stdwin/formStd.aspx?oId=20&ID={ID}', 1),
	(20, 'Contacts', '/symelin/common/stdwin/tabPage.aspx?oId=20&ID={ID}', 2);
INSERT INTO lgwFormLocks (form_id, title, lock_sql) VALUES (20, 'Closed customers', 'SELECT 1');

INSERT INTO lgwGridViews (view_id, title, descr, view_sql, proc_name, script, table_name, key_col, form_id) VALUES
	(1, 'Grid Views', 'Every grid view', 'SELECT view_id, title, table_name FROM lgwGridViews ORDER BY view_id', '', '', 'lgwGridViews', 'view_id', 2),
	(2, 'Form Tabs', 'The tabs of a form', 'SELECT tab_id, title, view_id, disp_order FROM lgwFormTabs WHERE form_id=@recId ORDER BY disp_order', '', '', 'lgwFormTabs', 'tab_id', 6),
	(3, 'Form Sections', 'The sections of a form', 'SELECT sect_id, title, disp_order FROM lgwFormSections WHERE form_id=@recId ORDER BY disp_order', '', '', 'lgwFormSections', 'sect_id', 5),
	(4, 'Form Fields', 'The fields of a form', 'SELECT field_id, col_name, caption, ctl_type, sect_id, disp_order, is_required FROM lgwFormFields WHERE form_id=@recId ORDER BY disp_order', '', '', 'lgwFormFields', 'field_id', 7),
	(5, 'Forms', 'Every form', 'SELECT form_id, title, table_name FROM lgwForms ORDER BY form_id', '', '', 'lgwForms', 'form_id', 1),
	(6, 'Form Menus', 'The menus of a form', 'SELECT menu_id, title, script, disp_order FROM lgwFormMenus WHERE form_id=@recId ORDER BY disp_order', '', '', 'lgwFormMenus', 'menu_id', 8),
	(7, 'Form Toolbar Buttons', 'The toolbar buttons of a form', 'SELECT tbar_id, title, script, disp_order FROM lgwFormTBars WHERE form_id=@recId ORDER BY disp_order', '', '', 'lgwFormTBars', 'tbar_id', 9),
	(8, 'Form Navigation Bars', 'The navigation bars of a form', 'SELECT navbar_id, title, url, disp_order FROM lgwFormNavBars WHERE form_id=@recId ORDER BY disp_order', '', '', 'lgwFormNavBars', 'navbar_id', 10),
	(19, 'Form Lockers', 'The lockers of a form', 'SELECT lock_id, title FROM lgwFormLocks WHERE form_id=@recId ORDER BY lock_id', '', '', 'lgwFormLocks', 'lock_id', 11),
	(20, 'Customers', 'Everyone we sell to', 'SELECT cust_id, name, city FROM customers ORDER BY name', 'spCustomers', 'function onRow() {}', 'customers', 'cust_id', 20),
	(21, 'Customer Search', 'Customers by name', 'SELECT cust_id, name, city FROM customers WHERE name LIKE CONCAT(''%'', CAST(@name AS varchar(100)), ''%'') ORDER BY name', '', '', 'customers', 'cust_id', 20),
	(22, 'Form Search', 'Forms by title', 'SELECT form_id, title FROM lgwForms WHERE title LIKE CONCAT(''%'', CAST(@title AS varchar(100)), ''%'') ORDER BY form_id', '', '', 'lgwForms', 'form_id', 1),
	(23, 'Contacts', 'The contacts of a customer', 'SELECT contact_id, name, phone FROM contacts WHERE cust_id=@recId ORDER BY name', '', '', 'contacts', 'contact_id', NULL),
	(26, 'Grid View Headers', 'The headers of a grid view', 'SELECT header_id, col_name, caption, disp_order FROM lgwGridHeaders WHERE view_id=@recId ORDER BY disp_order', '', '', 'lgwGridHeaders', 'header_id', 3),
	(27, 'Grid View Parameters', 'The parameters of a grid view', 'SELECT param_id, param_name, caption, disp_order FROM lgwGridParams WHERE view_id=@recId ORDER BY disp_order', '', '', 'lgwGridParams', 'param_id', 4),
	(28, 'Standard Menus', 'Standard menus the form lacks', 'SELECT menu_id, title, script FROM lgwFormMenus WHERE form_id=0 AND title NOT IN (SELECT title FROM lgwFormMenus WHERE form_id=@recId) ORDER BY disp_order', '', '', 'lgwFormMenus', 'menu_id', 8),
	(29, 'Standard Toolbar Buttons', 'Standard toolbar buttons the form lacks', 'SELECT tbar_id, title, script FROM lgwFormTBars WHERE form_id=0 AND title NOT IN (SELECT title FROM lgwFormTBars WHERE form_id=@recId) ORDER BY disp_order', '', '', 'lgwFormTBars', 'tbar_id', 9);
-- Where a view's row opens: {ID} is the row key, {recId} (any grid parameter by its name) the grid's value.
UPDATE lgwGridViews v SET open_url='/symelin/common/' || u.url FROM (VALUES
	(5, 'sysform/editform.aspx?ID={ID}'), (22, 'sysform/editform.aspx?ID={ID}'), (1, 'sysform/editgrid.aspx?ID={ID}'),
	(20, 'navbar/form.aspx?oId=20&ID={ID}'), (21, 'navbar/form.aspx?oId=20&ID={ID}'),
	(3, 'sysform/editSect.aspx?PID={recId}&ID={ID}'), (2, 'sysform/editTab.aspx?PID={recId}&ID={ID}'),
	(4, 'sysform/editControl.aspx?PID={recId}&ID={ID}'), (6, 'sysform/editMenu.aspx?PID={recId}&ID={ID}'),
	(7, 'sysform/editTBar.aspx?PID={recId}&ID={ID}'), (8, 'sysform/editNavBar.aspx?PID={recId}&ID={ID}'),
	(19, 'sysform/editLock.aspx?PID={recId}&ID={ID}'),
	(26, 'sysform/editgridHeader.aspx?PID={recId}&ID={ID}'), (27, 'sysform/editgridParam.aspx?PID={recId}&ID={ID}')) u(id, url)
WHERE v.view_id=u.id;
INSERT INTO lgwGridHeaders (view_id, col_name, caption, disp_order) VALUES (20, 'name', 'Customer Name', 1), (21, 'name', 'Customer Name', 1);
INSERT INTO lgwGridParams (view_id, param_name, caption, disp_order) VALUES (21, 'name', 'Name', 1), (22, 'title', 'Title', 1), (20, 'region', 'Region', 1);
INSERT INTO lgwSearches VALUES (1, 'Customers', 21, 1), (2, 'Forms', 22, 2);

INSERT INTO regions VALUES ('N', 'North'), ('S', 'South'), ('E', 'East');
INSERT INTO customers (cust_id, name, city, region, notes) VALUES (1, 'Acme Ltd', 'Springfield', 'N', 'Pays on time'), (2, 'Bolt & Sons', 'Shelbyville', 'S', '');
INSERT INTO contacts (cust_id, name, phone) VALUES (1, 'Ann Smith', '555-0101'), (1, 'Bob Jones', '555-0102');

-- New rows get ids above the seeded ones.
DO $$ DECLARE s record; BEGIN
	FOR s IN SELECT sequencename FROM pg_sequences LOOP
		EXECUTE 'ALTER SEQUENCE ' || s.sequencename || ' RESTART WITH 1000';
	END LOOP;
END $$;
