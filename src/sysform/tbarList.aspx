<%@ Page Language="C#" Inherits="symelin.common.sysform.tbarList" %>
<html><head><title>Form Toolbar Buttons</title><link rel="stylesheet" href="/lgwres/lgw.css"><script src="/lgwres/lgw.js"></script><script>
var formId = '<%= HttpUtility.JavaScriptStringEncode(strFormId) %>';
function cmdAction(a) { lwOpen('../controls/grid/addmore.aspx?type=tbar&oId=' + formId); }
function newFormTBar() { lwOpen('editTBar.aspx?PID=' + formId); }
</script></head>
<body>
<lw:TabCtl id="toolTabCtl" runat="server" />
</body></html>
