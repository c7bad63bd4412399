<%@ Page Language="C#" Inherits="symelin.common.sysform.controlList" %>
<html><head><title>Form Fields</title><link rel="stylesheet" href="/lgwres/lgw.css"><script src="/lgwres/lgw.js"></script><script>
var formId = '<%= HttpUtility.JavaScriptStringEncode(Request.QueryString["oId"]) %>';
function cmdAction(a) { lwOpen('editControl.aspx?PID=' + formId); }
function autoFields() { lwOpen('autoFields.aspx?oId=' + formId); }
function SortFields() { lwPost('sortfields.aspx?oId=' + formId, ''); }
</script></head>
<body>
<lw:TabCtl id="toolTabCtl" runat="server" />
</body></html>
