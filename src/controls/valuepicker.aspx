<%@ Page Language="C#" Inherits="symelin.common.controls.valuepicker" %>
<html><head><title>Pick a Value</title><link rel="stylesheet" href="/lgwres/lgw.css"><script src="/lgwres/lgw.js"></script></head>
<body>
<h3>Pick a Value</h3>
<% RenderPage(); %>
</body></html>
