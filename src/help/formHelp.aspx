<%@ Page Language="C#" Inherits="symelin.common.help.formHelp" %>
<html><head><title>Help</title><link rel="stylesheet" href="/lgwres/lgw.css"><script src="/lgwres/lgw.js"></script></head>
<body>
<lw:Menu id="mnMainMenu" runat="server" /><lw:Menu id="mnToolbar" runat="server" />
<%= strIFrame %>
</body></html>
