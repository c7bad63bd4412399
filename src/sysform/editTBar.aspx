<%@ Page Language="C#" Inherits="symelin.common.sysform.editTBar" %>
<html><head><title>Form Toolbar Button</title><link rel="stylesheet" href="/lgwres/lgw.css"><script src="/lgwres/lgw.js"></script></head>
<body>
<form method="post">
<lw:Menu id="frmMainMenu" runat="server" /><lw:Menu id="frmToolbar" runat="server" />
<% if (gstrRecId.Length > 0) { %><div class="lwNavBar"><a href="/symelin/common/sysform/LoadImages.aspx?vdir=/lgwres/imgs/ico/" target="_blank">Images</a></div><% } %>
<h3>Form Toolbar Button</h3><div>Status: <span id="status"><%= gstrStatus %></span></div>
<lw:TabCtl id="frmTabCtl" runat="server" />
</form>
</body></html>
