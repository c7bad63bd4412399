<%@ Page Language="C#" Inherits="symelin.common.sysform.editLock" %>
<html><head><title>Form Locker</title><link rel="stylesheet" href="/lgwres/lgw.css"><script src="/lgwres/lgw.js"></script></head>
<body>
<form method="post">
<lw:Menu id="mnMainmenu" runat="server" /><lw:Menu id="mnToolbar" runat="server" />
<h3>Form Locker</h3><div>Status: <span id="status"><%= gstrStatus %></span></div>
<lw:TabCtl id="toolTabCtl" runat="server" />
</form>
</body></html>
