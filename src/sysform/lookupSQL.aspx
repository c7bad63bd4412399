<%@ Page Language="C#" Inherits="symelin.common.sysform.lookupSQL" %>
<html><head><title>Lookup SQL</title><link rel="stylesheet" href="/lgwres/lgw.css"><script src="/lgwres/lgw.js"></script></head>
<body>
<form runat="server">
<div>Lookup SQL:<br><asp:TextBox id="txtSQL" TextMode="MultiLine" Rows="6" Columns="80" runat="server" /></div>
</form>
</body></html>
