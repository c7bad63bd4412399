<%@ Page Language="C#" Inherits="symelin.common.sysform.formHints" %>
<html><head><title>Form Hints</title><link rel="stylesheet" href="/lgwres/lgw.css"><script src="/lgwres/lgw.js"></script></head>
<body>
<form runat="server">
<div>View SQL:<br><asp:TextBox id="txtView" TextMode="MultiLine" Rows="6" Columns="80" runat="server" /></div>
<div>Save SQL:<br><asp:TextBox id="txtSave" TextMode="MultiLine" Rows="6" Columns="80" runat="server" /></div>
<div>Script:<br><asp:TextBox id="txtScript" TextMode="MultiLine" Rows="6" Columns="80" runat="server" /></div>
</form>
</body></html>
