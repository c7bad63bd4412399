<%@ Page Language="C#" Inherits="symelin.common.stdwin.formNav" %>
<html><head><title>Form</title><link rel="stylesheet" href="/lgwres/lgw.css"><script src="/lgwres/lgw.js"></script></head>
<body>
<form method="post">
<lw:Menu id="mnMainMenu" runat="server" /><lw:Menu id="mnToolbar" runat="server" />
<lw:AppNavBar id="lftAppNavBar" runat="server" />
<h3><%= gstrTitle %></h3><div>Status: <span id="status"><%= gstrStatus %></span></div>
<lw:TabCtl id="toolTabCtl" runat="server" />
</form>
</body></html>
