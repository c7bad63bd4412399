<%@ Page Language="C#" Inherits="symelin.common.controls.grid.addmore" %>
<html><head><title>Add</title><link rel="stylesheet" href="/lgwres/lgw.css"><script src="/lgwres/lgw.js"></script></head>
<body>
<h3><%= strTitle %></h3><%= strDivs %>
<lw:GridCtl id="toolGrid" runat="server" />
<button type="button" id="add" onclick="lwPost('addmoreaction.aspx', 'type=<%= strObject %>&oId=<%= HttpUtility.UrlEncode(strRefKey) %>&IDS=' + encodeURIComponent(lwChecked('toolGrid'))); window.close();">Add</button>
</body></html>
