<%@ Page Language="C#" Inherits="symelin.common.help.about" %>
<html><head><title>About</title><link rel="stylesheet" href="/lgwres/lgw.css"></head>
<body><h2>About</h2><p>symelin web application, built on the Logicweb framework.</p>
<button type="button" onclick="window.close();">Close</button></body></html>
