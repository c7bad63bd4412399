<%@ Page Language="C#" Inherits="symelin.common.navbar.form" %>
<html><head><title>Navigation</title><link rel="stylesheet" href="/lgwres/lgw.css"><script src="/lgwres/lgw.js"></script></head>
<body>
<lw:TabCtl id="toolTabCtl" runat="server" />
<script><%= strScript %></script>
</body></html>
