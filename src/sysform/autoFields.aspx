<%@ Page Language="C#" Inherits="symelin.common.sysform.autoFields" %>
<html><head><title>Auto Fields</title><link rel="stylesheet" href="/lgwres/lgw.css"><script src="/lgwres/lgw.js"></script></head>
<body>
<h3>Auto Fields</h3><p>Add a field for each column of the form's view SQL that has none?</p>
<button type="button" id="go" onclick="lwPost('autofieldaction.aspx?oId=<%= HttpUtility.UrlEncode(Request.QueryString["oId"]) %>', ''); window.close();">Add Fields</button>
</body></html>
