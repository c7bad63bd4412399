<%@ Page Language="C#" Inherits="symelin.common.stdwin.formGrid" %>
<html><head><title>Grid View</title><link rel="stylesheet" href="/lgwres/lgw.css"><script src="/lgwres/lgw.js"></script></head>
<body>
<lw:TabCtl id="toolTabCtl" runat="server" />
</body></html>
