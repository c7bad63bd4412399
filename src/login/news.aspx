<%@ Page Language="C#" Inherits="symelin.common.login.news" %>
<html><head><title>Announcements</title><link rel="stylesheet" href="/lgwres/lgw.css"></head>
<body><table class="news"><% RenderAnnoucements(); %></table></body></html>
