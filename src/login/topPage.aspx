<%@ Page Language="C#" Inherits="symelin.common.login.topPage" %>
<html><head><title>Main</title><link rel="stylesheet" href="/lgwres/lgw.css"><script src="/lgwres/lgw.js"></script></head>
<body>
<lw:Menu id="mnMenu" runat="server" /><lw:Menu id="mnBar" runat="server" /><lw:Menu id="mnSub" runat="server" />
<iframe id="main" name="main" width="100%" height="600" data-module="<%= strFirstModule %>"></iframe>
<script><%= strScript %></script>
</body></html>
