<%@ Page Language="C#" Inherits="symelin.common.stddlg.dlgframe" %>
<html><head><title>Dialog</title></head>
<frameset rows="*" border="0"><frame name="dlg" src="<%= HttpUtility.HtmlAttributeEncode(strUrl) %>"></frameset></html>
