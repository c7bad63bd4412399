<%@ Page Language="C#" Inherits="symelin.common.sysform.editMenu" %>
<html><head><title>Form Menu</title><link rel="stylesheet" href="/lgwres/lgw.css"><script src="/lgwres/lgw.js"></script></head>
<body>
<form method="post">
<lw:Menu id="frmMainMenu" runat="server" /><lw:Menu id="frmToolbar" runat="server" />
<h3>Form Menu</h3><div>Status: <span id="status"><%= gstrStatus %></span></div>
<lw:TabCtl id="frmTabCtl" runat="server" />
</form>
</body></html>
