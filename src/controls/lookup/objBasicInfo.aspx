<%@ Page Language="C#" Inherits="symelin.common.controls.lookup.objBasicInfo" %>
<html><head><title>Object</title><link rel="stylesheet" href="/lgwres/lgw.css"></head>
<body><table><tr><td>Object:</td><td id="objName"><%= HttpUtility.HtmlEncode(strObject) %></td></tr><tr><td>Id:</td><td id="recId"><%= HttpUtility.HtmlEncode(strRecId) %></td></tr></table></body></html>
