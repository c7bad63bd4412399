<%@ Page Language="C#" Inherits="symelin.common.sysform.getDevData" %>
