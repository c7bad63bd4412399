<%@ Page Language="C#" Inherits="symelin.common.sysform.autofieldaction" %>
