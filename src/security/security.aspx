<%@ Page Language="C#" Inherits="symelin.common.security.security" %>
<html><head><title>Security</title><link rel="stylesheet" href="/lgwres/lgw.css"></head>
<body><h2>Security</h2><p>Users, their Windows logins and their permissions are kept by the administrator.</p></body></html>
