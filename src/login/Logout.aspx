<%@ Page Language="C#" Inherits="symelin.common.login.Logout" %>
<html><head><title>Signed Out</title><link rel="stylesheet" href="/lgwres/lgw.css"></head>
<body><h2>You are signed out.</h2><a href="/symelin/common/login/home.aspx">Sign in again</a></body></html>
