<%@ Page Language="C#" Inherits="symelin.common.sysform.editControl" %>
<html><head><title>Form Field</title><link rel="stylesheet" href="/lgwres/lgw.css"><script src="/lgwres/lgw.js"></script></head>
<body>
<form method="post">
<lw:Menu id="mnMainMenu" runat="server" /><lw:Menu id="mnToolbar" runat="server" />
<% if (gstrId.Length > 0) { %><div class="lwNavBar"><a href="/symelin/common/sysform/lookupSQL.aspx?oId=<%= HttpUtility.UrlEncode(gstrId) %>" target="_blank">Lookup SQL</a></div><% } %>
<h3>Form Field</h3><div>Status: <span id="status"><%= gstrStatus %></span> <span id="ctlType"><%= gstrType %></span> <span id="ctlId"><%= gstrId %></span></div>
<lw:TabCtl id="toolTabCtl" runat="server" />
</form>
</body></html>
