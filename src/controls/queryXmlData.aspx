<%@ Page Language="C#" Inherits="symelin.common.controls.queryXmlData" %>
