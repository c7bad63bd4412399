<%@ Page Language="C#" Inherits="symelin.common.login.navLeft" %>
<html><head><title>Navigation</title><link rel="stylesheet" href="/lgwres/lgw.css"><script src="/lgwres/lgw.js"></script></head>
<body>
<lw:AppNavBar id="AppNavBar" runat="server" />
</body></html>
