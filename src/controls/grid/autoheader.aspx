<%@ Page Language="C#" Inherits="symelin.common.controls.grid.autoHeader" %>
<html><head><title>Auto Headers</title><link rel="stylesheet" href="/lgwres/lgw.css"><script src="/lgwres/lgw.js"></script></head>
<body>
<h3>Auto Headers</h3><p>Add a header for each column of the view that has none?</p>
<button type="button" id="go" onclick="lwPost('autoheaderaction.aspx?oId=<%= HttpUtility.UrlEncode(Request.QueryString["oId"]) %>', ''); window.close();">Add Headers</button>
</body></html>
