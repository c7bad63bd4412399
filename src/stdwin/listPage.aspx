<%@ Page Language="C#" Inherits="symelin.common.stdwin.listPage" %>
<html><head><title>List</title><link rel="stylesheet" href="/lgwres/lgw.css"><script src="/lgwres/lgw.js"></script></head>
<body>
<h3><%= HttpUtility.HtmlEncode(strHeader) %></h3><p><%= HttpUtility.HtmlEncode(strDescription) %></p>
<lw:Menu id="toolMenuBar" runat="server" />
<lw:GridCtl id="toolGrid" runat="server" />
</body></html>
