<%@ Page Language="C#" Inherits="symelin.common.controls.grid.bulkUpdate" %>
<html><head><title>Bulk Update</title><link rel="stylesheet" href="/lgwres/lgw.css"><script src="/lgwres/lgw.js"></script></head>
<body>
<h3>Bulk Update</h3>
<% RenderPage(); %>
</body></html>
