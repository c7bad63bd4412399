<%@ Page Language="C#" Inherits="symelin.common.help.Error" %>
<html><head><title><%= strHeader %></title><link rel="stylesheet" href="/lgwres/lgw.css"></head>
<body class="msg<%= strCode %>"><h2><%= strHeader %></h2><p><%= HttpUtility.HtmlEncode(strError) %></p>
<button type="button" onclick="history.back();">Back</button></body></html>
