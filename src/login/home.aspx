<%@ Page Language="C#" Inherits="symelin.common.login.home" %>
<html><head><title>Sign In</title><link rel="stylesheet" href="/lgwres/lgw.css">
<script>function returnKey(e) { if (e.keyCode == 13) document.forms[0].submit(); return true; }</script></head>
<body>
<form id="frmLogin" method="post" runat="server">
<h2>Sign In</h2>
<div class="errMsg"><asp:Label id="errMsg" runat="server" /></div>
<asp:Panel id="loginZone" runat="server">
<table>
<tr><td>User name:</td><td><asp:TextBox id="username" runat="server" /></td></tr>
<tr><td>Password:</td><td><asp:TextBox id="password" TextMode="Password" runat="server" /></td></tr>
<tr><td></td><td><input type="submit" value="Sign In"></td></tr>
</table>
</asp:Panel>
<input type="hidden" id="retryCount" value="0" runat="server">
<input type="hidden" id="winLogin" value="" runat="server">
</form>
</body></html>
