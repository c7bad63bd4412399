<%@ Page Language="C#" Inherits="symelin.common.sysform.tabList" %>
<html><head><title>Form Tabs</title><link rel="stylesheet" href="/lgwres/lgw.css"><script src="/lgwres/lgw.js"></script><script>
var formId = '<%= HttpUtility.JavaScriptStringEncode(strFormId) %>';
function cmdAction(a) { lwOpen('editTab.aspx?PID=' + formId); }
</script></head>
<body>
<lw:TabCtl id="toolTabCtl" runat="server" />
</body></html>
