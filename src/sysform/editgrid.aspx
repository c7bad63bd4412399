<%@ Page Language="C#" Inherits="symelin.common.sysform.editgrid" %>
<html><head><title>Grid View</title><link rel="stylesheet" href="/lgwres/lgw.css"><script src="/lgwres/lgw.js"></script></head>
<body>
<form method="post">
<lw:Menu id="frmMainMenu" runat="server" /><lw:Menu id="frmToolbar" runat="server" />
<% if (!string.IsNullOrEmpty(gstrRecId)) { string v = HttpUtility.UrlEncode(gstrRecId); %><div class="lwNavBar" id="viewLinks">
<a href="/symelin/common/stdwin/formGrid.aspx?oId=<%= v %>" target="_blank">Headers and Parameters</a>
<a href="/symelin/common/sysform/viewHints.aspx?oId=<%= v %>" target="_blank">Hints</a>
<a href="/symelin/common/controls/grid/preview.aspx?oId=<%= v %>" target="_blank">Preview</a></div><% } %>
<h3>Grid View</h3><div>Status: <span id="status"><%= gstrStatus %></span></div>
<lw:TabCtl id="frmTabCtl" runat="server" />
</form>
</body></html>
