<%@ Page Language="C#" Inherits="symelin.common.login.chkBrowser" %>
<html><head><title>Checking your browser</title>
<script>
if (document.getElementById && window.XMLHttpRequest) location.replace('/symelin/common/login/topPage.aspx');
else document.write('This browser is not supported.');
</script></head>
<body><a id="toMain" href="/symelin/common/login/topPage.aspx">Open the main window</a></body></html>
