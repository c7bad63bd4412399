<%@ Page Language="C#" Inherits="symelin.common.sysform.SetBaseFormPreviewValues" %>
<html><head><title>Preview Values</title><link rel="stylesheet" href="/lgwres/lgw.css"><script src="/lgwres/lgw.js"></script></head>
<body>
<h3>Preview a Record</h3>
<form method="get" action="/symelin/common/stdwin/formStd.aspx"><input type="hidden" name="oId" value="<%= HttpUtility.HtmlAttributeEncode(Request.QueryString["oId"]) %>">
Record id: <input name="ID"> <input type="submit" value="Preview"></form>
</body></html>
