<%@ Page Language="C#" Inherits="symelin.common.sysform.viewHints" %>
<html><head><title>View Hints</title><link rel="stylesheet" href="/lgwres/lgw.css"><script src="/lgwres/lgw.js"></script></head>
<body>
<form runat="server">
<div>SQL:<br><asp:TextBox id="txtTSQL" TextMode="MultiLine" Rows="6" Columns="80" runat="server" /></div>
<div>Procedure:<br><asp:TextBox id="txtPROC" TextMode="MultiLine" Rows="6" Columns="80" runat="server" /></div>
<div>Script:<br><asp:TextBox id="txtScript" TextMode="MultiLine" Rows="6" Columns="80" runat="server" /></div>
</form>
</body></html>
