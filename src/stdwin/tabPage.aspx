<%@ Page Language="C#" Inherits="symelin.common.stdwin.tabPage" %>
<html><head><title>Tabs</title><link rel="stylesheet" href="/lgwres/lgw.css"><script src="/lgwres/lgw.js"></script></head>
<body>
<h3><%= HttpUtility.HtmlEncode(strHeader) %></h3><p><%= HttpUtility.HtmlEncode(strDescription) %></p>
<lw:TabCtl id="toolTabCtl" runat="server" />
</body></html>
