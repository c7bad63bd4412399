<%@ Page Language="C#" Inherits="symelin.common.controls.search.search" %>
<html><head><title>Search</title><link rel="stylesheet" href="/lgwres/lgw.css"><script src="/lgwres/lgw.js"></script></head>
<body>
<form method="get">Search in: <lw:Select id="searchIn" runat="server" /> <input type="submit" value="Open"></form>
<iframe id="fields" src="fields.aspx?oId=<%= HttpUtility.UrlEncode(strSearchId) %>" width="100%" height="150"></iframe>
<iframe name="results" id="results" width="100%" height="400"></iframe>
</body></html>
