<%@ Page Language="C#" Inherits="symelin.common.sysform.backup" %>
<html><head><title>Backup</title><link rel="stylesheet" href="/lgwres/lgw.css"><script src="/lgwres/lgw.js"></script></head>
<body>
<h3>Databases</h3>
<%= strContent %>
</body></html>
