<%@ Page Language="C#" Inherits="symelin.common.controls.search.results" %>
<html><head><title>Results</title><link rel="stylesheet" href="/lgwres/lgw.css"><script src="/lgwres/lgw.js"></script><script>
<%= strScript %>
</script></head>
<body>
<table width="100%">
<tr id="trMSG" runat="server"><td class="msg"><%= strInitMsg %></td></tr>
<tr id="trGrid" runat="server"><td><lw:Menu id="toolMenuBar" runat="server" /><lw:GridCtl id="toolGrid" runat="server" /></td></tr>
</table>
</body></html>
