<%@ Page Language="C#" Inherits="symelin.common.nohelp.nohelp" %>
<html><head><title>No Help</title><link rel="stylesheet" href="/lgwres/lgw.css"></head>
<body><h2>Help</h2><p>There is no help for this form.</p></body></html>
