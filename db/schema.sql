-- The database the pages use, in PostgreSQL's dialect; the SQL Server stand-in hands their T-SQL on to it.
CREATE SCHEMA dbo;

CREATE FUNCTION getdate() RETURNS timestamp AS $$ SELECT localtimestamp $$ LANGUAGE sql;
CREATE FUNCTION scope_identity() RETURNS bigint AS $$ SELECT lastval() $$ LANGUAGE sql;

CREATE TABLE lgwDatabases (db_id int PRIMARY KEY, db_name varchar(100), conn_str varchar(500));
CREATE TABLE lgwUsers (user_id serial PRIMARY KEY, login varchar(100) UNIQUE, password varchar(100), win_login varchar(100), full_name varchar(100));
CREATE TABLE lgwUserPermissions (user_id int, perm_code varchar(50));
CREATE TABLE lgwInternalHosts (prefix varchar(100));
CREATE TABLE lgwObjects (obj_id int PRIMARY KEY, obj_name varchar(100));
CREATE TABLE lgwNews (news_id serial PRIMARY KEY, title varchar(200), news text, http varchar(300), expDate timestamp, modified_on timestamp DEFAULT localtimestamp);
CREATE TABLE lgwModules (mod_id serial PRIMARY KEY, title varchar(100), disp_order int);
CREATE TABLE lgwNavItems (nav_id serial PRIMARY KEY, mod_id int, title varchar(100), url varchar(300), disp_order int);

CREATE TABLE lgwForms (form_id serial PRIMARY KEY, title varchar(100), descr varchar(500), table_name varchar(100), key_col varchar(100),
	parent_col varchar(100), help_url varchar(300), view_sql text, save_sql text, script text, checkout_by int);
CREATE TABLE lgwFormSections (sect_id serial PRIMARY KEY, form_id int, title varchar(100), disp_order int);
CREATE TABLE lgwFormTabs (tab_id serial PRIMARY KEY, form_id int, title varchar(100), view_id int, disp_order int);
CREATE TABLE lgwFormFields (field_id serial PRIMARY KEY, form_id int, sect_id int, col_name varchar(100), caption varchar(100),
	ctl_type varchar(20) DEFAULT 'text', disp_order int, lookup_sql text, is_required int DEFAULT 0);
CREATE TABLE lgwFormMenus (menu_id serial PRIMARY KEY, form_id int, title varchar(100), script varchar(300), disp_order int);
CREATE TABLE lgwFormTBars (tbar_id serial PRIMARY KEY, form_id int, title varchar(100), script varchar(300), icon varchar(200), disp_order int);
CREATE TABLE lgwFormNavBars (navbar_id serial PRIMARY KEY, form_id int, title varchar(100), url varchar(300), disp_order int);
CREATE TABLE lgwFormLocks (lock_id serial PRIMARY KEY, form_id int, title varchar(100), lock_sql text);

CREATE TABLE lgwGridViews (view_id serial PRIMARY KEY, title varchar(100), descr varchar(500), view_sql text, proc_name varchar(100),
	script text, table_name varchar(100), key_col varchar(100), form_id int, checkout_by int, open_url varchar(300));
CREATE TABLE lgwGridHeaders (header_id serial PRIMARY KEY, view_id int, col_name varchar(100), caption varchar(100), disp_order int);
CREATE TABLE lgwGridParams (param_id serial PRIMARY KEY, view_id int, param_name varchar(100), caption varchar(100), disp_order int);
CREATE TABLE lgwSearches (search_id serial PRIMARY KEY, title varchar(100), view_id int, disp_order int);

-- The business data of the one plain form and view.
CREATE TABLE regions (code varchar(10) PRIMARY KEY, name varchar(100));
CREATE TABLE customers (cust_id serial PRIMARY KEY, name varchar(100), city varchar(100), region varchar(10), notes text, phone varchar(50));
CREATE TABLE contacts (contact_id serial PRIMARY KEY, cust_id int, name varchar(100), phone varchar(50));

-- User id > 0 for a right password, 0 for a wrong one, -1 for an unknown user.
CREATE FUNCTION lwspCheckLoginByForm(p_username varchar, p_password varchar, OUT retValue bigint) AS $$
	SELECT CASE WHEN u.user_id IS NULL THEN -1 WHEN u.password = p_password THEN u.user_id ELSE 0 END
	FROM (SELECT 1) one LEFT JOIN lgwUsers u ON u.login = p_username
$$ LANGUAGE sql;

-- 1 when the host starts with one of the internal prefixes, else 0.
CREATE FUNCTION dbo.lwfnIsInternalIP(p_host varchar) RETURNS int AS $$
	SELECT CASE WHEN EXISTS (SELECT 1 FROM lgwInternalHosts WHERE p_host LIKE prefix || '%') THEN 1 ELSE 0 END
$$ LANGUAGE sql;

-- The id of the user whose Windows login this is, else 0.
CREATE FUNCTION dbo.lwfnWinLoginUserId(p_login varchar) RETURNS int AS $$
	SELECT COALESCE((SELECT user_id FROM lgwUsers WHERE win_login = p_login), 0)
$$ LANGUAGE sql;
