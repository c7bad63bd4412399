<%@ Page Language="C#" Inherits="symelin.common.login.navFrame" %>
