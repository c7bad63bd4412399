<%@ Page Language="C#" Inherits="symelin.common.sysform.sectionList" %>
<html><head><title>Form Sections</title><link rel="stylesheet" href="/lgwres/lgw.css"><script src="/lgwres/lgw.js"></script><script>
var formId = '<%= HttpUtility.JavaScriptStringEncode(strFormId) %>';
function cmdAction(a) { lwOpen('editSect.aspx?PID=' + formId); }
</script></head>
<body>
<lw:TabCtl id="toolTabCtl" runat="server" />
</body></html>
