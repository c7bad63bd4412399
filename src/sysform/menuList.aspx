<%@ Page Language="C#" Inherits="symelin.common.sysform.menuList" %>
<html><head><title>Form Menus</title><link rel="stylesheet" href="/lgwres/lgw.css"><script src="/lgwres/lgw.js"></script><script>
var formId = '<%= HttpUtility.JavaScriptStringEncode(strFormId) %>';
function cmdAction() { lwOpen('../controls/grid/addmore.aspx?type=menu&oId=' + formId); }
function newMenu() { lwOpen('editMenu.aspx?PID=' + formId); }
</script></head>
<body>
<lw:TabCtl id="toolTabCtl" runat="server" />
</body></html>
