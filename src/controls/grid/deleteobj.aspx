<%@ Page Language="C#" Inherits="symelin.common.controls.grid.deleteobj" %>
<html><head><title>Delete</title><link rel="stylesheet" href="/lgwres/lgw.css"><script src="/lgwres/lgw.js"></script></head>
<body>
<p id="question"><%= HttpUtility.HtmlEncode(strPage) %></p>
<% if (strScript.Length > 0) { %><button type="button" id="confirm" onclick="<%= HttpUtility.HtmlAttributeEncode(strScript) %>">Delete</button><% } %>
<button type="button" onclick="window.close();">Cancel</button>
</body></html>
